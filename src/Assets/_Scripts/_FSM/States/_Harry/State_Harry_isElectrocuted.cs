/*
 * Handles a Harry killed by electricity in a two-player match. It slows time, aims and shakes the
 * camera at him, removes his weapons, collider and health, swaps the live sprite for the death
 * sprite and plays the electrocute clip. It then gives the other player a win through
 * MultiplayerManager and chooses the win screen or a level restart from the new totals. Finally it
 * sets the other Harry cheering. When the clip ends, meat and death particles are spawned from the
 * "effects" pool.
 */
using UnityEngine;
using PathologicalGames;

public class State_Harry_isElectrocuted : FSM_GameState {
	
	private HarryController harryCtrlScript;
	
	void Awake()
	{
		// The state object sits under the state manager, which sits under the Harry root, so
		// HarryController is two parents up.
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
	}

	public override void onActivate() {
		
		harryCtrlScript.adrenalineParticles.gameObject.SetActive(false);

		// Slow motion also stretches the 1.5-second waits in MultiplayerManager to about 5 real
		// seconds; restartLevelAfter sets the scale back to 1.
		Time.timeScale = 0.3f;

		CameraBehaviour camScript = Camera.main.GetComponent<CameraBehaviour>();
		camScript.aimForHarryScript = harryCtrlScript;

		CameraShake.Instance.startShake( new Vector3( 60, 90, 0 ), 0.25f );
		
		harryCtrlScript.triggerScript.deleteRailGun();

		harryCtrlScript.triggerScript.deleteGatlingIdleSound();

		harryCtrlScript.gameObject.GetComponent<Collider>().enabled = false;
		harryCtrlScript.harryIsInvincible = true;
        harryCtrlScript.harryIsGameOver = true;

        UIManager.Instance.setHarryHealth(harryCtrlScript, 0);
		
		harryCtrlScript.damagePowerupObj.SetActive(false);
		harryCtrlScript.speedPowerupObj.SetActive(false);
		
		harryCtrlScript.harryDeathObj.transform.position = harryCtrlScript.harryMainObj.transform.position;
		// The death sprite takes the live sprite's position and scale so the swap does not visibly
		// jump.
		harryCtrlScript.currentDeathAnimator.Sprite.scale = harryCtrlScript.currentMainAnimator.Sprite.scale;

		harryCtrlScript.harryDeathObj.SetActive(true);
		harryCtrlScript.harryMainObj.SetActive(false);

		//play electrocute clip
		SpriteHelper.playClip(harryCtrlScript.currentDeathAnimator, "Electrocute");
		// Assignment replaces any existing completion handlers on the death animator rather than
		// adding to them.
		harryCtrlScript.currentDeathAnimator.AnimationCompleted = DeathAnimCompleted;

		//set scores
        if (harryCtrlScript.playerNumber == 1)
        {
            // The dead player's opponent scores, so player 1 dying gives player 2 a win.
            MultiplayerManager.Instance.setHarryWins(2, 1, false);
        }

        if (harryCtrlScript.playerNumber == 2)
        {
			MultiplayerManager.Instance.setHarryWins(1, 1, false);
        }

        // Two wins ends the match: if player two goes from 1 to 2 here, the win screen follows;
        // otherwise the level reloads for the next round.
        if(GameManager.Instance.multiplayerWinsPlayerOne == 2 || GameManager.Instance.multiplayerWinsPlayerTwo == 2)
        {
			
			StartCoroutine(MultiplayerManager.Instance.showWinScreenAfter());
        }
        else
        {
            StartCoroutine( MultiplayerManager.Instance.restartLevelAfter() );
        }
        

        if (harryCtrlScript.playerNumber == 1)
        {
            LevelManager.Instance.harryCtrlScript_2.fsmManager.changeState<State_Harry_isCheering>();
            LevelManager.Instance.harryCtrlScript_2.getElevator(true).confettiParticles.gameObject.SetActive(true);
        }
        else
        {
            // Any player number other than 1 lands here, which makes player one's Harry cheer.
            LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isCheering>();
            LevelManager.Instance.harryCtrlScript.getElevator(true).confettiParticles.gameObject.SetActive(true);
        }


	}

	void DeathAnimCompleted(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		print("***** ELECTROCUTE DONE ******");

		// Both effects spawn at the Harry root's position, not at the death object's.
		PoolManager.Pools["effects"].Spawn(harryCtrlScript.meatCreatorPrefab.transform, harryCtrlScript.transform.position, Quaternion.identity);
        PoolManager.Pools["effects"].Spawn(harryCtrlScript.harryDeathParticles.transform, harryCtrlScript.transform.position, harryCtrlScript.harryDeathParticles.transform.rotation);

	}

	public override void onDeactivate() {
		
	}
}
