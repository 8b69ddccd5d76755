/*
 * Polls keyboard, mouse and InControl gamepad input for one player and publishes the result as
 * public flags. These flags are leftKeyIsDown, rightKeyIsDown, fireIsDown, dashKeyIsDown and
 * powerupIsPressed, and player states such as State_Harry_isIdleWithAim read them. Dash, punish
 * and powerup call HarryController or UIManager directly instead. Each press is gated by a can*
 * check built from the player's state and the GUI state machine. Several releases are handled
 * outside those gates, so a flag can clear even when new presses are blocked. Key bindings are
 * copied from GameManager in Start by player number, so harryCtrlScript must be set before then.
 */
using UnityEngine;
using Holoville.HOTween;
using InControl;

public class InputManagerANS : MonoBehaviour {

	public tk2dUIItem fireButton;
	public tk2dUIItem moveLeftButton;
	public tk2dUIItem moveRightButton;

	public Camera uiCamera;

	public bool fireIsDown = false;
	public bool leftKeyIsDown = false;
	public bool rightKeyIsDown = false;
	public bool dashKeyIsDown = false;

	public string _________SETUP__________ = "-----------------------------------";

	public string ________SETTINGS________ = "-----------------------------------";

	public int moveSensitivity = 20;
	/// <summary>
	/// A stick x value counts as movement only at or above this magnitude. For example, -0.15 is
	/// ignored and, when nothing else is held, triggers a release.
	/// </summary>
	public float deadZoneValue = 0.2f;
	bool movingLeft = false;
	bool movingRight = false;
	bool noMovement = false;

	/// <summary>
	/// canShoot and State_Harry_isIdleWithAim both require this to be true. The combo tutorial sets
	/// it to true.
	/// </summary>
	public bool canFire = true;
	public float movementThreshold = 10f;

	public KeyCode left;
	public KeyCode right;
	public KeyCode fire;
	public KeyCode powerup;
	public KeyCode punish;
	public KeyCode dash;

	public HarryController harryCtrlScript;


	/// <summary>
	/// Reassigned every Update. In two-player mode it stays at its previous value, possibly null,
	/// when too few devices are connected, so every gamepad check tests it for null.
	/// </summary>
	[HideInInspector]
	public InputDevice inputDevice;

	public bool leftOrRightReleased;
	public bool leftAndRightPressed;
	public bool powerupIsPressed;

	float chargeAmount = 0f;

	/// <summary>
	/// Every raycast in getButtonHit uses the main camera, which replaces any camera assigned in
	/// the inspector.
	/// </summary>
	void Awake() {
		uiCamera = Camera.main;
	}

	void Start () {
		getKeysFromSettingsManager ();
	}

	/// <summary>
	/// Indexes 0 to 5 of customCtrls hold left, right, fire, powerup, punish and dash. Player
	/// number 0 reads key, 1 reads KeyPlayerOne and 2 reads keyPlayerTwo. Any other number leaves
	/// the bindings unchanged.
	/// </summary>
	public void getKeysFromSettingsManager() {
		
		if (harryCtrlScript.playerNumber == 0) {
			
			left = GameManager.Instance.customCtrls [0].key;
			right = GameManager.Instance.customCtrls [1].key;
			fire = GameManager.Instance.customCtrls [2].key;
			powerup = GameManager.Instance.customCtrls [3].key;
			punish = GameManager.Instance.customCtrls [4].key;
			dash = GameManager.Instance.customCtrls [5].key;

		}


		if (harryCtrlScript.playerNumber == 1) {

			left = GameManager.Instance.customCtrls [0].KeyPlayerOne;
			right = GameManager.Instance.customCtrls [1].KeyPlayerOne;
			fire = GameManager.Instance.customCtrls [2].KeyPlayerOne;
			powerup = GameManager.Instance.customCtrls [3].KeyPlayerOne;
			punish = GameManager.Instance.customCtrls [4].KeyPlayerOne;
			dash = GameManager.Instance.customCtrls [5].KeyPlayerOne;

		}

		if (harryCtrlScript.playerNumber == 2) {
			
			left = GameManager.Instance.customCtrls [0].keyPlayerTwo;
			right = GameManager.Instance.customCtrls [1].keyPlayerTwo;
			fire = GameManager.Instance.customCtrls [2].keyPlayerTwo;
			powerup = GameManager.Instance.customCtrls [3].keyPlayerTwo;
			punish = GameManager.Instance.customCtrls [4].keyPlayerTwo;
			dash = GameManager.Instance.customCtrls [5].keyPlayerTwo;

		}

	}

