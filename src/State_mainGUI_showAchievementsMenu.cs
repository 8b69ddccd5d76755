/*
 * Shows the achievements overlay as a menu state: activation hooks the close button and scales the
 * menu up from zero, and closing scales it back to zero and switches to the main menu state once
 * that animation completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class State_mainGUI_showAchievementsMenu : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}


		public override void onActivate ()
		{
			baseScript.achievementsCloseButton.OnRelease += closeMenu;

			baseScript.unhideAndScale (baseScript.achievementsMenuObj, Vector3.zero, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
		}// end of onActivate method

		public override void onDeactivate ()
		{
			// Unhooking here keeps a later close press from reaching this state after it has been
			// left.
			baseScript.achievementsCloseButton.OnRelease -= closeMenu;
		}// end of onDeactivate method

		private void closeMenu () {
				baseScript.scaleMenu (baseScript.achievementsMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "callMainMenu", gameObject);
		}// end of closeMenu method


		private void callMainMenu () {
			baseScript.fsmScript.changeState<State_mainGUI_showMainMenu>();
		}// end of callMainMenu method
}
