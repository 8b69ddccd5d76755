/*
 * Reacts to what the spider's body trigger touches, driving the state machine and move script held
 * by mainScript. A scientist in the hacking state is caught unless a protective bubble lies below,
 * walls and platform sides reverse the walk, and a platform below squashes it. Railgun bullets
 * show an effect on entry and then deal a shock on each stay frame once the shock interval has
 * passed, both sharing shockStartTime.
 */
using UnityEngine;

public class EnemyMain_Coll_Spider : EnemyMain_Settings_Gen_Collider {
	
	
	public EnemyMain_Settings_Spider mainScript;
	
	//---------- COLLISION ---------------
	
	public override void OnTriggerEnter(Collider coll){		
		if (coll.tag == "scientistTarget" && !mainScript.isDead) {

			// A protective bubble found straight below the spider blocks the catch entirely.
			RaycastHit automagHit = RayHelper.getRayHit(mainScript.transform.position,Vector3.down,"protectiveBubble");
			if (automagHit.collider == null){
				ScientistTarget scientistTargetScript = coll.gameObject.GetComponent<ScientistTarget>();
				Scientist_Base scientistScript = scientistTargetScript.currentScientist;
				// Only one scientist can be caught at a time; another target is ignored while
				// caughtScientist is set.
				if(scientistScript != null && mainScript.caughtScientist == null){
					if(scientistScript.fsmManager.currentState.GetType()==typeof(State_Scientist_isHacking)){
					    	mainScript.caughtScientist = scientistScript;
					    	scientistTargetScript.targetFoundByScientist = false;
					    	// Disabling the target's collider stops further trigger entries from
					    	// this machine while the tongue is out.
					    	coll.enabled = false;
							mainScript.fsmManagerScript.changeState<State_Spider_isReleasingTongue>();
						}
				}
			}
		}
		if (coll.tag == "bullet" && !mainScript.isDead) {
			if (SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun) 
			{
				// Stamping the time on entry makes OnTriggerStay wait a full shock interval before
				// the first damage tick; entry itself deals no damage.
				shockStartTime = Time.time;
				doRailgunEffect();
			}
		}
		if (coll.tag == "wall"){
			mainScript.spiderMoveScript.setMoveDir(mainScript.spiderMoveScript.randDirection*-1);
		}
		if (coll.tag == "platform"){
			Vector3 closestPoint = coll.ClosestPointOnBounds(mainScript.transform.position);
			// Example: a platform straight to the right gives (1,0,0) and reverses the walk; one
			// straight below gives (0,-1,0) and squashes; one up and to the right at 45 degrees
			// matches neither branch.
			Vector3 collisionDir = (closestPoint-mainScript.transform.position).normalized;
			if(Mathf.Abs(collisionDir.x)>0.5f && Mathf.Abs(collisionDir.y)<0.5f){
				mainScript.spiderMoveScript.setMoveDir(mainScript.spiderMoveScript.randDirection*-1);
			} else 	if(collisionDir.y<-0.5f){
				//squash enemies
				mainScript.fsmManagerScript.changeState<State_Spider_isSquashed>();
			}
		}

	}
	
	public override void OnTriggerStay(Collider coll){
		if (coll.tag == "bullet") {
			// The bullet's owner is looked up once and kept for later frames, getShockRate and
			// doRailgunEffect.
			if (harryCtrlScript == null){
				harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			}
			if (harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun && Time.time > shockStartTime + getShockRate())
			{
				enemyScript.bulletHit (coll);
				UIManager.Instance.addToMultiMeter(harryCtrlScript);
				doRailgunEffect ();
				// Adding the rate to the stamp puts the next tick two intervals away: with a rate
				// of 0.2 and a hit at time 1.0, the stamp is 1.2 and the next hit needs time above
				// 1.4.
				shockStartTime = Time.time+getShockRate();
			}
		}
		//
		
	}
	
	public override void OnTriggerExit(Collider coll){
		
	}

	private float getShockRate(){
		// With the speed powerup the interval is the base rate times the boost multiplier, so a
		// multiplier below 1 shocks more often.
		if (harryCtrlScript.triggerScript.weaponSpeedPowerupIsOn) {
			return SettingsManager.Instance.railGunShockRateTotal * SettingsManager.Instance.railGunShockRateBoostMultiplier;
		}
		return SettingsManager.Instance.railGunShockRateTotal;
	}

	private void doRailgunEffect(){
		if (SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun) {
			UIManager.Instance.addToMultiMeter(harryCtrlScript);
			// The meter is fed on every call, but only about 8 percent of calls spawn a lightning
			// effect, offset 100 units on z.
			if (Random.value > 0.92) {
				Vector3 effectPos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 100.0f);
				Transform effectTrans;
				if (harryCtrlScript.triggerScript.weaponDamagePowerupIsOn) {
					Transform doublePrefab = PathologicalGames.PoolManager.Pools["effects"].prefabs["chainLightning_electricMuzzleDouble"];
					effectTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(doublePrefab, effectPos, Quaternion.identity);
				} else {
					Transform singlePrefab = PathologicalGames.PoolManager.Pools["effects"].prefabs["chainLightning_electricMuzzle"];
					effectTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(singlePrefab, effectPos, Quaternion.identity);
				}
				effectTrans.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			}
		}
	}
	
	
}
