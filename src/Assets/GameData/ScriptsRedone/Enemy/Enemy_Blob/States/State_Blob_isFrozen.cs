/*
 * Frozen blob state. On activation it shows a freeze sprite sized to cancel the blob's scale,
 * enables the collider, halves energy after saving it, starts the freeze blink and plays the
 * frozen idle clip for the blob's stage. Each frame it polls the global freeze. Once the freeze is
 * off, it spawns the unfreeze effect, restores the saved energy and returns to the state recorded
 * in unFrozenState. onDeactivate swaps the normal sprite back in.
 */
using UnityEngine;
using PathologicalGames;

public class State_Blob_isFrozen : FSM_GameState
{
	FSM_StateManager fsmManager;
	Enemy_BouncingBlob_Base baseScript;
	
	void Awake()
	{
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
		baseScript = this.transform.parent.parent.GetComponent<Enemy_BouncingBlob_Base>();
	}
	
	void Update()
	{	
		if(!LevelManager.Instance.freezeIsOn)
		{
			PoolManager.Pools["effects"].Spawn(baseScript.unFreezeHitTrans, baseScript.animator.transform.position, new Quaternion(0f, 0f, 0f, 0f));
			baseScript.currentEnergyLevel = baseScript.energyLevelBeforeFreeze;
			// Exact type comparisons: State_Blob_isBouncing_FlyAttack matches only its own check
			// below, not the State_Blob_isBouncing one.
			if(baseScript.unFrozenState.GetType() == typeof(State_Blob_isBouncing))
			{
				fsmManager.changeState<State_Blob_isBouncing>();
			}
			if(baseScript.unFrozenState.GetType() == typeof(State_Blob_init))
			{
				// Blobs named shootBlobsOnApex go back to init; every other blob, split or not,
				// goes to bouncing.
				if(baseScript.gameObject.name.Contains("Enemy_BouncingBlob_shootBlobsOnApex"))
				{
					fsmManager.changeState<State_Blob_init>();
				}
				else if(baseScript.hasBeenSplitted)
				{
					fsmManager.changeState<State_Blob_isBouncing>();
				}
				else
					fsmManager.changeState<State_Blob_isBouncing>();
			}
			
			if(baseScript.unFrozenState.GetType() == typeof(State_Blob_init_upDown_shoot))
				fsmManager.changeState<State_Blob_init_upDown_shoot>();
				
			if(baseScript.unFrozenState.GetType() == typeof(State_Blob_isBouncing_FlyAttack))
				fsmManager.changeState<State_Blob_isBouncing_FlyAttack>();
				
			if(baseScript.unFrozenState.GetType() == typeof(State_Blob_isBouncing_upDown_shoot))
				fsmManager.changeState<State_Blob_isBouncing_upDown_shoot>();
		}
	}
	
	public override void onActivate()
	{
		baseScript.colliderObj.SetActive(true);
		baseScript.colliderObj.GetComponent<Collider>().enabled = true;
		baseScript.freezeAnimator.gameObject.SetActive(true);
		// Reciprocal scale: with a blob scale of 2, the freeze sprite is scaled 0.5, which cancels
		// the blob's scale.
		baseScript.freezeAnimator.transform.localScale = new Vector3(1f/baseScript.transform.localScale.x, 1f/baseScript.transform.localScale.y, 1f/baseScript.transform.localScale.z);
		baseScript.animator.gameObject.SetActive(false);
		baseScript.freezeAnimator.Sprite.scale = baseScript.animator.Sprite.scale;
	
		baseScript.energyLevelBeforeFreeze = baseScript.currentEnergyLevel;
		// Energy is halved while frozen, e.g. 40 becomes 20, and Update sets it back to the saved
		// 40 on unfreeze.
		baseScript.currentEnergyLevel = baseScript.currentEnergyLevel / 2f;
		
		StartCoroutine(UIManager.Instance.startFreezeBlinkAfter(baseScript.freezeAnimator));
		
		// Stages outside 1 to 4 play no frozen clip.
		switch(baseScript.currentStage)
		{
			case 1:
	     	SpriteHelper.playClip(baseScript.freezeAnimator, "Idle1_Frozen");
			break;
			case 2:
			SpriteHelper.playClip(baseScript.freezeAnimator, "Idle2_Frozen");
			break;
			case 3:
			SpriteHelper.playClip(baseScript.freezeAnimator, "Idle3_Frozen");
			break;
			case 4:
			SpriteHelper.playClip(baseScript.freezeAnimator, "Idle4_Frozen");
			break;
		}
	}
	
	public override void onDeactivate()
	{
		baseScript.animator.gameObject.SetActive(true);
		baseScript.freezeAnimator.gameObject.SetActive(false);
	}
}
