/*
 * Singleton that drives keyboard and gamepad navigation over UI selector objects, for one player
 * or two. Update picks the mode by whether the player-2 container is empty, then runs
 * handleInputSinglePlayer for each player. That method moves the selection through a selector's
 * explicit neighbour links or, failing those, through selectNext. selectNext filters the container
 * to visible, unmasked, on-screen selectors in the chosen direction and hands them to
 * selectClosestItem. setSelectorTo deactivates the previous selector and activates the new one for
 * the given player. Screens install their selectors with setUIContainer or setUIContainerMulti,
 * and saveOldSelectors and switchToOldSelectors snapshot and restore the one-player state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using InControl;

public class UIControllerManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to run Awake; any later instance destroys its own GameObject.
	/// </summary>
	public static UIControllerManager Instance { get; private set; }

	public int currentTabIndex;

	public int currentIndex;
	public float maxOffset 					= 200.0f;
	public float unlockFlashSpeed 			= 0.1f;
	/// <summary>
	/// Keys used in one-player mode. Awake assigns the same values again.
	/// </summary>
	private KeyCode leftKey 					= KeyCode.LeftArrow;		// default key config
	private KeyCode rightKey 				= KeyCode.RightArrow;
	private KeyCode upKey 					= KeyCode.UpArrow;
	private KeyCode downKey 					= KeyCode.DownArrow;
	private KeyCode escapeKey 				= KeyCode.Escape;
	/// <summary>
	/// A left-stick direction counts as pressed once its value exceeds this. With 0.5, a value of
	/// 0.6 moves the selection and 0.4 does not.
	/// </summary>
	public float stickSensitivity 			= 0.5f;
	public float showButtonFlashSpeed 		= 0.5f;

	/// <summary>
	/// Selectors whose events fire on the B, X and Y buttons and on trigger or bumper release. The
	/// set ending in 2 serves player 2.
	/// </summary>
	public UIControllerSelector currentSelB, currentSelX, currentSelY, currentSelTriggerLeft, currentSelTriggerRight;
	public UIControllerSelector currentSelB2, currentSelX2, currentSelY2, currentSelTriggerLeft2, currentSelTriggerRight2;

	/// <summary>
	/// Selectors highlighted for player 1 and player 2. currentExitScript fires on the escape key
	/// or the B button for either player.
	/// </summary>
	public UIControllerSelector currentSelScript;
	public UIControllerSelector currentSelScriptPlayer2;
	public UIControllerTabSelector currentTabScript;

	public UIControllerSelector currentExitScript;

	/// <summary>
	/// Snapshot written by saveOldSelectors and read back by switchToOldSelectors. No player-2
	/// state is kept.
	/// </summary>
	public UIControllerSelector oldSelB, oldSelX, oldSelY, oldLeftTriggerSel, oldRightTriggerSel;
	public UIControllerSelector oldSelScript, oldExitScript;
	public UIControllerTabSelector oldTabScript;

	/// <summary>
	/// Update reads the player-2 list's Count every frame, so it must be assigned. Left empty, it
	/// keeps one-player mode.
	/// </summary>
	public List<UIControllerSelector> currentUIContainer;
	public List<UIControllerSelector> currentUIContainerPlayer2;

	public List<UIControllerSelector> oldUIContainer;

	public Color ShowButtonTargetColor;
	public Color ShowButtonBaseColor;

	public bool isActive = true;

	/// <summary>
	/// Filled in Awake with Return, KeypadEnter and Space.
	/// </summary>
	private List<KeyCode> confirmKeys = new List<KeyCode>();		// default confirm keys

	private InputDevice inputDevice, inputDeviceOne, inputDeviceTwo;
	/// <summary>
	/// Latches, so a stick held past stickSensitivity moves the selection once, until that
	/// direction reports WasReleased.
	/// </summary>
	[HideInInspector]
	public bool stickLeftIsOn, stickRightIsOn, stickDownIsOn, stickUpIsOn;
	/// <summary>
	/// Player 2's latches. They are swapped into the public fields only while player 2's input is
	/// handled.
	/// </summary>
	private bool stickLeftIsOn2, stickRightIsOn2, stickDownIsOn2, stickUpIsOn2;

	/// <summary>
	/// Exchanges the two latch sets so handleInputSinglePlayer can work on the same fields for
	/// either player. It is called in pairs, so player 1's latches are back in place after player
	/// 2's pass.
	/// </summary>
	private void swapStickFlags()
	{
		bool t;
		t = stickLeftIsOn; stickLeftIsOn = stickLeftIsOn2; stickLeftIsOn2 = t;
		t = stickRightIsOn; stickRightIsOn = stickRightIsOn2; stickRightIsOn2 = t;
		t = stickDownIsOn; stickDownIsOn = stickDownIsOn2; stickDownIsOn2 = t;
		t = stickUpIsOn; stickUpIsOn = stickUpIsOn2; stickUpIsOn2 = t;
	}

	public KeyCode leftKey_Player1;
	public KeyCode rightKey_Player1;
	public KeyCode upKey_Player1;
	public KeyCode downKey_Player1;
	public KeyCode escapeKey_Player1;
	public List<KeyCode> confirmKeys_Player1 = new List<KeyCode>();

	public KeyCode leftKey_Player2;
	public KeyCode rightKey_Player2;
	public KeyCode upKey_Player2;
	public KeyCode downKey_Player2;
	public KeyCode escapeKey_Player2;
	public List<KeyCode> confirmKeys_Player2 = new List<KeyCode>();

	void Awake()
	{
		// singleton set-up --------------------------------
		if (Instance == null)
		{
			Instance = this;
			// Keeps the manager across scene loads. A duplicate still runs the rest of Awake
			// before Unity removes it at the end of the frame.
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
		//---------------------------------------------------

		leftKey = KeyCode.LeftArrow;
		rightKey = KeyCode.RightArrow;
		upKey = KeyCode.UpArrow;
		downKey = KeyCode.DownArrow;
		escapeKey = KeyCode.Escape;

		confirmKeys.Add(KeyCode.Return);
		confirmKeys.Add(KeyCode.KeypadEnter);
		confirmKeys.Add(KeyCode.Space);
	}

	public enum selectionDirs {left, right, top, bottom};		// defines possible direction for selecting ui elements

	/// <summary>
	/// Enabling and disabling the component also shows or hides the current player-1 highlight.
	/// </summary>
	public virtual void OnEnable()
	{
		if(currentSelScript != null)
		{
			currentSelScript.activate();
		}
	}

	public virtual void OnDisable()
	{
		if(currentSelScript != null)
		{
			currentSelScript.deActivate();
		}
	}

	public void activate()
	{
		isActive = true;

		if (currentSelScript != null) 
		{
			currentSelScript.activate();
		}
	}

	/// <summary>
	/// Only stops Update from reading input. The current selector stays active.
	/// </summary>
	public void deActivate()
	{
		isActive = false;
	}

	public virtual void Update()
	{
		if(isActive)
		{
			// Player 1 runs first with its own key set. Player 2's pass runs between the two
			// swaps, so its stick latches never mix with player 1's.
			if(currentUIContainerPlayer2.Count == 0)
			{
				// normal one player mode
				handleInputSinglePlayer(currentUIContainer, 0, leftKey, rightKey, upKey, downKey, escapeKey, confirmKeys);
			}
			else
			{
				// two player mode
				// player 1
				handleInputSinglePlayer(currentUIContainer, 0, leftKey_Player1, rightKey_Player1, upKey_Player1, downKey_Player1, escapeKey_Player1, confirmKeys_Player1);

				// player 2
				swapStickFlags();
				handleInputSinglePlayer(currentUIContainerPlayer2, 1, leftKey_Player2, rightKey_Player2, upKey_Player2, downKey_Player2, escapeKey_Player2, confirmKeys_Player2);
				swapStickFlags();
			}

				
		}
	}

	private void handleInputSinglePlayer(List<UIControllerSelector> inputUIContainer, int playerIndex, KeyCode inputLeftKey, KeyCode inputRightKey, KeyCode inputUpKey, KeyCode inputDownKey, KeyCode inputEscapeKey, List<KeyCode> inputConfirmKeys)
	{

		// Normally both players read the most recently active device. In two-player mode with at
		// least two devices, player 1 reads Devices[0] and player 2 reads Devices[1]; with one
		// device, both read the same one.
		inputDevice = InputManager.ActiveDevice;

		if(currentUIContainerPlayer2.Count > 0)
		{
			if(InputManager.Devices.Count > 1)
			{
				inputDevice = InputManager.Devices[playerIndex];
			}
		}

		//--------------- keyboard input -------------

		if(currentSelScript != null) 
		{
			// Navigation needs currentSelScript even on player 2's pass, and uses player 2's own
			// selector as the starting point.
			UIControllerSelector navSelScript = (playerIndex == 1) ? currentSelScriptPlayer2 : currentSelScript;
			// D-pad and keys act once per release. An explicit neighbour link on the selector
			// takes priority over the geometric search.
			if (Input.GetKeyUp(inputLeftKey) || inputDevice.DPad.Left.WasReleased) 
			{
				if(navSelScript.leftSelScript != null)
				{
					setSelectorTo(navSelScript.leftSelScript, playerIndex);
				}
				else
				{
					selectNext (selectionDirs.left, inputUIContainer, playerIndex);
				}
			}

			// left stick check
			if (inputDevice.LeftStick.Left.Value > stickSensitivity) 			
			{
				if (!stickLeftIsOn) 
				{
					stickLeftIsOn = true;
					
					if(navSelScript.leftSelScript != null)
					{
						setSelectorTo(navSelScript.leftSelScript, playerIndex);
					}
					else
					{
						selectNext (selectionDirs.left, inputUIContainer, playerIndex);
					}
				}
			}

			if (inputDevice.LeftStick.Left.WasReleased) 
			{
				stickLeftIsOn = false;
			}

			if (Input.GetKeyUp(inputRightKey) || inputDevice.DPad.Right.WasReleased)
			{
				if(navSelScript.rightSelScript != null)
				{
					setSelectorTo(navSelScript.rightSelScript, playerIndex);
				}
				else
				{
					selectNext (selectionDirs.right, inputUIContainer, playerIndex);
				}
			}

			// right stick check
			if (inputDevice.LeftStick.Right.Value > stickSensitivity) 
			{
				if (!stickRightIsOn) 
				{
					stickRightIsOn = true;
					
					if(navSelScript.rightSelScript != null)
					{
						setSelectorTo(navSelScript.rightSelScript, playerIndex);
					}
					else
					{
						selectNext (selectionDirs.right, inputUIContainer, playerIndex);
					}
				}
			}

			if (inputDevice.LeftStick.Right.WasReleased) 
			{
				stickRightIsOn = false;
			}

			if (Input.GetKeyUp(inputDownKey) || inputDevice.DPad.Down.WasReleased)
			{
				if(navSelScript.bottomSelScript != null)
				{
					setSelectorTo(navSelScript.bottomSelScript, playerIndex);
				}
				else
				{
					selectNext (selectionDirs.bottom, inputUIContainer, playerIndex);
				}
			}

			// down stick check
			if (inputDevice.LeftStick.Down.Value > stickSensitivity) 
			{
				if (!stickDownIsOn) 
				{
					stickDownIsOn = true;
					
					if(navSelScript.bottomSelScript != null)
					{
						setSelectorTo(navSelScript.bottomSelScript, playerIndex);
					}
					else
					{
						selectNext (selectionDirs.bottom, inputUIContainer, playerIndex);
					}
				}
			}

			if (inputDevice.LeftStick.Down.WasReleased) 
			{
				stickDownIsOn = false;
			}

			if (Input.GetKeyUp(inputUpKey) || inputDevice.DPad.Up.WasReleased)
			{
				if(navSelScript.topSelScript != null)
				{
					setSelectorTo(navSelScript.topSelScript, playerIndex);
				}
				else
				{
					selectNext (selectionDirs.top, inputUIContainer, playerIndex);
				}
			}

			// up stick check
			if (inputDevice.LeftStick.Up.Value > stickSensitivity) 
			{
				if (!stickUpIsOn) 
				{
					stickUpIsOn = true;
					
					if(navSelScript.topSelScript != null)
					{
						setSelectorTo(navSelScript.topSelScript, playerIndex);
					}
					else
					{
						selectNext (selectionDirs.top, inputUIContainer, playerIndex);
					}
				}
			}

			if (inputDevice.LeftStick.Up.WasReleased) 
			{
				stickUpIsOn = false;
			}


			// user confirm key
			foreach(KeyCode confirmKeyCode in inputConfirmKeys)
			{
				if(Input.GetKeyUp(confirmKeyCode))
				{
					if(playerIndex == 0)
					{
						currentSelScript.callEvents();
					}
					else
					{
						currentSelScriptPlayer2.callEvents();
					}
				}
			}

			//Confirm
			if (inputDevice.Action1.WasReleased) {

				if(playerIndex == 0)
				{
					currentSelScript.callEvents();
				}
				else
				{
					currentSelScriptPlayer2.callEvents();
				}
				
			}

			// The face, trigger and bumper buttons map to each player's own selectors. Only the
			// one-player set is non-null unless screens assign the set ending in 2.
			if(playerIndex == 0)
			{
				//Back
				if (inputDevice.Action2.WasReleased) 
				{
					print("B Button pressed");
					
					if(currentSelB != null)					// use b button with mouse click trigger
					{
						currentSelB.callEvents();
					}
				}

				//Start Button
				if (inputDevice.Action3.WasReleased) {
					print("X Button pressed");

					if(currentSelX != null)
					{
						currentSelX.callEvents();
					}
				}

				//Tab
				if (inputDevice.Action4.WasReleased) {
					print("Y Button pressed");

					if(currentSelY != null)
					{
						currentSelY.callEvents();
					}

				}

				//Right Trigger
				if (inputDevice.RightTrigger.WasReleased || inputDevice.RightBumper.WasReleased) {
					print("Right Trigger pressed");

					if(currentSelTriggerRight != null)
					{
						currentSelTriggerRight.callEvents();
					}
				}

				//Left Trigger
				if (inputDevice.LeftTrigger.WasReleased || inputDevice.LeftBumper.WasReleased) {
					print("Left Trigger pressed");

					if(currentSelTriggerLeft != null)
					{
						currentSelTriggerLeft.callEvents();
					}
				}
			}

			if(playerIndex == 1)
			{
				//Back
				if (inputDevice.Action2.WasReleased) 
				{
					print("B Button pressed");
					
					if(currentSelB2 != null)					// use b button with mouse click trigger
					{
						currentSelB2.callEvents();
					}
				}

				//Start Button
				if (inputDevice.Action3.WasReleased) {
					print("X Button pressed");
					
					if(currentSelX2 != null)
					{
						currentSelX2.callEvents();
					}
				}

				//Tab
				if (inputDevice.Action4.WasReleased) {
					print("Y Button pressed");
					
					if(currentSelY2 != null)
					{
						currentSelY2.callEvents();
					}
					
				}

				//Right Trigger
				if (inputDevice.RightTrigger.WasReleased || inputDevice.RightBumper.WasReleased) {
					print("Right Trigger pressed");
					
					if(currentSelTriggerRight2 != null)
					{
						currentSelTriggerRight2.callEvents();
					}
				}

				//Left Trigger
				if (inputDevice.LeftTrigger.WasReleased || inputDevice.LeftBumper.WasReleased) {
					print("Left Trigger pressed");
					
					if(currentSelTriggerLeft2 != null)
					{
						currentSelTriggerLeft2.callEvents();
					}
				}
			}
		}

		// Runs even when no selector is current. Action2 releases both this exit script and the
		// B-button selector in the same frame, and in two-player mode either player's pass can
		// fire it.
		if (Input.GetKeyUp(inputEscapeKey) || inputDevice.Action2.WasReleased) 
		{
			if(currentExitScript != null)
			{
				currentExitScript.callEvents();
			}
		}


	}


	/// <summary>
	/// Collects selectors that are active in the hierarchy, visible, outside every UIMask, and
	/// strictly inside the viewport of their camera. Of those, it keeps the ones in the asked
	/// direction. Example, moving left from (100, 50) with selectionRangeY 40: a selector at (70,
	/// 60) qualifies, being 30 units to the left and 10 off vertically. One at (90, 50) is rejected
	/// for being only 10 units away.
	/// </summary>
	public void selectNext(selectionDirs inputDir, List <UIControllerSelector> inputContainer, int playerIndex)
	{
		List<UIControllerSelector> possibleSelectors = new List<UIControllerSelector>();
		Vector3 currentPos = currentSelScript.transform.position;

		UIControllerSelector sourceSelector = currentSelScript;

		if(playerIndex == 1)
		{
			currentPos = currentSelScriptPlayer2.transform.position;
			sourceSelector = currentSelScriptPlayer2;
		}

		// check all selectors and add their position into list, if they are located in right direction
		foreach(UIControllerSelector sel in inputContainer)
		{
			// only add selector if it's active
			if(sel != null && sel.gameObject.activeInHierarchy && sel.isVisible && !isInsideMask(sel.transform))
			{
				// get selector camera and check if isInCam frustrum
				Camera currentCam = findCam(sel.transform);

				Vector3 viewPortPos = currentCam.WorldToViewportPoint(sel.transform.position);
				if(viewPortPos.x > 0 && viewPortPos.x < 1)
				{
					if(viewPortPos.y > 0 && viewPortPos.y < 1)
					{
						Vector3 nextPos = sel.transform.position;
		
						switch(inputDir)
						{
						case selectionDirs.left :
		
							if(nextPos.x < currentPos.x)
							{
								// Candidates must be more than 20 world units away along the
								// movement axis. This skips items overlapping the current one.
								if(Mathf.Abs(nextPos.x - currentPos.x) > 20)
								{
									if(Mathf.Abs(nextPos.y - currentPos.y) < sourceSelector.selectionRangeY)
									{
										possibleSelectors.Add(sel);
									}
								}
							}
		
						 break;
		
						case selectionDirs.right :
		
							if(nextPos.x > currentPos.x)
							{
								if(Mathf.Abs(nextPos.x - currentPos.x) > 20)
								{
									if(Mathf.Abs(nextPos.y - currentPos.y) < sourceSelector.selectionRangeY)
									{
										possibleSelectors.Add(sel);
									}
								}
							}
		
							break;
		
						case selectionDirs.top :
		
							if(nextPos.y > currentPos.y)
							{
								if(Mathf.Abs(nextPos.y - currentPos.y) > 20)
								{
									// Vertical moves use the source selector's selectionRangeX as
									// the allowed sideways drift, and horizontal moves use
									// selectionRangeY.
									if(Mathf.Abs(nextPos.x - currentPos.x) < sourceSelector.selectionRangeX )
									{
										possibleSelectors.Add(sel);
									}
								}
							}
		
							break;
		
						case selectionDirs.bottom :
		
							if(nextPos.y < currentPos.y)
							{
								if(Mathf.Abs(nextPos.y - currentPos.y) > 20 )
								{
									if(Mathf.Abs(nextPos.x - currentPos.x) < sourceSelector.selectionRangeX)
									{
										possibleSelectors.Add(sel);
									}
								}
							}
		
							break;
						}
					}
				}
			}
		}


		// we have a list of all positions that are located in chosen direction
		// now get the one with the shortest distance
		if(possibleSelectors.Count > 0)
		{
			selectClosestItem(possibleSelectors, sourceSelector, playerIndex);
		}
	}

	/// <summary>
	/// Walks up at most 100 levels and returns the first Camera found on the object or an ancestor.
	/// It falls back to Camera.main once the root is passed. Deeper chains without a camera, or a
	/// null transform, return null.
	/// </summary>
	private Camera findCam(Transform parentTrans)
	{
		Camera foundCam = null;

		Transform currentTrans = parentTrans;

		if(currentTrans != null)
		{
			for(int i = 0; i < 100; i++)									// get the closet camera, if no cam exist there will be a fallback to main cam
			{
				Camera cam = currentTrans.GetComponent<Camera>();
				
				if(cam != null)
				{
					foundCam = cam;
					break;
				}
				
				currentTrans = currentTrans.parent;
				
				if(currentTrans == null)
				{
					foundCam = Camera.main;
					break;
				}
			}
		}
		else
		{
			foundCam = null;
		}
		
		
		return foundCam;
	}

	/// <summary>
	/// A selector counts as masked when it lies within half the mask's size around the mask's
	/// centre on x and y. On z it must be behind the mask's own z but less than depth behind it.
	/// Example: a mask at x 0 with size.x 200 covers -100 &lt; x &lt; 100. Every object tagged
	/// UIMask is expected to carry a tk2dUIMask.
	/// </summary>
	private bool isInsideMask(Transform inputTrans)
	{
		bool isInside = false;

		GameObject[] allMasks = GameObject.FindGameObjectsWithTag("UIMask");

		foreach(GameObject currentMask in allMasks)
		{
			tk2dUIMask maskScript = currentMask.GetComponent<tk2dUIMask>();

			if(inputTrans.position.x < maskScript.transform.position.x + maskScript.size.x / 2)
			{
				if(inputTrans.position.x > maskScript.transform.position.x - maskScript.size.x / 2)
				{
					if(inputTrans.position.y < maskScript.transform.position.y + maskScript.size.y / 2)
					{
						if(inputTrans.position.y > maskScript.transform.position.y - maskScript.size.y / 2)
						{
							if(inputTrans.position.z < maskScript.transform.position.z)
							{
								if(inputTrans.position.z > maskScript.transform.position.z - maskScript.depth)
								{
									isInside = true;
								}
							}
						}
					}
				}
			}

		}




		return isInside;
	}


	/// <summary>
	/// Picks the candidate with the smallest 3D distance from the source selector. Because the
	/// comparison is strict, a tie goes to the one that comes first in the list.
	/// </summary>
	private void selectClosestItem(List <UIControllerSelector> allSelectors, UIControllerSelector sourceSelector, int playerIndex)
	{
		if(allSelectors.Count == 1)							// if there is only a single item in selector list its the shortest dist by default
		{
			setSelectorTo(allSelectors[0], playerIndex);
		}
		else
		{
			// min distance between current sel and next selectors
			float minDist = Mathf.Infinity;
			
			// get current selector coords
			Vector3 currentPos = sourceSelector.transform.position;

			// the selector that have the minDist
			UIControllerSelector closestSel = null;

			// go through all possible Selector
			foreach(UIControllerSelector currentSelector in allSelectors)
			{
				// calc the distance to all selectors that are located in the chosen direction
				Vector3 nextPos = currentSelector.transform.position;

				float dist = (nextPos - currentPos).magnitude;
				
				// determine min and set its curSel script
				if(dist < minDist)
				{
					minDist = dist;
					closestSel = currentSelector;
				}
			}

			// set curSel to closest Sel
			setSelectorTo(closestSel, playerIndex);
		}
	}


	/// <summary>
	/// Stores the list itself, not a copy, and selects its first entry if there is one; an empty
	/// list changes nothing else. currentUIContainerPlayer2 is left untouched, so two-player mode
	/// continues if it was non-empty.
	/// </summary>
	public void setUIContainer(List<UIControllerSelector> inputList)
	{
		currentUIContainer = inputList;

		if(currentUIContainer.ElementAtOrDefault(0) != null)
		{
			setSelectorTo(currentUIContainer[0]);
		}
	}

	/// <summary>
	/// Both lists are stored, and each player's first entry becomes that player's selection. A
	/// non-empty second list turns on two-player mode in Update.
	/// </summary>
	public void setUIContainerMulti(List<UIControllerSelector> inputListPlayerOne, List<UIControllerSelector> inputListPlayerTwo)
	{
		currentUIContainer = inputListPlayerOne;
		currentUIContainerPlayer2 = inputListPlayerTwo;

		if(currentUIContainer.ElementAtOrDefault(0) != null)
		{
			setSelectorTo(currentUIContainer[0]);
		}

		if(currentUIContainerPlayer2.ElementAtOrDefault(0) != null)
		{
			setSelectorTo(currentUIContainerPlayer2[0], 1);
		}
	}

	public void setSelectorTo(UIControllerSelector inputController, int playerIndex = 0)
	{
		// the actual selector
		if(playerIndex == 0)
		{
			// if we are hovering over last level button (levelButton4 as actual button)
			if(MainMenuBehaviour.Instance != null && currentSelScript != null)
			{
				// Leaving levelButton1 or levelButton4 toward any missionButton does not select
				// the given target. It hides the levels menu and selects the mission button at
				// GameManager.Instance.currentMapNumber instead.
				if(currentSelScript.name.Contains("levelButton1") || currentSelScript.name.Contains("levelButton4"))
				{
					// if the next sel is from mission screen, hide levelsMenu and go to missionsMenu
					if(inputController.name.Contains("missionButton"))
					{
						MainMenuBehaviour.Instance.hideLevelsMenu();
						
						if(currentSelScript != null)
						{
							currentSelScript.deActivate();
						}
						
						UIControllerSelector ctrlScript = (MainMenuBehaviour.Instance.allMissionButtons[GameManager.Instance.currentMapNumber]).GetComponent<UIControllerSelector>();
						currentSelScript = ctrlScript;
						currentSelScript.activate();
						
						return;
					}
					else
					{
						if(currentSelScript != null)
						{
							currentSelScript.deActivate();
						}
						
						currentSelScript = inputController;
						currentSelScript.activate();
					}
				}
				else
				{
					if(currentSelScript != null)
					{
						currentSelScript.deActivate();
					}
					
					currentSelScript = inputController;
					currentSelScript.activate();
				}
			}
			else
			{
				// Ordinary path: deactivate the old highlight, then activate the new one.
				// inputController must not be null, since activate is called on it.
				if(currentSelScript != null)
				{
					currentSelScript.deActivate();
				}
				
				currentSelScript = inputController;
				currentSelScript.activate();
			}
		}

		// the selector for second player
		if(playerIndex == 1)
		{
			// Player 2 has no special cases; it simply swaps its own highlight.
			if(currentSelScriptPlayer2 != null)
			{
				currentSelScriptPlayer2.deActivate();
			}
			
			currentSelScriptPlayer2 = inputController;
			currentSelScriptPlayer2.activate();
		}

	}

	/// <summary>
	/// Player-1 only. Objects without a UIControllerSelector are ignored and leave the current
	/// selection unchanged.
	/// </summary>
	public void setFocusTo(GameObject inputGameObject)
	{
		UIControllerSelector currentSel = inputGameObject.GetComponent<UIControllerSelector>();

		if(currentSel != null)
		{
			if(currentSelScript != null)
			{
				currentSelScript.deActivate();
			}
			
			currentSel.activate();
			
			currentSelScript = currentSel;
		}
	}

	public void saveOldSelectors()
	{
		oldSelB = currentSelB;
		oldSelX = currentSelX;
		oldSelY = currentSelY;
		oldLeftTriggerSel = currentSelTriggerLeft;
		oldRightTriggerSel = currentSelTriggerRight;

		// The container is copied, so later changes to the current list do not alter the snapshot.
		oldUIContainer = new List<UIControllerSelector>(currentUIContainer);
		oldSelScript = currentSelScript;
		oldExitScript = currentExitScript;
	}

	public void switchToOldSelectors()
	{
		// Restores a fresh copy, so the snapshot can be restored again later. activate then turns
		// input handling back on and highlights the restored selector.
		currentUIContainer = new List<UIControllerSelector>(oldUIContainer);
		currentSelB = oldSelB;
		currentSelX = oldSelX;
		currentSelY = oldSelY;
		currentSelTriggerLeft = oldLeftTriggerSel;
		currentSelTriggerRight = oldRightTriggerSel;
		currentSelScript = oldSelScript;
		currentExitScript = oldExitScript;

		activate();
	}
}
