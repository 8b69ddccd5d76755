/*
 * Worm-specific enemy settings: it holds tuning values read by the worm's states, places a freshly
 * spawned worm at its portal and starts its state machine after a delay, and maps animation states
 * to sprite clips. Bullet hits lower energy and either send the worm to its dead state or play hit
 * feedback; through bounceOffBullet only the rail gun can hit it. Wall and platform contacts turn
 * it around through the move script.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemyMain_Settings_Worm : EnemyMain_Settings_Base {
	public string WORMSETTINGS = "WORM SPECIFIC";
	public enum animStates {isWalking, isAnticipating, isAttacking, isSpawning, isDying, isSquashed, isHit};
	public EnemyBulletSpawner[] allBulletSpawners;
	public float attackAfterMin = 1f;
	public float attackAfterMax = 2f;
	public Transform slimeHit;
	public Transform[] allSlimeGroundEffecs;
	public Transform smokeAttackEffect;
	public AudioSource audioFootsteps;
	public AudioSource audioSquashed;

	public float droppingSpeed = 20f;
	public float droppingSpeedMult = 1.02f;

	[HideInInspector] public animStates currentAnimState;
	[HideInInspector] public EnemyMain_Move_Worm wormMoveScript;

	private float spiderStartOffset;
	private Transform portalTrans;
	private Transform leftSpawnPos;
	private Transform rightSpawnPos;
	private HarryController harryCtrlScript;

	public override void Awake() {
		base.Awake();
		wormMoveScript = GetComponent<EnemyMain_Move_Worm>();
	}
	
	public override void OnSpawned ()
	{
		base.OnSpawned();
		setAnimState(animStates.isSpawning);
	}

	/// <summary>
	/// Collider and sprite stay off until startInitAfter finishes its delay, which is waitingTime
	/// times counter: waitingTime 0.5 and counter 3 wait 1.5 seconds.
	/// </summary>
	public void initialize(PortalSpawner portalScript, Transform inputPortalTrans = null, Transform inputLeftSpawnPos = null, Transform inputRightSpawnPos = null, float waitingTime = 0, int counter = 1) {
		colliderObj.GetComponent<Collider>().enabled = false;
		animator.gameObject.SetActive(false);
		colliderObj.transform.position = inputPortalTrans.position;
		portalTrans = inputPortalTrans;
		leftSpawnPos = inputLeftSpawnPos;
		rightSpawnPos = inputRightSpawnPos;
		StartCoroutine(startInitAfter(waitingTime * counter));
	}

	private IEnumerator startInitAfter(float waitingTime) {
		// This runs at once, before the first yield, so the spawn position and facing are set
		// while the worm is still hidden.
		wormMoveScript.calcSpawnOffset(portalTrans, leftSpawnPos, rightSpawnPos);
		yield return new WaitForSeconds(waitingTime);
		animator.gameObject.SetActive(true);
		fsmManagerScript.gameObject.SetActive(true);
		// The spline is found by tag after the state machine is switched on; the walking state
		// reads it, and walking is entered from spawning only after the spawn clip finishes.
		wormMoveScript.mainCurve = GameObject.FindGameObjectWithTag("splineCurveSpider").GetComponent<SplineExtension>();

	}

	/// <summary>
	/// isHit and isSquashed fall to the default case, so they change neither the clip nor
	/// currentAnimState.
	/// </summary>
	public void setAnimState(animStates newAnimState) {
		switch (newAnimState) {
		case animStates.isSpawning:
			currentAnimState = animStates.isSpawning;
			SpriteHelper.playClip(animator, "Spawn");
			break;
		case animStates.isAnticipating:
			currentAnimState = animStates.isAnticipating;
			SpriteHelper.playClip(animator, "Anticipate");
			break;
		case animStates.isAttacking:
			currentAnimState = animStates.isAttacking;
			SpriteHelper.playClip(animator, "Attack");
			break;
		case animStates.isWalking:
			currentAnimState = animStates.isWalking;
			SpriteHelper.playClip(animator, "Idle");
			// The walking state replaces this handler with its own right after calling here.
			animator.AnimationEventTriggered = callFootstepSound;
			break;
		case animStates.isDying:
			currentAnimState = animStates.isDying;
			// While freeze is on the worm is destroyed at once; otherwise the death clip plays and
			// a one-shot completion handler destroys it and clears itself.
			if (LevelManager.Instance.freezeIsOn) {
				destroyEnemy();
			} else {
				SpriteHelper.playClip(animator, "Death");
                animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
                {
                    destroyEnemy();
                    animator.AnimationCompleted = null;
                };
			}
			break;
		default:
			break;
		}
	}

	private void callFootstepSound(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
	}
	
	public override void bulletHit(Collider coll) {
		// Energy is updated before the isDead check, so hits on a dead worm still reach
		// updateEnergyLevel.
		updateEnergyLevel(coll);
		if (!isDead) {
			if (currentEnergyLevel <= 0) {
				if (audioDie != null) {
					SoundManager.Instance.playSoundSFX(audioDie, false, 0f, transform.position);
				}
				fsmManagerScript.changeState<State_worm_isDead>();
				callEnemyDestruction(true, true, LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll));
			} else {
				SoundManager.Instance.playSoundSFX(audioHit, false, 0f, transform.position);
				StartCoroutine(flashEnemy(animator));
				playHitAnim();
				playEffectsHit();
			}
		}
	}
	
	public override void playHitAnim() {
		setAnimState(animStates.isHit);				
	}
	
	public override void playEffectsHit() {
		base.playEffectsHit();
		// Slime effect 50 units below the sprite and 5 units nearer in z.
		PoolManager.Pools["effects"].Spawn(slimeHit, new Vector3(animator.transform.position.x, animator.transform.position.y - 50f, animator.transform.position.z - 5f), Quaternion.identity);
	}
	
	public override void callOutOfTimeDestruction() {
		isDead = true;
		fsmManagerScript.changeState<State_worm_isDead>();
		spawnPowerups();
		if (!LevelManager.Instance.freezeIsOn) {
			spawnMeatChunks();
		}
		if (LevelManager.Instance.freezeIsOn) {
			PoolManager.Pools["effects"].Spawn(unFreezeHitTrans, animator.transform.position, Quaternion.identity);
			PoolManager.Pools["effects"].Spawn(unFreezeChunkTrans, animator.transform.position, Quaternion.identity);
		}
	}
	
	public override void bounceOffBullet(Collider coll) {
		if (!isDead && !isInvincible && !isInsidePortal) {
			// The controller is looked up from the first bullet that arrives here and cached for
			// later hits.
			if (harryCtrlScript == null) {
				harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			}
			
			// Only a rail gun bullet with railGunCanHit set causes damage; other bullets do
			// nothing here.
			if (harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun && railGunCanHit) {
				bulletHit(coll);
			}
		}
	}
	
	public override void bounceOffWall(Collider coll) {
		if (coll.tag == "platform" || coll.tag == "wall") {
			// A positive sprite scale means direction +1 under setMoveDir, so the worm turns the
			// other way.
			if (animator.Sprite.scale.x > 0) {
				wormMoveScript.setMoveDir(-1);
			} else {
				wormMoveScript.setMoveDir(1);
			}
		}
	}

	public override void playDeathAnim() {
		setAnimState(animStates.isDying);
	}

}
