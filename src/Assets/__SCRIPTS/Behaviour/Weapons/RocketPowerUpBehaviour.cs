/*
 * Drives a power-up rocket. After initialize it flies straight along its fan direction for
 * fanOutTime seconds, then hands steering to RocketsPathBehaviour and keeps moving along its own
 * up axis. A head hit damages the enemy and explodes, while a roof hit only explodes. Exploding
 * stops movement, collisions and steering, and the end of the explosion clip destroys the bullet.
 */
using UnityEngine;

public class RocketPowerUpBehaviour : BulletBehaviour {

	public float fanOutTime = 0.25f;

	[HideInInspector]
	public RocketsPathBehaviour pathScript;

	private Transform targetTrans;
	private Vector3 fanOutDirection;
	private float fanOutEndTime;

	public override void Awake(){
		base.Awake();
		pathScript = GetComponent<RocketsPathBehaviour>();
	}

	// all rockets leave Harry in a fan (index of total), then each one heads for its enemy (or a random spot if there is none)
	public void initialize(HarryController inputHarryCtrlScript, Transform inputTarget, float inputDamagePower, int inputIndex, int inputTotal){
		harryCtrlScript = inputHarryCtrlScript;
		targetTrans = inputTarget;
		damagePower = inputDamagePower;
		hitSomething = false;
		GetComponent<Collider>().enabled = true;

		float spreadX = 0;
		// Spreads rockets evenly from x -1 to 1. With 5 rockets, index 0 gives -1, index 2 gives 0
		// and index 4 gives 1, and a single rocket flies straight up.
		if(inputTotal > 1){
			spreadX = -1f + 2f * inputIndex / (inputTotal - 1);
		}
		// Normalized, so the outer rockets fly at 45 degrees with the same speed as the middle
		// one.
		fanOutDirection = new Vector3(spreadX, 1, 0).normalized;
		fanOutEndTime = Time.time + fanOutTime;

		pathScript.enabled = false;
		transform.rotation = Quaternion.FromToRotation(Vector3.up, fanOutDirection);

		SpriteHelper.playClip(animator, "Rocket_Fly");
	}

	public override void Update(){
		base.Update();

		if(hitSomething){
			return;
		}

		if(Time.time < fanOutEndTime){
			transform.position = new Vector3(transform.position.x + fanOutDirection.x * SettingsManager.Instance.rocketsSpeed * Time.deltaTime,
			                                 transform.position.y + fanOutDirection.y * SettingsManager.Instance.rocketsSpeed * Time.deltaTime,
			                                 transform.position.z);
		}else{
			// The path helper is set up once, from the position reached at the end of the fan-out.
			if(pathScript.enabled == false){
				pathScript.initialize(transform.position, targetTrans);
				pathScript.enabled = true;
			}

			// the path helper turns the rocket towards its target
			transform.position = new Vector3(transform.position.x + transform.up.x * SettingsManager.Instance.rocketsSpeed * Time.deltaTime,
			                                 transform.position.y + transform.up.y * SettingsManager.Instance.rocketsSpeed * Time.deltaTime,
			                                 transform.position.z);
		}
	}

	public override void hitHead(GameObject hitEnemy = null){
		callBulletHit(hitEnemy);
		explode();
	}

	public override void playRoofExplosion(Collider coll, Vector3 rotation){
		explode();
	}

	private void explode(){
		hitSomething = true;
		GetComponent<Collider>().enabled = false;
		pathScript.enabled = false;

		transform.rotation = Quaternion.identity;
		SpriteHelper.playClip(animator, "Rocket_Explosion");

		animator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}
}
