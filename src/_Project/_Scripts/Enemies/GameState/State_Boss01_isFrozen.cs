/*
 * Frozen state for the first boss. Entering it shows the freeze sprite in place of the normal
 * animator, stores the energy level and halves it. Each frame it waits for the level freeze to
 * end, then restores the energy and returns to bouncing or init, depending on the state recorded
 * before freezing.
 */
using UnityEngine;

using PathologicalGames;

public class State_Boss01_isFrozen : FSM_GameState 
{
	private FSM_StateManager fsmManager;
	private Enemy_BouncingBlob_Boss_01 baseScript;

	#region INIT
	void Awake()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Boss_01>();
	}
	#endregion
	
	#region UPDATE
	void Update()
	{
		if(!LevelManager.Instance.freezeIsOn)
		{
			PoolManager.Pools["effects"].Spawn(baseScript.unFreezeHitTrans, baseScript.animator.transform.position, new Quaternion(0,0,0,0));
			baseScript.currentEnergyLevel = baseScript.energyLevelBeforeFreeze;
			// The bouncing and both spawning states all resume as plain bouncing.
			if(baseScript.unFrozenState.GetType() == typeof(State_Boss01_isBouncing)
				|| baseScript.unFrozenState.GetType() == typeof(State_Boss01_isSpawningBlobs)
				|| baseScript.unFrozenState.GetType() == typeof(State_Boss01_isSpawningBullets))
			{
				fsmManager.changeState<State_Boss01_isBouncing>();
			}

			if(baseScript.unFrozenState.GetType() == typeof(State_Boss01_isBeaming))
			{
				// A boss frozen mid-beam gets ten times its current gravity, so it drops quickly
				// once it starts bouncing again.
				baseScript.currentGravity = baseScript.currentGravity*10f;
				fsmManager.changeState<State_Boss01_isBouncing>();
			}

			if(baseScript.unFrozenState.GetType() == typeof(State_Boss01_init))
			{
				fsmManager.changeState<State_Boss01_init>();				
			}
		}
	}
	#endregion
	
	#region EVENTS
	public override void onActivate()
	{
		baseScript.colliderObj.SetActive(true);
		baseScript.colliderObj.GetComponent<Collider>().enabled = true;

		baseScript.freezeAnimator.gameObject.SetActive(true);
		// The inverse of the boss's scale cancels the parent scaling. A boss scale of 2 gives the
		// freeze sprite a local scale of 0.5.
		baseScript.freezeAnimator.transform.localScale = new Vector3(1f/baseScript.transform.localScale.x, 1f/baseScript.transform.localScale.y, 1f/baseScript.transform.localScale.z);
		baseScript.animator.gameObject.SetActive(false);
		baseScript.freezeAnimator.Sprite.scale = baseScript.animator.Sprite.scale;
		baseScript.energyLevelBeforeFreeze = baseScript.currentEnergyLevel; //care --> when dying this will be still resetted
		// While frozen, the boss has half its energy. For example, 80 becomes 40, and 80 is
		// restored on unfreeze.
		baseScript.currentEnergyLevel = baseScript.currentEnergyLevel/2f;
		StartCoroutine(UIManager.Instance.startFreezeBlinkAfter(baseScript.freezeAnimator));
		// The frozen clip follows currentStage 1 to 4. Any other stage plays no clip.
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

	/// <summary>
	/// Swaps the sprites back whichever state comes next.
	/// </summary>
	public override void onDeactivate()
	{
		baseScript.animator.gameObject.SetActive(true);
		baseScript.freezeAnimator.gameObject.SetActive(false);
	}
	#endregion
}
