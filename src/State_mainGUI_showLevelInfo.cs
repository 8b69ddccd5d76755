/*
 * Shows the level info overlay over a half-transparent vignette; the close button scales it to
 * zero and, when that animation ends, returns to the mission map state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class State_mainGUI_showLevelInfo : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}


		public override void onActivate ()
		{
				baseScript.levelInfoMenuCloseButton.OnRelease += closeMenu;
				baseScript.vignetteHalfTransparent.SetActive (true);

				baseScript.unhideAndScale (baseScript.levelInfoMenuObj, Vector3.zero, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
		}// end of onActivate method

		public override void onDeactivate ()
		{
				baseScript.levelInfoMenuCloseButton.OnRelease -= closeMenu;
				baseScript.vignetteHalfTransparent.SetActive (false);
				// Disabling the menu object here hides the overlay however the state is left, even
				// if the closing animation never ran.
				baseScript.levelInfoMenuObj.SetActive (false);

		}// end of onDeactivate method

		private void closeMenu ()
		{
				baseScript.scaleMenu (baseScript.levelInfoMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "callMissionMapMenu", gameObject);
		}// end of closeMenu method


		private void callMissionMapMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showMissionMapMenu> ();
		}// end of callMissionMapMenu method
}
