/*
 * Shows a Harry as dead and reverses that on leaving. Activation removes the rail gun and gatling
 * sound, turns off the collider, sets the invincible and game-over flags, and drops health to 0.
 * It also swaps the live sprite for the death sprite at the same place and scale. onDeactivate
 * turns the collider back on, clears both flags and shows the live sprite again.
 */
using UnityEngine;

public class State_Harry_isDead : FSM_GameState {

	private HarryController harryCtrlScript;

    void Awake()
	{
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
	}

	public override void onActivate() {

        harryCtrlScript.triggerScript.deleteRailGun();

        harryCtrlScript.triggerScript.deleteGatlingIdleSound();
        
        harryCtrlScript.gameObject.GetComponent<Collider>().enabled = false;
		harryCtrlScript.harryIsInvincible = true;
        harryCtrlScript.harryIsGameOver = true;

        UIManager.Instance.setHarryHealth(harryCtrlScript, 0);

		harryCtrlScript.damagePowerupObj.SetActive(false);
		harryCtrlScript.speedPowerupObj.SetActive(false);

		harryCtrlScript.harryDeathObj.transform.position = harryCtrlScript.harryMainObj.transform.position;
		// Copying the scale keeps the death sprite the same size as the live one at the moment of
		// the swap.
		harryCtrlScript.currentDeathAnimator.Sprite.scale = harryCtrlScript.currentMainAnimator.Sprite.scale;

		harryCtrlScript.harryDeathObj.SetActive(true);
		harryCtrlScript.harryMainObj.SetActive(false);
	}
	
	public override void onDeactivate() {
		
		harryCtrlScript.gameObject.GetComponent<Collider>().enabled = true;
		harryCtrlScript.harryIsInvincible = false;
		harryCtrlScript.harryIsGameOver = false;
		
		harryCtrlScript.harryDeathObj.SetActive(false);
		harryCtrlScript.harryMainObj.SetActive(true);

	}
}
