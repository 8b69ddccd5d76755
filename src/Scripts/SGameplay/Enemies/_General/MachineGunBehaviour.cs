/*
 * Pooled player bullet. It flies upward with a random horizontal slant until it hits something,
 * then plays a hit clip and destroys itself when that clip completes. A reuse goes through
 * OnSpawned, which resets the hit flag, the spread and the collider, and then initialize, which
 * sets the owner, damage, hue and fire sound. After that, FixedUpdate moves the bullet until
 * hitHead or playRoofExplosion sets hitSomething. Subclasses override the virtual clip, spread,
 * direction and sound methods to change how the bullet looks and behaves.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MachineGunBehaviour : BulletBehaviour {
	public Transform ceilingMarkTrans;
	public AudioSource audioLaserGunFire;
	public AudioSource audioLaserGunHit;
	public ParticleSystem particleTrail;

	/// <summary>
	/// Horizontal offset applied over every 100 units of rise; it is picked again on each spawn.
	/// </summary>
	[HideInInspector]
	public float randBulletOffset;
	[HideInInspector]
	public float bulletOffset;
	[HideInInspector]
	public TrailRenderer trailRender;
	[HideInInspector]
	public Vector3 direction = Vector3.up;
	[HideInInspector]
	public int bulletOffsetDir = 1;

	public override void Awake(){
		base.Awake();
		trailRender = GetComponent<TrailRenderer>();
	}
	
	private void Start(){
		randBulletOffset = getSpreadAmount();
	}
	
	/// <summary>
	/// A pooled bullet keeps its state from the last hit, so the flag, the spread and the collider
	/// are restored here before it flies again.
	/// </summary>
	public virtual void OnSpawned(){
		hitSomething = false;
		
		randBulletOffset = getSpreadAmount();
		GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// FixedUpdate reads harryCtrlScript, so initialize must run before the first physics step of
	/// each spawn.
	/// </summary>
	public virtual void initialize(HarryController inputHarryCtrlScript, float inputDamagePower, float inputHueShift){
		harryCtrlScript = inputHarryCtrlScript;
		damagePower = inputDamagePower;
		setBulletFlyAnim();

		// Renderer.material gives this renderer its own material instance, so the hue shift
		// applies only to this bullet.
		gameObject.GetComponent<Renderer>().material.SetFloat("_HueShift", inputHueShift);

		playStartSound();
	}
	
	/// <summary>
	/// Uniform in [-machineGunSpreadTotal, machineGunSpreadTotal]; a total of 0 gives a perfectly
	/// straight shot.
	/// </summary>
	public virtual float getSpreadAmount (){
		float newRand = Random.Range(SettingsManager.Instance.machineGunSpreadTotal * -1f, 
		                             SettingsManager.Instance.machineGunSpreadTotal);
		return newRand;
	}

	public virtual void setBulletFlyAnim(){
		playCorrectClip("LaserGun_Bullet");
	}
	
	public override void FixedUpdate(){
		base.FixedUpdate();
		
		if (hitSomething == false){
			direction = getDirection();
			// Translate works in local space by default, and inside FixedUpdate Time.deltaTime
			// returns the fixed step.
			transform.Translate(direction * SettingsManager.Instance.machineGunBulletSpeedTotal * Time.deltaTime);
		}

		// The particle trail shows only while the owner's damage powerup is on and the bullet is
		// still flying; any hit hides it.
		if (harryCtrlScript.triggerScript.weaponDamagePowerupIsOn && hitSomething == false){
			if (particleTrail != null){
				particleTrail.gameObject.SetActive(true);
			}
		} else {
			if (particleTrail != null){
				particleTrail.gameObject.SetActive(false);
			}
		}
	}
	
	public virtual Vector3 getDirection (){
		Vector3 startPos = transform.position;
		// The target point depends only on randBulletOffset, so the direction stays the same for
		// the whole flight. For example, an offset of 20 gives (20, 100, 0), which normalises to
		// about (0.196, 0.981, 0).
		Vector3 endPos = new Vector3(transform.position.x + randBulletOffset, transform.position.y + 100, transform.position.z);
		Vector3 direction = endPos - startPos;
		
		return direction.normalized;
	}
	
	/// <summary>
	/// Both trails are turned off first so that they do not keep drawing while the hit clip plays.
	/// </summary>
	public override void hitHead(GameObject hitEnemy = null){
		if (trailRender != null){
			trailRender.enabled = false;
		}

		if (particleTrail != null){
			particleTrail.gameObject.SetActive(false);
		}
		
		hitSomething = true;
		GetComponent<Collider>().enabled = false;
		callBulletHit(hitEnemy);
		playCorrectClip("LaserGun_Hit");

		animator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}
	
	public override void playRoofExplosion(Collider coll, Vector3 rotation){
		if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel){
			playHitSound();
		}
		
		if (trailRender != null){
			trailRender.enabled = false;
		}

		if (particleTrail != null){
			particleTrail.gameObject.SetActive(false);
		}
		
		playCorrectClip("LaserGun_Hit");
		
		// Platforms and colliders whose name contains "Acid" get no mark. Other marks are placed
		// 10 units further in z, parented to the hit object and turned by rotation.
		if (coll.tag != "platform" && coll.gameObject.name.Contains("Acid") == false){
			Transform t = PathologicalGames.PoolManager.Pools["effects"].Spawn(ceilingMarkTrans, new Vector3(transform.position.x, transform.position.y, transform.position.z + 10), transform.rotation);
			t.parent = coll.transform;
			t.Rotate(rotation);
		}
		
		// Turning the animator's object lines the impact clip up with the surface that was hit.
		animator.gameObject.transform.Rotate(rotation);
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
			destroyBullet();
			animator.AnimationCompleted = null;
		};

		hitSomething = true;
	}
	
	public virtual void playStartSound(){
		SoundManager.Instance.playSoundSFX(audioLaserGunFire);
	}
	
	public virtual void playHitSound(){
		SoundManager.Instance.playSoundSFX(audioLaserGunHit);
	}
} //End of class
