/*
 * Moves a spider along a spline. currentParam is a 0 to 1 position on mainCurve that
 * animateAlongPath advances each frame, at a speed chosen by whether the tongue is out, and turns
 * back near either end. offsetToCurve, set by the walking state, keeps the spider at a fixed
 * distance from the curve. At spawn, calcSpawnOffset orients and places the spider from a portal's
 * up vector, and setMoveDir keeps randDirection and the sprite's horizontal flip in step. Awake
 * must run before any other method, since every one of them reads mainScript.
 */
using UnityEngine;

public class EnemyMain_Move_Spider : MonoBehaviour
{
	[HideInInspector]
	public bool isWalkingOnRightWall = false;
	[HideInInspector]
	public bool isWalkingOnLeftWall = false;
	[HideInInspector]
	public int randDirection;
	[HideInInspector]
	public float currentYSpeed;
	[HideInInspector]
	public float currentDroppingGravity;
	[HideInInspector]
	public SplineExtension mainCurve;
	[HideInInspector]
	public float currentParam;
	[HideInInspector]
	public Vector3 offsetToCurve;

	public float walkingSpeed = 0.1f;
	public float walkingSpeedWithScientist = 0.05f;
	public float minWalkTime = 3;
	public float maxWalkTime = 6;
	public float minStopTime = 0.5f;
	public float maxStopTime = 1.5f;

	EnemyMain_Settings_Spider mainScript;


	public virtual void Awake ()
	{
		mainScript = GetComponent<EnemyMain_Settings_Spider>();
	}


	/// <summary>
	/// Turns the direction once currentParam passes 0.02 or 0.98. One frame at walkingSpeed 0.1 and
	/// 60 fps adds about 0.0017, so the turn comes well before the ends 0 and 1.
	/// </summary>
	public void animateAlongPath ()
	{
		if(mainScript.tongueIsOut)
		{
			currentParam += Time.deltaTime * walkingSpeedWithScientist * randDirection;
		}
		else
		{
			currentParam += Time.deltaTime * walkingSpeed * randDirection;
		}

		if(currentParam <= 0.02f)
		{
			setMoveDir(1);
		}
		
		if(currentParam >= 0.98f)
		{
			setMoveDir(-1);
		}
		
		if(mainScript.caughtScientist != null && mainScript.tongueIsOut)
		{
			if(currentParam <= 0.02f)
			{
				setMoveDir(1);
			}
			if(currentParam >= 0.98f)
			{
				setMoveDir(-1);
			}
		}
		
		setToSplinePosition();
	}


	public void setToSplinePosition ()
	{
		// Adds offsetToCurve to the curve point, so the spider keeps the distance it had from the
		// curve when walking began.
		transform.position = new Vector3(mainCurve.GetPositionOnSpline(currentParam).x + offsetToCurve.x,
		                                 mainCurve.GetPositionOnSpline(currentParam).y + offsetToCurve.y,
		                                 mainCurve.GetPositionOnSpline(currentParam).z + offsetToCurve.z);
		
		transform.rotation = mainCurve.GetOrientationOnSpline(currentParam);
	}

	
	public void calcSpawnOffset (Transform portalTrans, Transform leftSpawnPos, Transform rightSpawnPos)
	{
		calcRandSpawnDirection();
		
		Vector3 up = portalTrans.TransformDirection(Vector3.up);
		
		// Taken when the portal's up vector points mostly sideways. Multiplying the sprite's x
		// scale by up.x mirrors it differently for a right-facing and a left-facing portal.
		if((up.y < 0.1f && up.x > 0.1f) || (up.y < 0.1f && up.x < -0.1f))
		{
			mainScript.animator.Sprite.scale = new Vector3(mainScript.animator.Sprite.scale.x * up.x, 1, 1);
			transform.eulerAngles = new Vector3(270, 90, 0);
			
			calcSpawnPos(leftSpawnPos, rightSpawnPos);
			
			if(up.x > 0.9f)
			{
				isWalkingOnLeftWall = true;
			}
			if(up.x < 0)
			{
				isWalkingOnRightWall = true;
			}
		}
		
		// Taken for portals whose up vector is almost vertical, either up or down.
		if(Mathf.Abs(up.y) > 0.9f)
		{
			transform.eulerAngles = new Vector3(0, 0, 0);
			
			calcSpawnPos(leftSpawnPos, rightSpawnPos);
		}
	}
	
	
	void calcRandSpawnDirection ()
	{
		int rand = Random.Range(0,2);
		
		randDirection = 1;
		if (rand == 0)
		{
			randDirection = -1;
		}
		
		// The flip here is the reverse of setMoveDir's: direction 1 gets x scale -1 at spawn.
		if (randDirection == 1)
		{
			mainScript.animator.Sprite.scale = new Vector3(-1, 1, 1);
		}
		if (randDirection == -1)
		{
			mainScript.animator.Sprite.scale = new Vector3(1, 1, 1);
		}
	}
	
	
	public void calcRandDirection ()
	{
		int rand = Random.Range(0,2);
		//50/50 change of flipping dirs
		randDirection = 1;
		if (rand == 0)
		{
			randDirection = -1;
		}
		
		// Goes through setMoveDir so the sprite flip follows the new direction.
		setMoveDir(randDirection);
	}
	
	
	public void setMoveDir (int inputDir)
	{
		randDirection = inputDir;
		
		if (randDirection == 1)
		{
			mainScript.animator.Sprite.scale = new Vector3(1, 1, 1);
		}
		if (randDirection == -1)
		{
			mainScript.animator.Sprite.scale = new Vector3(-1, 1, 1);
		}
	}
	
	
	void calcSpawnPos (Transform leftSpawnPos, Transform rightSpawnPos)
	{
		Vector3 spawnPos = new Vector3();
		
		// Direction -1 spawns at the left marker and 1 at the right one. Any other value leaves
		// spawnPos at the origin.
		if (randDirection == -1)
		{
			spawnPos = leftSpawnPos.position;
		}
		if (randDirection == 1)
		{
			spawnPos = rightSpawnPos.position;
		}
		
		transform.position = spawnPos;
	}
}
