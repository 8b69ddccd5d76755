/*
 * Serves as the overridable base for player bullets. Each physics step despawns the bullet into
 * the "bullets" pool once it leaves the level's outer stage bounds. Triggers snap bullets onto
 * roofs, orient explosions on walls and attach them to platforms, all through playRoofExplosion;
 * enemy contacts go to the virtual hitHead hook and add to the player's multi meter.
 * playCorrectClip picks clip variants by player count, player number and damage powerup.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour
{
	public Collider colliderObj;
	public float damagePower = 5;
	/// <summary>
	/// Static, so one flag is shared by every bullet.
	/// </summary>
	[HideInInspector]public static bool canFire = false;
	[HideInInspector]public bool hitSomething = false;
	[HideInInspector]public Transform target;
	[HideInInspector]public tk2dUISpriteAnimator animator;
	[HideInInspector]public tk2dSprite sprite;

	[HideInInspector]public HarryController harryCtrlScript;

	[HideInInspector]public bool isColliding;

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	public virtual void Awake()
	{
		animator = GetComponent<tk2dUISpriteAnimator>();
		sprite = GetComponent<tk2dSprite>();
	}

	public virtual void Update()
	{
		// Cleared every frame so OnTriggerEnter handles only the first enemy contact between two
		// Update calls.
		isColliding = false;
	}

	public virtual void FixedUpdate()
	{
		if (isOutOfBounds())
		{
			print("BULLET OUT OF BOUNDS IS " + gameObject.name);
			destroyBullet();
		}
	}


	bool isOutOfBounds()
	{

		if (LevelManager.Instance.outerStageBoundaries.bounds.Contains(transform.position))
		{
			return false;
		}
		return true;
	}
	
	public virtual void hitHead(GameObject hitEnemy = null)
	{
		
	}

	public virtual void callBulletHit(GameObject hitEnemy = null)
	{
		if (hitEnemy != null)
		{
			EnemyMain_Settings_Gen_Collider temp = hitEnemy.GetComponent<EnemyMain_Settings_Gen_Collider>();
			if (temp != null)
			{
				// Falls back to colliderObj when this object has no collider of its own.
				if (GetComponent<Collider>() == null)
				{
					temp.enemyScript.bulletHit(colliderObj.GetComponent<Collider>());
				}
				else
				{
					temp.enemyScript.bulletHit(GetComponent<Collider>());
				}
			}
		}
	}

	public virtual void hitTrail()
	{
		
	}



	public virtual void OnTriggerEnter (Collider hitObject)
	{
		// Bullets tagged protectiveBubble skip both the geometry and the enemy handling below.
		if(transform.tag != "protectiveBubble")
		{
			
			if(hitObject.gameObject.tag == "roof")
			{
				string[] tempRoofLayerNames = new string[1]{"roof"};
				// Casts upward from 300 units below against the roof layer and moves the bullet to
				// the hit point.
				transform.position = RayHelper.getClosestRayHit(new Vector3(transform.position.x, transform.position.y - 300, transform.position.z), Vector3.up, tempRoofLayerNames).point;
				playRoofExplosion(hitObject, Vector3.zero);
			}
			if(hitObject.gameObject.tag == "wall")
			{
				// A wall left of the bullet turns the explosion by 90 degrees on Z, otherwise by
				// -90.
				if(hitObject.transform.position.x < transform.position.x)
				{
					playRoofExplosion(hitObject, new Vector3(0, 0, 90));
				}
				else
				{
					playRoofExplosion(hitObject, new Vector3(0, 0, -90));
				}
				
			}
			if (hitObject.gameObject.tag == "platform")
			{
				callPlayRoofExplosion(hitObject, Vector3.zero);
			}
			
		}
		if(hitObject.gameObject.tag == "enemy" || hitObject.gameObject.tag == "enemyCollider")
		{
			if(gameObject.tag != "protectiveBubble")
			{
				if (isColliding == true)
				{
					return;
				}
				isColliding = true;
				hitHead(hitObject.gameObject);
				UIManager.Instance.addToMultiMeter(harryCtrlScript);
			}
			
		}
	}


	public virtual void callPlayRoofExplosion(Collider coll, Vector3 pos)
	{
		playRoofExplosion(coll,pos);
	}

	public virtual void playRoofExplosion (Collider coll, Vector3 rotation)
	{
		SettingsManager.Instance.bulletsHitRoof++;
		
		if(coll.tag == "platform")
		{
			// Parenting keeps the explosion on the platform as it moves.
			transform.parent = coll.transform;
		}
		SpriteHelper.playClip(animator, "roofExplosion");
		setCollisionAttr();
	}

	public virtual void setCollisionAttr()
	{
		
		hitSomething = true;
	}

	public void playCorrectClip(string inputClipName, tk2dUISpriteAnimator inputAnimator = null)
	{
		tk2dUISpriteAnimator animatorToUse = animator;
		if (inputAnimator != null)
		{
			animatorToUse = inputAnimator;
		}
		
		// With base name "Shot": single player plays "Shot", two-player plays "Shot_Player1" or
		// "Shot_Player2", and the damage powerup plays "Shot_Double" in either mode; any other
		// player number in two-player plays nothing.
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			if(harryCtrlScript.triggerScript.weaponDamagePowerupIsOn == true)
			{
				SpriteHelper.playClip(animatorToUse, inputClipName + "_Double");
			}
			else
			{
				SpriteHelper.playClip(animatorToUse, inputClipName);
			}
		}
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			if(harryCtrlScript.playerNumber == 1)
			{
				if(harryCtrlScript.triggerScript.weaponDamagePowerupIsOn == true)
				{
					SpriteHelper.playClip(animatorToUse, inputClipName + "_Double");
				}
				else
				{
					SpriteHelper.playClip(animatorToUse, inputClipName + "_Player1");
				}
			}
			if(harryCtrlScript.playerNumber == 2)
			{
				if(harryCtrlScript.triggerScript.weaponDamagePowerupIsOn == true)
				{
					SpriteHelper.playClip(animatorToUse, inputClipName + "_Double");
				}
				else
				{
					SpriteHelper.playClip(animatorToUse, inputClipName + "_Player2");
				}
			}
		}
		
		
	}

	public virtual void destroyBullet()
	{
		// Skipped when the object is inactive, so a repeat call does not despawn it twice.
		if (transform.gameObject.activeSelf == true)
		{
			PathologicalGames.PoolManager.Pools["bullets"].Despawn(transform);
		}
	}


}
