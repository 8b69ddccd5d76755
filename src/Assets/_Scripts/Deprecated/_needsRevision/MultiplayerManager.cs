/*
 * Runs a two-player round. It switches on the scene's state machine, slides the HUD panels in and
 * out, and shows the round, countdown and fight messages. It also keeps each player's win stars in
 * step with the win counters held on GameManager. The usual round flow is callRoundTextFor, which
 * waits for the "Round N" message and then calls callFight, which switches fsmManager to the
 * playing state. callCountdown is a second path to the same state. After a Harry dies, the caller
 * runs showWinScreenAfter or restartLevelAfter as a coroutine, and the round number shown next is
 * derived from the same win counters.
 */
using UnityEngine;
using System.Collections;

public class MultiplayerManager : MonoBehaviour {

	public MultiplayerElevatorBehaviour leftElevator;
	public MultiplayerElevatorBehaviour rightElevator;
    
	public int maxCombo = 0;

	public float timeForRound = 120;
	public float endOfRoundPushValue = 150;
	public float gatlingGunSpread = 20;

	public tk2dTextMesh waveNotificationText;
	public tk2dTextMesh waveTimerText;

	public FSM_StateManager fsmManager;

	public CameraBehaviour camScript;

	public Animation introAnim;

	public GameObject weaponCrateSpawnerLeft;
	public GameObject weaponCrateSpawnerRight;

	public GameObject punishCrateSpawnerLeft;
	public GameObject punishCrateSpawnerRight;

	public GameObject leftUIElement;
	public GameObject rightUIElement;
	public GameObject timerUIElement;
	public GameObject fightUIElement;

	public GameObject[] allFullStarsLeft;
	public GameObject[] allFullStarsRight;

	public GameObject[] allEmptyStarsLeft;
	public GameObject[] allEmptyStarsRight;

	public GameObject introMain;
	public GameObject intro_01;
	public GameObject intro_02;
	
	/// <summary>
	/// Backing field for Instance; Awake assigns it.
	/// </summary>
	private static MultiplayerManager instance;

	public static MultiplayerManager Instance {get{return instance;}}
	
