/*
 * Asks the player to confirm quitting through the shared message menu; yes shows a shutdown notice
 * and quits the application, and no returns to the entrance portal state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class State_mainGUI_showExitMenu : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}

		public override void onActivate ()
		{
				// The yes/no events are static, so they are subscribed only while this state is
				// active and removed in onDeactivate; otherwise other states' dialogs could
				// trigger a quit.
				MessageMenu.yesPressed += gameExitYesPressed;
				MessageMenu.noPressed += gameExitNoPressed;

				baseScript.showMessageMenu ("INFO", I2.Loc.LocalizationManager.GetTermTranslation ("MessageMenu/AreYouSure", false), MessageMenu.messageType.confirmMessage);
		}

		public override void onDeactivate ()
		{
				MessageMenu.yesPressed -= gameExitYesPressed;
				MessageMenu.noPressed -= gameExitNoPressed;
		}

		private void gameExitYesPressed ()
		{
				baseScript.showMessageMenu ("INFO", I2.Loc.LocalizationManager.GetTermTranslation ("MessageMenu/ShuttingDown", false), MessageMenu.messageType.none);
				Application.Quit ();
		}

		private void gameExitNoPressed ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal> ();
		}
}
