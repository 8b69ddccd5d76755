/*
 * Drives a pooled fireball that bullets can shoot down: Awake records the starting hit points and
 * gravity flag, and OnSpawned restores them each time the pool hands the object out again. Bullet
 * triggers lower the hit points, and at zero destroyFireBall freezes the body, plays a burst clip
 * and despawns the parent after the clip ends. With the rail gun, hits also count on every stay
 * step and may spawn a lightning effect.
 */
using UnityEngine;
using PathologicalGames;

public class FireBallCollider : MonoBehaviour {

	public tk2dSpriteAnimator anim;
	public ParticleSystem particles;
	
	public int hitPoints = 2;
	
	private int startHitPoints;
	private bool startUseGravity;
	
	/// <summary>
	/// Captured once, so later spawns can undo what destroyFireBall switched off.
	/// </summary>
	void Awake(){
		startHitPoints	= hitPoints;
		startUseGravity	= anim.GetComponent<Rigidbody>().useGravity;
	}
	
	void OnSpawned(){
		GetComponent<Collider>().enabled		= true;
		anim.GetComponent<Collider>().enabled	= true;
		hitPoints = startHitPoints;
		Rigidbody rbodyObj = anim.GetComponent<Rigidbody>();
		rbodyObj.useGravity			= startUseGravity;
		rbodyObj.detectCollisions	= true;
		particles.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// A fireball at 2 hit points takes one bullet to reach 1 and a second to reach 0 and burst.
	/// </summary>
	public virtual void OnTriggerEnter(Collider coll){
		if(coll.tag == "bullet"){
			hitPoints--;
			
			if(hitPoints <= 0){
				destroyFireBall();
			}

			doRailgunEffect();

		}
		
	}
	
	/// <summary>
	/// Colliders and collision detection go off first, so no further trigger can lower hit points
	/// during the burst clip.
	/// </summary>
	void destroyFireBall(){
		
		anim.GetComponent<Collider>().enabled	= false;
		GetComponent<Collider>().enabled		= false;
		
		Rigidbody rbodyObj = anim.GetComponent<Rigidbody>();
		rbodyObj.useGravity 		= false;
		rbodyObj.detectCollisions	= false;
		rbodyObj.velocity 			= Vector3.zero;
		rbodyObj.angularVelocity 	= Vector3.zero;
		
		particles.gameObject.SetActive(false);
		SpriteHelper.playClip(anim,"Lava_Bubble_Burst_Air");
		
		// The callback clears itself so a later clip on the reused animator does not despawn the
		// object again.
		anim.AnimationCompleted = delegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
		{
			PoolManager.Pools["effects"].Despawn(transform.parent);
			anim.AnimationCompleted = null;
			
		};

	}

	
	void doRailgunEffect(){

		if(SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun){
			
			// Random.value lies in 0 to 1, so roughly 8% of rail-gun hits spawn an effect.
			if(Random.value > 0.92){

				// The effect sits 100 units lower on z than the fireball.
				Vector3 posVector = new Vector3(transform.position.x,transform.position.y,
												transform.position.z - 100f);

				Transform effect;

				if(LevelManager.Instance.harryCtrlScript.triggerScript.weaponDamagePowerupIsOn){

					Transform effectsTransform = PoolManager.Pools["effects"].prefabs["chainLightning_electricMuzzleDouble"];
					
					effect	= 	PoolManager.Pools["effects"].Spawn(effectsTransform,posVector,
												Quaternion.identity);

				}else{
					
					Transform effectsTransform = PoolManager.Pools["effects"].prefabs["chainLightning_electricMuzzle"];
					
					effect	= 	PoolManager.Pools["effects"].Spawn(effectsTransform,posVector,
						                                           Quaternion.identity);

				}

				effect.transform.localScale = new Vector3(2f,2f,2f);

			}

		}

	}


	
	/// <summary>
	/// Only the rail gun counts continued overlap, which costs a hit point on every physics step
	/// while the bullet stays inside.
	/// </summary>
	public virtual void OnTriggerStay(Collider coll){

		if(coll.tag == "bullet"){
			
			if(SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun){
				hitPoints--;
				
				if(hitPoints <= 0){
					destroyFireBall();
				}
				
				doRailgunEffect();

			}

			
		}
		
	}

	
}
