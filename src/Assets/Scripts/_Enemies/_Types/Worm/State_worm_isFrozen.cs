/*
 * Holds the worm frozen while the level freeze lasts: the normal sprite is swapped for a freeze
 * sprite, the collider is switched on and energy is halved. When the freeze ends it spawns an
 * unfreeze effect, restores the energy saved on entry and returns to the walking, anticipating or
 * attacking state recorded before the switch; any other recorded state leaves the worm here.
 */
using UnityEngine;
using PathologicalGames;

public class State_worm_isFrozen : FSM_GameState {
	private FSM_StateManager fsmManager;
	private EnemyMain_Settings_Worm mainScript;
	private EnemyMain_Move_Worm moveScript;

	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Worm>();
	}

	void Update() {
		if (!LevelManager.Instance.freezeIsOn) {
			PoolManager.Pools["effects"].Spawn(mainScript.unFreezeHitTrans, mainScript.animator.transform.position, new Quaternion(0f,0f,0f,0f));
			mainScript.currentEnergyLevel = mainScript.energyLevelBeforeFreeze;
			if (mainScript.unFrozenState.GetType() == typeof(State_worm_isAnticipating)) {
				fsmManager.changeState<State_worm_isAnticipating>();
			}
			if (mainScript.unFrozenState.GetType() == typeof(State_worm_isAttacking)) {
				fsmManager.changeState<State_worm_isAttacking>();
			}
			if (mainScript.unFrozenState.GetType() == typeof(State_worm_isWalking)) {
				fsmManager.changeState<State_worm_isWalking>();
			}
		}
	}
	
	public override void onActivate() {
		mainScript.colliderObj.SetActive(true);
		mainScript.colliderObj.GetComponent<Collider>().enabled = true;
		mainScript.freezeAnimator.gameObject.SetActive(true);
		// The inverse of the root scale keeps the freeze sprite at its own size; a root scale of 2
		// gives 0.5.
		mainScript.freezeAnimator.transform.localScale = new Vector3(1f / mainScript.transform.localScale.x,
                                                                     1f / mainScript.transform.localScale.y,
                                                                     1f / mainScript.transform.localScale.z);
		mainScript.animator.gameObject.SetActive(false);
		// The freeze sprite is mirrored against the normal sprite's facing.
		mainScript.freezeAnimator.Sprite.scale = new Vector3(mainScript.animator.Sprite.scale.x * -1, mainScript.animator.Sprite.scale.y, mainScript.animator.Sprite.scale.z);
		mainScript.energyLevelBeforeFreeze = mainScript.currentEnergyLevel;
		// Example: energy 10 is saved and drops to 5 while frozen.
		mainScript.currentEnergyLevel = mainScript.currentEnergyLevel / 2;
		StartCoroutine(UIManager.Instance.startFreezeBlinkAfter(mainScript.freezeAnimator));
	}
	
	public override void onDeactivate() {
		mainScript.animator.gameObject.SetActive(true);
		mainScript.freezeAnimator.gameObject.SetActive(false);
	}
	
}
