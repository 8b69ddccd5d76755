/*
 * Ends the round when a spider eats its caught scientist. On entry it stops the player's firing
 * and movement, halves Time.timeScale, and shows the vignette and the death screen. It then
 * records the dead scientist, tears down the rope and the tongue, and swaps the pull-up sound for
 * the eating sound.
 */
using UnityEngine;

public class State_Spider_isEatingScientist : FSM_GameState
{
	EnemyMain_Settings_Spider mainScript;



	public State_Spider_isEatingScientist()
	{

	}


	void Awake ()
	{
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider>();
	}


	public override void onActivate ()
	{
		// Sends the trigger-up call before canFire is cleared, so the input script sees the
		// release.
		LevelManager.Instance.harryCtrlScript.inputScript.callFireTriggerIsUp();
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = false;
		LevelManager.Instance.harryCtrlScript.harryIsAnimated = true;
		LevelManager.Instance.harryCtrlScript.harryIsMoving = false;
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		
		Time.timeScale = 0.5f;

		UIManager.Instance.scientistVignette.SetActive(true);
		UIManager.Instance.deathScreenCenterObj.SetActive(true);

		LevelManager.Instance.deadScientist = mainScript.caughtScientist;
		mainScript.tongueScript.deleteRope();
		mainScript.ropeScript = null;


		mainScript.caughtScientist.destroyScientist();

		mainScript.deleteTongue();

		mainScript.slimeChomp.gameObject.SetActive(false);

		mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isEatingScientist);
		// This sound was started when the tongue came out; it is despawned here and the field is
		// cleared.
		if(mainScript.currentPullUpSound != null)
		{
			SoundManager.Instance.despawnSound(mainScript.currentPullUpSound, "soundsSFX");

			mainScript.currentPullUpSound = null;
		}
		SoundManager.Instance.playSoundSFX(mainScript.audioEatScientist, false, 0, mainScript.transform.position);

	}


	public override void onDeactivate ()
	{

	}	
}
