/*
 * Menu state for choosing arcade, endless or two-player play. onActivate subscribes the button
 * handlers, slides the game type menu in and routes controller selectors to it. onDeactivate
 * removes the handlers, clears the selectors and hides the menu. Left and right rotate the boxes,
 * and a choice or Back writes the game mode, slides the menu out and names a callback that changes
 * the FSM state when the tween ends.
 */
using UnityEngine;

public class State_mainGUI_showGameTypeMenu : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				// Expects this state two levels below the MainMenuBehaviour object; with any other
				// hierarchy baseScript is null.
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}

		public override void onActivate ()
		{
				// Each handler added here is removed in onDeactivate; without that, a later
				// activation would add it a second time and one release would run it twice.
				baseScript.backButton.OnRelease += backButtonPressed;
				baseScript.gameTypeLeftButton.OnRelease += leftButtonPressed;
				baseScript.gameTypeRightButton.OnRelease += rightButtonPressed;
				baseScript.gameTypeArcadeSelectBtn.OnRelease += arcadeSelected;
				baseScript.gameTypeEndlessSelectBtn.OnRelease += endlessSelected;
				baseScript.gameTypeMultiSelectBtn.OnRelease += multiSelected;

				baseScript.moveOutPlayButton ();
				baseScript.moveInBackButton ();

				//animate the game type menu moving in from outside the screen
				baseScript.gameTypeMenuObj.SetActive (true);
				// The tween keeps y and z and brings local x to 0, the on-screen position.
				baseScript.moveMenu (baseScript.gameTypeMenuObj, new Vector3 (0, baseScript.gameTypeMenuObj.transform.localPosition.y, baseScript.gameTypeMenuObj.transform.localPosition.z), baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);

				UIControllerManager.Instance.setUIContainer (baseScript.allGameTypeMenuUIContainer);

				//dynamically set controls for this game state
				UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;
				UIControllerManager.Instance.currentSelTriggerLeft = baseScript.gameTypeMenuLeftSel;
				UIControllerManager.Instance.currentSelTriggerRight = baseScript.gameTypeMenuRightSel;
		}

		public override void onDeactivate ()
		{
				baseScript.backButton.OnRelease -= backButtonPressed;
				baseScript.gameTypeLeftButton.OnRelease -= leftButtonPressed;
				baseScript.gameTypeRightButton.OnRelease -= rightButtonPressed;
				baseScript.gameTypeArcadeSelectBtn.OnRelease -= arcadeSelected;
				baseScript.gameTypeEndlessSelectBtn.OnRelease -= endlessSelected;
				baseScript.gameTypeMultiSelectBtn.OnRelease -= multiSelected;

				//remove selectors
				UIControllerManager.Instance.currentSelB = null;
				UIControllerManager.Instance.currentSelTriggerLeft = null;
				UIControllerManager.Instance.currentSelTriggerRight = null;

				baseScript.gameTypeMenuObj.SetActive (false);
		}

		private void Update ()
		{
				//pressing ESC on the USB key with the 'back' key function
				if (Input.GetKeyUp ("escape")) {
						backButtonPressed ();
				}
		}

		#region BUTTONS

		private void leftButtonPressed ()
		{
				rotateGameTypes (1);
		}

		private void rightButtonPressed ()
		{
				rotateGameTypes (-1);
		}

		//every game type box moves one target position further, the box at index 1 (middle) is the selectable one
		private void rotateGameTypes (int step)
		{
				SoundManager.Instance.playSoundUI (baseScript.swipeSFX);

				int numberOfPositions = baseScript.gameTypeAllTargetObjs.Length;

				foreach (GameTypeRotationBehaviour box in baseScript.gameTypeAllBoxScripts) {
						// Adding numberOfPositions before the modulo keeps the index non-negative:
						// with 3 positions, step -1 turns 0 into (0 - 1 + 3) % 3 = 2, and step 1
						// turns 2 into (2 + 1 + 3) % 3 = 0.
						box.currentIndex = (box.currentIndex + step + numberOfPositions) % numberOfPositions;
						// Each box slides to the target at its new index, then updates its own
						// selector.
						baseScript.moveMenu (box.gameObject, baseScript.gameTypeAllTargetObjs [box.currentIndex].transform.localPosition, baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
						box.updateUISelector ();
				}
		}

		private void arcadeSelected ()
		{
				selectGameType (GameManager.gameMode.arcade, GameManager.players.singlePlayer, "callMainMenu");
		}

		private void endlessSelected ()
		{
				selectGameType (GameManager.gameMode.endless, GameManager.players.singlePlayer, "callEndlessMenu");
		}

		private void multiSelected ()
		{
				// Two-player play uses the endless mode and menu; only currentPlayers differs from
				// the endless choice.
				selectGameType (GameManager.gameMode.endless, GameManager.players.twoPlayer, "callEndlessMenu");
		}

		private void selectGameType (GameManager.gameMode inputGameMode, GameManager.players inputPlayers, string onCompleteCall)
		{
				SoundManager.Instance.playSoundUI (baseScript.selectButtonSFX);

				// Mode and players are set before the exit tween starts, so they are in place when
				// the callback changes state.
				GameManager.Instance.currentGameMode = inputGameMode;
				GameManager.Instance.currentPlayers = inputPlayers;

				moveOutGameTypeMenu (onCompleteCall);
		}

		private void backButtonPressed ()
		{
				SoundManager.Instance.playSoundUI (baseScript.backButtonSFX);
				SoundManager.Instance.playSoundUI (baseScript.portalDoorCloseSFX);

				moveOutGameTypeMenu ("callEntrancePortal");
		}

		#endregion

		//because the moveMenu() method doesn't support multiple methodnames at the end, call another method first which in turn changes the gameState
		private void moveOutGameTypeMenu (string onCompleteCall)
		{
				// Slides the menu out to local x 2000; iTween then calls the method named by
				// onCompleteCall on this state's object.
				baseScript.moveMenu (baseScript.gameTypeMenuObj, new Vector3 (2000, baseScript.gameTypeMenuObj.transform.localPosition.y, baseScript.gameTypeMenuObj.transform.localPosition.z), baseScript.menuMoveInOutTime, iTween.EaseType.easeInBack, onCompleteCall, gameObject);
		}

		private void callMainMenu ()
		{
				// Reached only by name, as the exit tween's completion call after an arcade
				// choice.
				baseScript.fsmScript.changeState<State_mainGUI_showMainMenu> ();
		}

		private void callEndlessMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showEndlessMenu> ();
		}

		private void callEntrancePortal ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal> ();
		}
}
