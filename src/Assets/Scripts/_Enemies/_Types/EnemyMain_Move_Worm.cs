/*
 * Moves the worm back and forth along a spline: the position is a parameter between 0 and 1 plus a
 * fixed offset, and the parameter turns around near either end. It also places the worm beside its
 * spawn portal and mirrors the sprite to match the walking direction kept in randDirection.
 */
using UnityEngine;

public class EnemyMain_Move_Worm : MonoBehaviour {

	public float walkingSpeed = 0.1f;
	public float minWalkTime = 3f;
	public float maxWalkTime = 6f;
	public float minStopTime = 0.5f;
	public float maxStopTime = 1.5f;

	[HideInInspector] public bool isWalkingOnRightWall;
	[HideInInspector] public bool isWalkingOnLeftWall;
	[HideInInspector] public int randDirection;
	[HideInInspector] public float currentYSpeed;
	[HideInInspector] public float currentDroppingGravity;

	[HideInInspector] public SplineExtension mainCurve;
	[HideInInspector] public float currentParam;
	[HideInInspector] public Vector3 offsetToCurve;

	private EnemyMain_Settings_Worm mainScript;


	// Use this for initialization
	public virtual void Awake () {
		mainScript = GetComponent<EnemyMain_Settings_Worm>();
	}

	public void animateAlongPath() {
		// Example: walkingSpeed 0.1 at a 0.016 s frame moves the parameter by 0.0016 per frame;
		// the turn points at 0.02 and 0.98 keep it inside the spline.
		currentParam += Time.deltaTime * walkingSpeed * randDirection;
		if (currentParam <= 0.02f) {
			setMoveDir(1);
		}
		if (currentParam >= 0.98f) {
			setMoveDir(-1);
		}
		setToSplinePosition();
	}

	public void setToSplinePosition() {
		// The offset found when walking starts is added so the worm keeps its distance from the
		// curve instead of snapping onto it.
		transform.position = new Vector3(mainCurve.GetPositionOnSpline(currentParam).x + offsetToCurve.x,
		                                 mainCurve.GetPositionOnSpline(currentParam).y + offsetToCurve.y,
		                                 mainCurve.GetPositionOnSpline(currentParam).z + offsetToCurve.z);
		transform.rotation = mainCurve.GetOrientationOnSpline(currentParam);
	}

	public void calcSpawnOffset(Transform portalTrans, Transform leftSpawnPos, Transform rightSpawnPos) {
		calcRandSpawnDirection();
		// The portal's up direction in world space picks the case: a mostly sideways up vector
		// means a wall portal, an up vector with |y| above 0.9 a floor or ceiling portal; for an
		// up vector tilted between these, no spawn position is set.
		Vector3 dir = portalTrans.TransformDirection(Vector3.up);
		if (dir.y < 0.1f && Mathf.Abs(dir.x) > 0.1f) {
			mainScript.animator.Sprite.scale = new Vector3(mainScript.animator.Sprite.scale.x * dir.x, 1f, 1f);
			calcSpawnPos(leftSpawnPos, rightSpawnPos);
			// left side wall
			if (dir.x > 0.9f) {
				// Example: up = (1, 0, 0) keeps the sprite scale sign and sets the left-wall flag;
				// up = (-1, 0, 0) flips the sprite and sets the right-wall flag.
				isWalkingOnLeftWall = true;
			}
			// right side wall
			if (dir.x < 0f) {
				isWalkingOnRightWall = true;
			}
		}
		if (Mathf.Abs(dir.y) > 0.9f) {
			calcSpawnPos(leftSpawnPos, rightSpawnPos);
		}
	}

	private void calcRandSpawnDirection() {
		int randomNumber = Random.Range(0,2);
		randDirection = 1;
		if (randomNumber == 0) {
			randDirection = -1;
		}
		if (randDirection == 1) {
			mainScript.animator.Sprite.scale = new Vector3(-1f, 1f, 1f);
		}
		if (randDirection == -1) {
			mainScript.animator.Sprite.scale = new Vector3(1f, 1f, 1f);
		}
	}

	public void calcRandDirection() {
		int randomNumber = Random.Range(0,2);
		randDirection = 1;
		if (randomNumber == 0) {
			randDirection = -1;
		}
		setMoveDir(randDirection);
	}

	public void setMoveDir(int inputDir) {
		randDirection = inputDir;
		if (randDirection == 1) {
			mainScript.animator.Sprite.scale = new Vector3(1f, 1f, 1f);
		}
		if (randDirection == -1) {
			mainScript.animator.Sprite.scale = new Vector3(-1f, 1f, 1f);
		}
	}

	private void calcSpawnPos(Transform leftSpawnPos, Transform rightSpawnPos) {
		Vector3 newSpawnPos = new Vector3();
		if (randDirection == -1) {
			newSpawnPos = leftSpawnPos.position;
		}
		if (randDirection == 1) {
			newSpawnPos = rightSpawnPos.position;
		}

		transform.position = newSpawnPos;
	}
}
