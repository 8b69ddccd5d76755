/*
 * Holds a spider frozen while the level's freeze flag is on. On entry it swaps the normal animator
 * for the freeze animator with the same mirror scale, saves the energy level and halves it, and
 * starts the blink coroutine. Each Update polls the flag. Once the flag clears, it spawns the
 * unfreeze effect, restores the saved energy, shows the slime chomp again if the tongue is out,
 * and returns to whichever state stored itself in unFrozenState.
 */
using UnityEngine;
using PathologicalGames;

public class State_Spider_isFrozen : FSM_GameState
{
	FSM_StateManager fsmManager;
	EnemyMain_Settings_Spider mainScript;



	public State_Spider_isFrozen()
	{

	}

	
	void Awake ()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider>();
	}


	void Update ()
	{
		if(LevelManager.Instance.freezeIsOn == false)
		{
			PoolManager.Pools["effects"].Spawn(mainScript.unFreezeHitTrans, mainScript.animator.transform.position, new Quaternion(0,0,0,0));
			mainScript.currentEnergyLevel = mainScript.energyLevelBeforeFreeze;

			if(mainScript.tongueIsOut == true)
			{
				mainScript.slimeChomp.gameObject.SetActive(true);
			}

			// The walking and stopping states store themselves in unFrozenState before entering
			// this state, and these two checks send the spider back to them.
			if(mainScript.unFrozenState.GetType() == typeof(State_Spider_isWalking))
			{
				fsmManager.changeState<State_Spider_isWalking>();
			}
			if(mainScript.unFrozenState.GetType() == typeof(State_Spider_isStopping))
			{
				fsmManager.changeState<State_Spider_isStopping>();
			}
		}
	}
	

	public override void onActivate ()
	{
		mainScript.colliderObj.SetActive(true);
		mainScript.colliderObj.GetComponent<Collider>().enabled = true;

		// Hidden while frozen; the thaw path in Update shows it again only if the tongue is still
		// out.
		mainScript.slimeChomp.gameObject.SetActive(false);


		mainScript.freezeAnimator.gameObject.SetActive(true);
		SpriteHelper.playClip(mainScript.freezeAnimator, "Freeze");
		mainScript.animator.gameObject.SetActive(false);
		
		mainScript.freezeAnimator.Sprite.scale = mainScript.animator.Sprite.scale;
		
		mainScript.energyLevelBeforeFreeze = mainScript.currentEnergyLevel;
		
		// Halved while frozen: for example, 10 becomes 5, and the thaw path restores 10 from
		// energyLevelBeforeFreeze.
		mainScript.currentEnergyLevel = mainScript.currentEnergyLevel / 2;
		
		StartCoroutine(UIManager.Instance.startFreezeBlinkAfter(mainScript.freezeAnimator));
	}


	public override void onDeactivate ()
	{
		mainScript.freezeAnimator.gameObject.SetActive(false);
		mainScript.animator.gameObject.SetActive(true);
	}
}