	// Update is called once per frame
	void Update () {

		// Nothing is polled until a LevelManager exists, or on any platform missing from this
		// list.
		if (LevelManager.Instance != null) {

			if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.WindowsPlayer ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.LinuxPlayer ||
				Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android) {

				//set player input device
				if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
					inputDevice = InControl.InputManager.ActiveDevice;
				} else {

					// Player 1 takes device 0 and player 2 takes device 1, so each pad drives one
					// player.
					if(harryCtrlScript.playerNumber == 1) {
						if (InputManager.Devices.Count >= 1) {
							inputDevice = InControl.InputManager.Devices[0];
						}
					}

					if(harryCtrlScript.playerNumber == 2) {
						if (InputManager.Devices.Count >= 2) {
							inputDevice = InControl.InputManager.Devices[1];
						}
					}
				}
					
				// Dash is handled after shooting, so canDash sees the fireIsDown value from this
				// frame.
				moveWithButtons ();
				shootWithButtons ();
				callPowerUpWithButtons ();
				callPunishWithButtons ();
				callDashWithButtons ();
			}
		}
			
	}
		

	/// <summary>
	/// The keyboard fires on key-down, but the gamepad calls callDashState on every frame the
	/// button is held, for as long as canDash stays true. The release code sits outside the gate,
	/// so dashKeyIsDown clears even while dashing is blocked.
	/// </summary>
	void callDashWithButtons() {

		if (canDash ()) {

			if (Input.GetKeyDown (dash)) {
				dashKeyIsDown = true;
				harryCtrlScript.callDashState ();
			}

			if (inputDevice != null) {
				if (inputDevice.Action2.IsPressed ||
					inputDevice.RightTrigger.IsPressed ||
					inputDevice.RightBumper.IsPressed) {
					dashKeyIsDown = true;
					harryCtrlScript.callDashState ();
				}
			}

		}

		if (Input.GetKeyUp (dash)) {
			dashKeyIsDown = false;
		}

		if (inputDevice != null) {
			if (inputDevice.Action2.WasReleased ||
				inputDevice.RightTrigger.WasReleased ||
				inputDevice.RightBumper.WasReleased) {
				dashKeyIsDown = false;
			}
		}
	}

	/// <summary>
	/// The punish key only works in two-player mode. The bumpers work whenever the player holds a
	/// punish power. Note that RightBumper also feeds the dash check.
	/// </summary>
	void callPunishWithButtons() {

		if (harryCtrlScript.harryIsGameOver == false) {
			if (Input.GetKeyDown (punish) && GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
				harryCtrlScript.callPunishState ();
			}


			if (inputDevice != null) {
				if (inputDevice.LeftBumper.WasPressed || inputDevice.RightBumper.WasPressed) {
					if (harryCtrlScript.currentPunishPower != HarryController.punishingPowers.none)
						harryCtrlScript.callPunishState ();
				}
			}
		}
	}

	/// <summary>
	/// powerupIsPressed follows whether the key or button is held. UIManager.callPowerup runs only
	/// on the press edge and only while the player is not game over. The gamepad path calls it in
	/// both single and two-player modes.
	/// </summary>
	void callPowerUpWithButtons() {

		if (canReleasePowerup()) {

			if (Input.GetKeyUp (powerup)) {
				powerupIsPressed = false;
			}

			if (Input.GetKey (powerup)) {
				powerupIsPressed = true;
			}

			if (Input.GetKeyDown (powerup) && harryCtrlScript.harryIsGameOver == false) {
				UIManager.Instance.callPowerup (harryCtrlScript);
				powerupIsPressed = true;
			}

			if (inputDevice != null) {

				if (inputDevice.Action3.IsPressed) {
					powerupIsPressed = true;
				}

				if (inputDevice.Action3.WasReleased) {
					powerupIsPressed = false;
				}

				if (inputDevice.Action3.WasPressed && harryCtrlScript.harryIsGameOver == false) {

					if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
						UIManager.Instance.callPowerup (harryCtrlScript);
					}

					powerupIsPressed = true;

					if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
						UIManager.Instance.callPowerup (harryCtrlScript);
					}

				}
			}
		}
	}

	/// <summary>
	/// This needs a combo of at least 1 in two-player mode. It raises the other player's elevator
	/// and then resets this player's combo counter.
	/// </summary>
	public void callElevatorRaise() {

		if (harryCtrlScript.currentCombo >= 1 && GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			harryCtrlScript.raiseElevatorOfOtherHarry ();
			LevelManager.Instance.resetComboCounter (harryCtrlScript, true);
		}
	}

	/// <summary>
	/// Presses come from the mouse over tagged buttons, from a single arrow key, or from the D-pad
	/// or stick beyond the dead zone. Each source calls callLeftIsDown or callRightIsDown, and the
	/// last call in the frame wins. Releases are only checked while a direction flag is set.
	/// </summary>
	void moveWithButtons() {
		if (canMove ()) {

			if (Input.GetMouseButton (0)) {
				
				bool leftIsPressed = getButtonHit (new Vector2 (Input.mousePosition.x, Input.mousePosition.y), "moveLeftButton");
				bool rightIsPressed = getButtonHit (new Vector2 (Input.mousePosition.x, Input.mousePosition.y), "moveRightButton");


				if (leftIsPressed) {
					callLeftIsDown ();
				}

				if (rightIsPressed) {
					callRightIsDown ();
				}
			}

			if (Input.GetMouseButtonUp (0)) {
				callLeftOrRightReleased ();
			}

			// When both keys are held, neither branch matches, so the previous direction is kept
			// and only leftAndRightPressed is raised.
			if (Input.GetKey (left) && !Input.GetKey (right)) {
				callLeftIsDown ();
			}


			if (Input.GetKey (right) && !Input.GetKey (left)) {
				callRightIsDown ();
			}

			if (inputDevice != null) {
				
				if (inputDevice.DPad.Left.IsPressed) {
					callLeftIsDown ();
				}

				if (inputDevice.LeftStick.Left.IsPressed) {
					if (Mathf.Abs (inputDevice.LeftStick.Value.x) >= deadZoneValue) {
						callLeftIsDown ();
					}
				}

				if (inputDevice.DPad.Right.IsPressed) {
					callRightIsDown ();
				}

				if (inputDevice.LeftStick.Right.IsPressed) {
					if (Mathf.Abs (inputDevice.LeftStick.Value.x) >= deadZoneValue) {
						callRightIsDown ();
					}
				}
			}


			if (Input.GetKey (left) && Input.GetKey (right)) {
				leftAndRightPressed = true;
			}


		}

		//RELEASING...
		if (canReleaseLeftAndRight ()) {


			if (Input.GetKeyUp (left) || Input.GetKeyUp (right)) {
				callLeftOrRightReleased ();
			}


			if (inputDevice != null) {
				if (inputDevice.DPad.Right.WasReleased ||
					inputDevice.DPad.Left.WasReleased) {
					callLeftOrRightReleased ();
				}

				// With a gamepad present, the player stops on any frame in which no D-pad, mouse
				// or arrow key is held and the stick is inside the dead zone. Without a gamepad,
				// only a key-up or mouse-up releases.
				if (!inputDevice.DPad.IsPressed && !Input.GetMouseButton (0) && (!Input.GetKey (left) && !Input.GetKey (right))) {
					if (Mathf.Abs (inputDevice.LeftStick.Value.x) < deadZoneValue) {
						callLeftOrRightReleased ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Holding the mouse anywhere off the fire button sends fire-up. The fire key or Action1
	/// checked later in the same frame can set fire back down. The release checks run outside the
	/// canShoot gate.
	/// </summary>
	void shootWithButtons() {
		
		if (canShoot ()) {

			

			if (Input.GetMouseButton (0)) {
				bool isPressed = getButtonHit (new Vector2 (Input.mousePosition.x, Input.mousePosition.y), "fireButton");

				if (isPressed) {
					callFireTriggerIsDown ();
				} else {
					callFireTriggerIsUp ();
				}
			}

			if (Input.GetMouseButtonUp (0)) {
				callFireTriggerIsUp ();
			}

			if (Input.GetKey (fire)) {
				callFireTriggerIsDown ();
			}

			if (inputDevice != null) {
				if (inputDevice.Action1.IsPressed) {
					callFireTriggerIsDown ();
				}
			}

		}

		if (Input.GetKeyUp (fire)) {
			callFireTriggerIsUp ();
		}

		if (inputDevice != null) {
			if (inputDevice.Action1.WasReleased) {
				callFireTriggerIsUp ();
			}
		}
	}

	void moveWithTouch () {

	}



	/// <summary>
	/// Fire is held when any touch lands on the fire button. The loop stops at the first hit. When
	/// there are no touches or shooting is blocked, it sends fire-up.
	/// </summary>
	void shootWithTouch () {

		if (Input.touchCount > 0 && canShoot()) {

			bool isPressed = false;

				for (int i = 0; i < Input.touchCount; i++) {

					isPressed = getButtonHit (Input.GetTouch (i).position, "fireButton");
					if (isPressed) {
						break;
					}
				}
				

			if (isPressed) {
				callFireTriggerIsDown ();
			} else {
				callFireTriggerIsUp ();
			}

		} else {
			callFireTriggerIsUp ();
		}

	}

	/// <summary>
	/// The two direction flags are kept exclusive, and the left indicator is shown while the right
	/// one is hidden. The call is ignored while the game is paused or the player is animated.
	/// </summary>
	void callLeftIsDown() {
		if (SettingsManager.Instance.pauseIsOn == false && harryCtrlScript.harryIsAnimated == false) {

			LevelManager.Instance.setLeftDownVisibility (true);
			LevelManager.Instance.setRightDownVisibility (false);
			
			leftAndRightPressed = false;

			leftKeyIsDown = true;
			rightKeyIsDown = false;
		}
	}

	void callRightIsDown() {
		if (SettingsManager.Instance.pauseIsOn == false && harryCtrlScript.harryIsAnimated == false) {

			LevelManager.Instance.setRightDownVisibility (true);
			LevelManager.Instance.setLeftDownVisibility (false);

			leftAndRightPressed = false;

			rightKeyIsDown = true;
			leftKeyIsDown = false;
		}
	}

	public void callLeftOrRightReleased() {
		if (SettingsManager.Instance.pauseIsOn == false && harryCtrlScript.harryIsAnimated == false) {

			LevelManager.Instance.setRightDownVisibility (false);
			LevelManager.Instance.setLeftDownVisibility (false);

			leftAndRightPressed = false;

			leftKeyIsDown = false;
			rightKeyIsDown = false;

		}
	}

	/// <summary>
	/// Outside the tutorial, this also marks SteamStats.hasPressedFireButton.
	/// </summary>
	void callFireTriggerIsDown() {
		if (SettingsManager.Instance.pauseIsOn == false && harryCtrlScript.harryIsAnimated == false) {
				fireIsDown = true;

			if (LevelManager.Instance != null) {
				if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {
					SteamStats.Instance.hasPressedFireButton = true;	
				}
			}
		}
	}

	/// <summary>
	/// Because a release is ignored while the game is paused or the player is animated, fireIsDown
	/// can stay true through those periods.
	/// </summary>
	public void callFireTriggerIsUp() {
		if (SettingsManager.Instance.pauseIsOn == false && harryCtrlScript.harryIsAnimated == false) {
			fireIsDown = false;
		}
	}


	/// <summary>
	/// Only the nearest collider within 1000 units counts, so a differently tagged collider in
	/// front hides the button. A null camera returns false.
	/// </summary>
	bool getButtonHit(Vector2 inputPosition, string tagNameToCheck) {
		bool collTagIsCorrect = false;

		if (uiCamera != null) {
			Ray touchRay = uiCamera.ScreenPointToRay (inputPosition);
			RaycastHit hit;
			if (Physics.Raycast (touchRay, out hit, 1000)) {

				if (hit.collider.tag == tagNameToCheck) {
					collTagIsCorrect = true;
				}
			}
		}

		return collTagIsCorrect;
	}

	/// <summary>
	/// The result starts as true and each check can only turn it off, so the order of checks does
	/// not matter. Every GUI check calls GetType on UIManager's current state, so that state must
	/// be non-null.
	/// </summary>
	bool canDash() {
		bool canDash = true;

		if (fireIsDown == true) {
			canDash = false;
		}

		if (harryCtrlScript.dashIsCoolingDown) {
			canDash = false;
		}

		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel) {
			if (StartLevelStateManager.Instance.dashWasPressed == false)
				canDash = false;
		}

		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingStartLevel)) {
			canDash = false;
		}

		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingDialogue)) {
			canDash = false;
		}

		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingWinEndScreen)) {
			canDash = false;
		}

		if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_showingPausedScreen)) {
			canDash = false;
		}
			

		if (harryCtrlScript.fsmManager.currentState != null) {
			if (harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isDashing)) {
				canDash = false;
			}

			if (harryCtrlScript.harryIsGameOver == true) {
				canDash = false;
			}

			if (harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isListeningToMusic)) {
				canDash = false;
			}

			if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel) {
				if (harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isIdleWithGunDown)) {
					canDash = false;
				}
			}
		}

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_endless_showingPausedScreen)) {
				canDash = false;
			}
		}

		return canDash;
	}

	/// <summary>
	/// Arcade mode requires State_GUI_updateGUI and endless mode requires
	/// State_GUI_endless_updateGUI. Any other game mode is always allowed.
	/// </summary>
	bool canReleasePowerup() {
		bool canPressPowerup = true;

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			if (UIManager.Instance.fsmManager.currentState.GetType () != typeof(State_GUI_updateGUI)) {
				canPressPowerup = false;
			}
		}

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			if (UIManager.Instance.fsmManager.currentState.GetType () != typeof(State_GUI_endless_updateGUI)) {
				canPressPowerup = false;
			}
		}

		return canPressPowerup;
	}

	/// <summary>
	/// A release is only processed while a direction flag is set and the player is not charging,
	/// dead, hit or animated.
	/// </summary>
	bool canReleaseLeftAndRight() {
		bool canMove = true;

		if (leftKeyIsDown == false && rightKeyIsDown == false) {
			canMove = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsChargingFire) {
			canMove = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			canMove = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft ||
			harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			canMove = false;
		}


		if (harryCtrlScript.harryIsAnimated) {
			canMove = false;
		}

		return canMove;
	}

	/// <summary>
	/// The result is true only when the state is harryIsIdle and harryIsAnimated is false.
	/// </summary>
	bool canChargeFire () {
		bool canChargeFire = true;

		if (harryCtrlScript.currentHarryState != HarryController.harryStates.harryIsIdle) {
			canChargeFire = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			canChargeFire = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft ||
			harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			canChargeFire = false;
		}

		if (harryCtrlScript.harryIsAnimated) {
			canChargeFire = false;
		}

		return canChargeFire;
	}

	/// <summary>
	/// In the tutorial, movement is locked while the dash tutorial text is visible until dash has
	/// been pressed.
	/// </summary>
	bool canMove() {
		bool canMove = true;

		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel) {
			if (StartLevelStateManager.Instance.dashTutorialText.activeInHierarchy) {
				if (StartLevelStateManager.Instance.dashWasPressed == false)
					canMove = false;
			}
		}



		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsChargingFire) {
			canMove = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsFalling) {
			canMove = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft ||
		    harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			canMove = false;
		}


		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			canMove = false;
		}

		if (harryCtrlScript.harryIsAnimated) {
			canMove = false;
		}

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_endless_showingPausedScreen)) {
				canMove = false;
			}
		}

		return canMove;
	}

	/// <summary>
	/// Shooting is blocked by the mission box, a wall, charging, being hit, death, animation, pause
	/// or canFire, and in endless mode by its pause screen.
	/// </summary>
	bool canShoot() {
		bool canShoot = true;

		if (UIManager.Instance.missionBoxIsVisible) {
			canShoot = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsAgainstWall) {
			canShoot = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsChargingFire) {
			canShoot = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitLeft ||
		    harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsHitRight) {
			canShoot = false;
		}

		if (harryCtrlScript.currentHarryState == HarryController.harryStates.harryIsDead) {
			canShoot = false;
		}

		if (harryCtrlScript.harryIsAnimated) {
			canShoot = false;
		}

		if (SettingsManager.Instance.pauseIsOn) {
			canShoot = false;
		}

		if (canFire == false) {
			canShoot = false;
		}

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			if (UIManager.Instance.fsmManager.currentState.GetType () == typeof(State_GUI_endless_showingPausedScreen)) {
				canShoot = false;
			}
		}

		return canShoot;
	}

	/// <summary>
	/// The result is true only while the player is charging fire and not animated.
	/// </summary>
	bool canShootChargedShot() {
		bool canShootChargedShot = true;

		if(harryCtrlScript.currentHarryState != HarryController.harryStates.harryIsChargingFire) {
			canShootChargedShot = false;
		}

		if (harryCtrlScript.harryIsAnimated) {
			canShootChargedShot = false;
		}

		return canShootChargedShot;
	}
}
