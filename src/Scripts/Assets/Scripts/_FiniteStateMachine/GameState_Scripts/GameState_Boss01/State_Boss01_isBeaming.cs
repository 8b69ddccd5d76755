/*
 * Boss vomit attack state. Each physics step it moves the boss itself and stores the per-step
 * displacement in currentVelocity. Update casts down to the floor to place the contact sprite, and
 * when the boss is still rising at under 1 unit per step it starts the beam once, slows the rise,
 * plays the vomit clip and schedules stopVomitAfter. While the beam is on, fire effects spawn at
 * the ray hit on an interval, and both vomit sprites follow the boss's flip; deactivation hides
 * them and cancels pending coroutines.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class State_Boss01_isBeaming : FSM_GameState  {

	Enemy_BouncingBlob_Boss_01 baseScript;
	bool vomitIsActive = false;
	float originalGravity;
	/// <summary>
	/// Names passed to RayHelper.getClosestRayHit; the closest hit among them sets where the
	/// contact sprite and fire land.
	/// </summary>
	string[] objsToCheck = new string[] {"floor", "platform", "wall", "protectiveBubble"};
	float fireGroundContactStartTime;
	float fireGroundContactRate = 0.1f;
	Vector3 posBefore;
	Vector3 posAfter;


	void Awake () {
		baseScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Boss_01>();
		fireGroundContactStartTime = Time.time;
	}

	void FixedUpdate() {
      posBefore = transform.position;

		// is freeze spell active ?
		if(LevelManager.Instance.freezeIsOn) {
			// A freeze cancels the pending stop coroutine and records this state for resuming.
			StopAllCoroutines();
			baseScript.unFrozenState = this;
			baseScript.fsmManager.changeState<State_Boss01_isFrozen>();
		}
        baseScript.moveAlongX();
        baseScript.calcGravity();
        baseScript.moveAlongY();

      posAfter = transform.position;
      // Displacement per step, not per second; the 1-unit test in Update uses the same units.
      baseScript.currentVelocity = posAfter - posBefore;
	}

	void Update () {
		RaycastHit hit = RayHelper.getClosestRayHit(new Vector3(baseScript.transform.position.x, baseScript.transform.position.y, baseScript.transform.position.z), Vector3.down, objsToCheck);
		Vector3 tempHitPos = hit.point;

		baseScript.vomitContact.transform.position = new Vector3(
											baseScript.vomitContact.transform.position.x,
											tempHitPos.y,
											baseScript.vomitContact.transform.position.z);
		if(baseScript.currentVelocity.y > 0) {
			// Rising at under 1 unit per step means the boss is near the top of its arc, and
			// vomitIsActive keeps the beam from starting twice in one activation.
			if(baseScript.currentVelocity.y < 1f && !vomitIsActive) {
				vomitIsActive = true;
				SoundManager.Instance.playSoundSFX(baseScript.bossVomitSFX, false, 0, transform.position);
				// Cuts the rise to 20%, so 50 becomes 10.
				baseScript.currentYSpeed = baseScript.currentYSpeed * 0.2f;
				baseScript.setMotionSpeedGraph(baseScript.getTopFloorPos(), baseScript.easeOutGraphY);
	  			baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAttacking1);
		        baseScript.vomitBeam.gameObject.SetActive(true);
				baseScript.vomitContact.gameObject.SetActive(true);
				StartCoroutine(stopVomitAfter());
			}
		}
		// Spawn Vomit Contact fire FX
		if(Time.time > fireGroundContactStartTime + fireGroundContactRate) {
			if(vomitIsActive) {
				Transform vomitContactFirePrefab = PoolManager.Pools["effects"].Spawn(baseScript.vomitContactFirePrefab, new Vector3(tempHitPos.x, tempHitPos.y, tempHitPos.z - 15f), Quaternion.identity);
				fireGroundContactStartTime = Time.time + fireGroundContactRate;
			}
		}
		// follow scale of enemy
		baseScript.vomitContact.Sprite.scale = baseScript.animator.Sprite.scale;
		baseScript.vomitBeam.Sprite.scale = baseScript.animator.Sprite.scale;
		// The beam offset mirrors to 35 units on the facing side; a zero X scale leaves it
		// unchanged.
		if(baseScript.animator.Sprite.scale.x > 0) {
			baseScript.vomitBeam.transform.localPosition = new Vector3(35f, -75f, baseScript.vomitBeam.transform.localPosition.z);
		}
		if(baseScript.animator.Sprite.scale.x < 0) {
			baseScript.vomitBeam.transform.localPosition = new Vector3(-35f, -75f, baseScript.vomitBeam.transform.localPosition.z);
		}
	}

	public override void onActivate() {
		originalGravity = baseScript.currentGravity;
		// Only the anticipation clip plays here; the beam itself starts in Update once the rise
		// slows.
		baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAnticipating1);
		vomitIsActive = false;
	}

	public override void onDeactivate() {
		vomitIsActive = false;
		baseScript.vomitBeam.gameObject.SetActive(false);
		baseScript.vomitContact.gameObject.SetActive(false);
		StopAllCoroutines();
	}

  	IEnumerator startVomitAfter() {
		yield return new WaitForSeconds(baseScript.vomitAnticipateFor);
		if(LevelManager.Instance.freezeIsOn) {
			baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAttacking1);
			baseScript.vomitBeam.gameObject.SetActive(true);
			baseScript.vomitContact.gameObject.SetActive(true);
			StartCoroutine(stopVomitAfter());
		}
	}

  	/// <summary>
  	/// After vomitAttackLastsFor seconds it hides the beam, clears the flag so fire spawns stop,
  	/// relaunches with ySpeed and returns to the Bounce clip. The FSM state itself is not changed
  	/// here.
  	/// </summary>
  	IEnumerator stopVomitAfter() {
		yield return new WaitForSeconds(baseScript.vomitAttackLastsFor);
		
		baseScript.vomitBeam.gameObject.SetActive(false);
		baseScript.vomitContact.gameObject.SetActive(false);
		vomitIsActive = false;
		
		baseScript.currentYSpeed = baseScript.ySpeed;
		
		baseScript.setMotionSpeedGraph(baseScript.getTopFloorPos(), baseScript.easeOutGraphY);
  		baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isBouncing);
	}
}
