/*
 * Freezes a Harry into a celebration. Firing is released and disabled, motion is zeroed, he is
 * made invincible and grounded, and the Cheer clip plays. onDeactivate gives back firing and
 * vulnerability and re-enables the animator.
 */
using UnityEngine;

public class State_Harry_isCheering : FSM_GameState {

	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
	private InputManagerANS inputScript;

    void Awake()
	{
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}

	public override void onActivate() {
		inputScript.callFireTriggerIsUp();
		inputScript.canFire = false;
		harryCtrlScript.harryIsAnimated = true;
		harryCtrlScript.harryIsMoving = false;
		harryCtrlScript.harryIsInvincible = true;
		harryCtrlScript.harryIsGrounded = true;
		harryMoveScript.currentXSpeed = 0;
		harryMoveScript.currentYSpeed = 0;

		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Cheer");
		// Assignment replaces any other completion handlers on the main animator.
		harryCtrlScript.currentMainAnimator.AnimationCompleted = playBackComplete;

	}

	private void playBackComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// Disabling the animator stops it after the clip; the handler also removes itself so that
		// a later clip on this animator does not trigger it.
		harryCtrlScript.currentMainAnimator.enabled = false;
		harryCtrlScript.currentMainAnimator.AnimationCompleted -= playBackComplete;
	}

	public override void onDeactivate() {
		inputScript.canFire = true;
		harryCtrlScript.harryIsAnimated = false;
		harryCtrlScript.harryIsMoving = true;
		harryCtrlScript.harryIsInvincible = false;
		harryCtrlScript.harryIsGrounded = true;
		// Re-enabled here because playBackComplete may have turned it off.
		harryCtrlScript.currentMainAnimator.enabled = true;
	}
}