	void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
		}
		instance = this;
	}

	void Start()
    {
		// Both the object and the component are switched on, since an enabled component on an
		// inactive object does not update.
		fsmManager.gameObject.SetActive(true);
        fsmManager.enabled = true;
	}

	/// <summary>
	/// Moves the left, right and timer panels 340 units down at once, with no tween;
	/// moveOutUIElements makes the same move animated over 0.3 seconds.
	/// </summary>
	public void hideUIElements() {
		leftUIElement.transform.localPosition = new Vector3(leftUIElement.transform.localPosition.x, leftUIElement.transform.localPosition.y-340,leftUIElement.transform.localPosition.z);
		rightUIElement.transform.localPosition = new Vector3(rightUIElement.transform.localPosition.x, rightUIElement.transform.localPosition.y-340,rightUIElement.transform.localPosition.z);
		timerUIElement.transform.localPosition = new Vector3(timerUIElement.transform.localPosition.x, timerUIElement.transform.localPosition.y-340,timerUIElement.transform.localPosition.z);
	}

	/// <summary>
	/// Targets are computed from the current position, so each move out must be matched by one
	/// moveInUIElements; two move-outs in a row put a panel 680 units below where it started.
	/// </summary>
	public void moveOutUIElements() {
		UIManager.Instance.moveMenu(leftUIElement, 
		                            new Vector3(leftUIElement.transform.localPosition.x, leftUIElement.transform.localPosition.y-340,leftUIElement.transform.localPosition.z),
		                            0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
		
		UIManager.Instance.moveMenu(rightUIElement, 
		                            new Vector3(rightUIElement.transform.localPosition.x, rightUIElement.transform.localPosition.y-340,rightUIElement.transform.localPosition.z),
		                            0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
		
		UIManager.Instance.moveMenu(timerUIElement, 
		                            new Vector3(timerUIElement.transform.localPosition.x, timerUIElement.transform.localPosition.y-340,timerUIElement.transform.localPosition.z),
		                            0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
	}

	/// <summary>
	/// Reverse of moveOutUIElements: each panel is tweened 340 units up from wherever it is now, so
	/// a panel at y -300 ends at 40.
	/// </summary>
	public void moveInUIElements() {
		UIManager.Instance.moveMenu(leftUIElement, 
		                            new Vector3(leftUIElement.transform.localPosition.x, leftUIElement.transform.localPosition.y+340,leftUIElement.transform.localPosition.z),
		                            0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
		
		UIManager.Instance.moveMenu(rightUIElement, 
		                            new Vector3(rightUIElement.transform.localPosition.x, rightUIElement.transform.localPosition.y+340,rightUIElement.transform.localPosition.z),
		                            0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
		
		UIManager.Instance.moveMenu(timerUIElement, 
		                            new Vector3(timerUIElement.transform.localPosition.x, timerUIElement.transform.localPosition.y+340,timerUIElement.transform.localPosition.z),
		                            0.3f, iTween.EaseType.easeOutBack, "none", this.gameObject);
	}

	/// <summary>
	/// The text is set before the coroutine starts, so it is already in place when the slide-in
	/// begins.
	/// </summary>
	public void showWaveNotification(string inputString) {
		waveNotificationText.text = inputString;
		
		StartCoroutine(showWaveNotificationFor());
	}

	IEnumerator showWaveNotificationFor() {
		// The start position is captured before the tween so the text can return there after the
		// 2-second hold; the slide-in always goes to a fixed y of 115.
		Vector3 origPos = waveNotificationText.transform.localPosition;
		UIManager.Instance.moveMenu(waveNotificationText.gameObject, 
		                            new Vector3(origPos.x, 115, origPos.z),
		                            0.25f, iTween.EaseType.easeOutBack, "none", this.gameObject);		
		yield return new WaitForSeconds(2);
		
		UIManager.Instance.moveMenu(waveNotificationText.gameObject, 
		                            origPos,
		                            0.25f, iTween.EaseType.easeInBack, "none", this.gameObject);
	}
    
	/// <summary>
	/// Gives a player wins, then redraws that player's full stars: all of them are hidden and the
	/// first N are shown, N being the new win count. With setHard the addition is overwritten, so
	/// the count becomes exactly amount; for example wins 1, amount 0, setHard true gives 0 stars.
	/// The star loop indexes the array by the win count, so the count must stay within the number
	/// of stars. Player numbers other than 1 and 2 change nothing.
	/// </summary>
	public void setHarryWins(int playerNumber, int amount, bool setHard) {
		if(playerNumber == 1) {

			GameManager.Instance.multiplayerWinsPlayerOne += amount;

            if (setHard)
            {
                GameManager.Instance.multiplayerWinsPlayerOne = amount;
            }

			foreach(GameObject star in allFullStarsLeft) {
				star.SetActive(false);
			}

			for(int i=0; i<GameManager.Instance.multiplayerWinsPlayerOne; i++) {
				allFullStarsLeft[i].SetActive(true);
			}
		}

		if(playerNumber == 2) {

			GameManager.Instance.multiplayerWinsPlayerTwo += amount;

            if (setHard)
            {
                GameManager.Instance.multiplayerWinsPlayerTwo = amount;
            }

			foreach(GameObject star in allFullStarsRight) {
				star.SetActive(false);
			}
			
			for(int i=0; i<GameManager.Instance.multiplayerWinsPlayerTwo; i++) {
				print("**** now setting player two star " + i + " to on");
				allFullStarsRight[i].SetActive(true);
			}
		}

	}

	public void updateHarryWins(int playerNumber, int amount) {

	}

	/// <summary>
	/// The round number is the total of wins plus one: with 1 win for player one and 0 for player
	/// two, this gives Round 2.
	/// </summary>
	int getRoundNummer() {
		return GameManager.Instance.multiplayerWinsPlayerOne + GameManager.Instance.multiplayerWinsPlayerTwo + 1;
	}

	public void callRoundText() {
		StartCoroutine(UIManager.Instance.showNotificationMessageFor("Round " + getRoundNummer(), 2));
	}
	
	/// <summary>
	/// Waits for the 2-second "Round N" message to finish before calling callFight, so the fight
	/// banner never overlaps it.
	/// </summary>
	public IEnumerator callRoundTextFor() {
	  yield return StartCoroutine(UIManager.Instance.showNotificationMessageFor("Round " + getRoundNummer(), 2));
	  callFight();
	}

	public void callFight() {
		StartCoroutine(showFightFor());
	}

	/// <summary>
	/// The state switches to playing as the banner appears, so players can act during its 1.5
	/// seconds; introIsDone is set at the end of that wait, just before the banner is hidden.
	/// </summary>
	IEnumerator showFightFor() {

		fightUIElement.SetActive(true);

		fsmManager.changeState<State_multiplayer_isPlaying>();
		yield return new WaitForSeconds(1.5f);
		LevelManager.Instance.introIsDone = true;

		fightUIElement.SetActive(false);
	}
	
	public void callCountdown() {
		StartCoroutine(startCountdown());
	}

	/// <summary>
	/// Three one-second messages come first. The playing state then starts before the one-second
	/// "FIGHT" message, so control is live while it shows, and introIsDone is set only after that
	/// message ends.
	/// </summary>
	IEnumerator startCountdown() {
		
		yield return StartCoroutine(UIManager.Instance.showNotificationMessageFor("3", 1));
		yield return StartCoroutine(UIManager.Instance.showNotificationMessageFor("2", 1));
		yield return StartCoroutine(UIManager.Instance.showNotificationMessageFor("1", 1));
		fsmManager.changeState<State_multiplayer_isPlaying>();
		yield return StartCoroutine(UIManager.Instance.showNotificationMessageFor("FIGHT", 1));
		LevelManager.Instance.introIsDone = true;
	}
	

    /// <summary>
    /// WaitForSeconds runs on scaled time, so with Time.timeScale at 0.3, as the electrocuted state
    /// sets it, these 1.5 seconds take about 5 real seconds.
    /// </summary>
    public IEnumerator showWinScreenAfter()
    {
        yield return new WaitForSeconds(1.5f);
        UIManager.Instance.fsmManager.changeState<State_GUI_showingWinEndScreenMulti>();
    }

    public IEnumerator restartLevelAfter()
    {
		yield return new WaitForSeconds(1.5f);

		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);

		// Time.timeScale is static and carries into the reloaded scene, so it is reset here before
		// LoadLevel; the electrocuted state leaves it at 0.3.
		Time.timeScale = 1;
		SettingsManager.Instance.pauseIsOn = false;
		
		GameManager.Instance.currentLevelShowIntro = false;
		Application.LoadLevel(Application.loadedLevelName);
		fsmManager.changeState<State_multiplayer_init>();
    }
}
