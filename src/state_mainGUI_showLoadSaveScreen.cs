/*
 * Shows the load/save overlay with the save-load controller container and the difficulty button.
 * The close button scales it to zero, and the completion callback returns to the entrance portal
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class state_mainGUI_showLoadSaveScreen : FSM_GameState
{
		MainMenuBehaviour baseScript;

		bool userIsDeleted;
		bool isLoading;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}

		public override void onActivate ()
		{
				UIControllerManager.Instance.setUIContainer (baseScript.allSaveLoadMenuUIContainer);
				baseScript.loadSaveCloseButton.OnRelease += hideLoadSaveMenu;

				baseScript.loadSaveMenuObj.SetActive (true);
				baseScript.vignetteHalfTransparent.SetActive (true);
				// The difficulty button is turned on here but not off in onDeactivate, so it stays
				// visible in the next state.
				baseScript.difficultyGroupButton.gameObject.SetActive (true);

				baseScript.scaleMenu (baseScript.loadSaveMenuObj, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
		}

		public override void onDeactivate ()
		{
				baseScript.loadSaveCloseButton.OnRelease -= hideLoadSaveMenu;

				// Disabling here hides the overlay even when the state is left without the closing
				// animation.
				baseScript.loadSaveMenuObj.SetActive (false);
				baseScript.vignetteHalfTransparent.SetActive (false);
		}

		private void hideLoadSaveMenu ()
		{
				baseScript.scaleMenu (baseScript.loadSaveMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "disableLoadSaveMenu", gameObject);
		}

		//is called at the end of the hide-load-menu animation
		private void disableLoadSaveMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal> ();
				
		}
}
