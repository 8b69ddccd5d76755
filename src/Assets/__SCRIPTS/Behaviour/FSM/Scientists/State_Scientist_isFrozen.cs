/*
 * Frozen state for scientists built on State_GEN_frozen. It hides the shadow on activation, then
 * polls the level's freeze flag and spawns the unfreeze effect once the freeze ends.
 */
using UnityEngine;

public class State_Scientist_isFrozen : State_GEN_frozen {

	private Scientist_Base baseScript;

	public override void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}

	void Update(){
		// Setting enabled to false after spawning stops Update, so the unfreeze effect spawns once
		// and not every frame.
		if(!LevelManager.Instance.freezeIsOn){

			PathologicalGames.PoolManager.Pools["effects"].Spawn(enemyScript.unFreezeHitTrans, enemyScript.animator.transform.position, new Quaternion(0,0,0,0));
			enabled = false;

		}
	}
	
	public override void onActivate (){

		baseScript.shadowObj.SetActive(false);
	}
	
	public override void onDeactivate (){
		
	}
}
