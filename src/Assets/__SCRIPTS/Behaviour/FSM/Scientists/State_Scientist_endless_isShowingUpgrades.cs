/*
 * While the scientist is in this state it shows the upgrade animation in endless mode, then leaves
 * for hacking when the upgrade UI hides. Activation saves the sprite colour, forces it to white,
 * and chains the anticipate clip into the idle clip. The hideUpgrade event plays the despawn clip
 * and changes to State_Scientist_isHacking. Deactivation puts the saved colour back.
 */
using UnityEngine;
using InControl;

public class State_Scientist_endless_isShowingUpgrades : FSM_GameState {

	private Scientist_Base baseScript;
	
	private HarryController player1;
	private HarryController player2;

	private InputDevice inputDevice;

	private float maxRangeToHarry = 200;
	private Color origColor;

	void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}

	/// <summary>
	/// The handler stays subscribed only while this component is enabled, and OnDisable removes it
	/// so no stale delegate stays on the event.
	/// </summary>
	void OnEnable(){
		UIManager_endless.hideUpgrade += changeToHacking;
	}

	void OnDisable(){
		UIManager_endless.hideUpgrade -= changeToHacking;
	}

	public override void onActivate (){

		// The colour is saved here so that onDeactivate can undo the white tint set on the next
		// line.
		origColor = baseScript.mainAnimator.Sprite.color;
		baseScript.mainAnimator.Sprite.color = new Color(1, 1, 1, 1);
		baseScript.mainAnimator.gameObject.GetComponent<Renderer>().material.SetFloat("_Val", 1);
		
		baseScript.mainAnimator.Play("Upgrades_Anticipate");
		// The callback clears itself after the idle clip starts, so it runs once and does not
		// replay idle each time a clip ends.
		baseScript.mainAnimator.AnimationCompleted = (animator, clip) => {

			baseScript.mainAnimator.Play("Upgrades_Idle");
			
			baseScript.mainAnimator.AnimationCompleted = null;
		};
	}
	
	public override void onDeactivate (){
		baseScript.mainAnimator.Sprite.color = origColor;
	}

	private void changeToHacking(){

		baseScript.mainAnimator.Play("Upgrades_Despawn");
		// The state change waits until the despawn clip finishes, so the scientist does not switch
		// to hacking partway through it.
		baseScript.mainAnimator.AnimationCompleted = (animator, clip) => {

			baseScript.fsmManager.changeState<State_Scientist_isHacking>();
			
			baseScript.mainAnimator.AnimationCompleted = null;
		};
	}
}
