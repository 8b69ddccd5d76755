/*
 * Frozen state for the marine. It hides the marine's animator object for as long as the state is
 * active. Once the global freeze ends, Update spawns the unfreeze effect and changes state, but
 * only when the state before freezing was the acid-spitter state.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_Marine_isFrozen : State_GEN_frozen {
	private Marine_Base baseScript;
	
	public override void Awake(){
		base.Awake();
		baseScript = transform.parent.parent.GetComponent<Marine_Base>();
	}
	
	private void Update(){
		if (LevelManager.Instance.freezeIsOn == false){
			PathologicalGames.PoolManager.Pools["effects"].Spawn(enemyScript.unFreezeHitTrans, enemyScript.animator.transform.position, new Quaternion(0, 0, 0, 0));
			// Only the acid-spitter case leads out of this state.
			if (enemyScript.unFrozenState.GetType() == typeof(State_Marine_isAttachedToAcidSpitter)){
				fsmManager.changeState<State_Marine_isAttachedToAcidSpitter>();
			}
		}
	}
	
	public override void onActivate(){
		baseScript.mainAnimator.gameObject.SetActive(false);
	}
	
	public override void onDeactivate(){
		baseScript.mainAnimator.gameObject.SetActive(true);
	}
} //End of class
