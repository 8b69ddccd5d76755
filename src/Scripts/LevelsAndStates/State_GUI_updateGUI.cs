/*
 * Drives the in-level HUD each frame while this state is active. It copies the wave timer into the
 * time label and, outside the tutorial level, counts the level timer down and refreshes its label.
 * In the last seconds of a non-endless level it plays an alarm once per whole second, and it ends
 * the level when time runs out. Escape or the controller's menu button opens the pause menu.
 * Between onActivate and onDeactivate it listens for the boss-killed event, which stops all player
 * fire, marks the level time as finished, fires the destroy-all event and shows the win menu five
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using InControl;

public class State_GUI_updateGUI : FSM_GameState
{

    // Use this for initialization
    public State_GUI_updateGUI()
    {

    }

    public override void onActivate()
    {
        // Subscribing here and removing the handler in onDeactivate ties the static event to this
        // state's active period, so a later reactivation does not leave two handlers attached.
        Enemy_BouncingBlob_Boss_01.bossKilled += callBossDestroyed;
    }

    public override void onDeactivate()
    {
        Enemy_BouncingBlob_Boss_01.bossKilled -= callBossDestroyed;
    }


    void Update()
    {
        InputDevice inputDevice = InputManager.ActiveDevice;

        if(UIManager.Instance.timeValueText != null && WaveManager.Instance != null)
        {
            // The "00.00" format pads to two integer and two decimal digits, e.g. a wave timer of
            // 5.3 shows as "05.30".
            UIManager.Instance.timeValueText.text = WaveManager.Instance.waveTimer.ToString("00.00");
        }

        // The tutorial level never counts down, and nothing runs until a NotificationManager
        // exists, because updateLevelTimer reads its countdown flag.
        if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel && NotificationManager.Instance != null)
        {
            updateLevelTimer();
        }


        if (Input.GetKeyUp(KeyCode.Escape) || inputDevice.MenuWasPressed)
        {
            UIManager.Instance.callPauseMenu();
        }


    }


    private void updateLevelTimerText()
    {
        // Clamping to 0..200000 keeps an overrun, negative time left from being shown; the
        // formatted string is also stored on UIManager before it is put on the label.
        UIManager.Instance.timerFormatted = UIManager.Instance.getFormatedTimer(Mathf.Clamp(LevelManager.Instance.currentLevelTimeLeft, 0, 200000));
        UIManager.Instance.levelTimerText.text = UIManager.Instance.timerFormatted;
    }


    private void updateLevelTimer()
    {
        //Count down the level timer only when the countdown has finished and freeze power up is off
        if (NotificationManager.Instance.countDownHasFinished == true && LevelManager.Instance.freezeIsOn == false)
        {
            // Time left is the current level's limit, cast to int (which drops any fraction),
            // minus elapsed level time, e.g. a limit of 90.7 and 12.4 seconds elapsed gives 90 -
            // 12.4 = 77.6.
            LevelManager.Instance.currentLevelTimeLeft = (int)GameManager.Instance.getTimeLimit(GameManager.Instance.currentLevelNumber) - LevelManager.Instance.currentLevelTime;

            //Display the text
            updateLevelTimerText();

            //Alert every second during the last seconds
            if (LevelManager.Instance.currentLevelTimeLeft <= 6.0f && LevelManager.Instance.currentLevelMode != LevelManager.levelModes.endless)
            {
                // The countdown label is expected to hold a whole number as text, since it is read
                // back with int.Parse to learn which second was last announced.
                int previousTimerValue = int.Parse(UIManager.Instance.countdownTimerText.text);



                // Truncating means 5.9 and 5.1 both count as second 5, so the alarm, label update
                // and punch-scale happen once per whole second rather than every frame.
                if (previousTimerValue != (int)LevelManager.Instance.currentLevelTimeLeft)
                {
                    NotificationManager.Instance.notificationBarObj.SetActive(true);

                        SoundManager.Instance.playSoundSFX(NotificationManager.Instance.alarmSound, false, 0.0f, Vector3.zero);
                        UIManager.Instance.countdownTimerText.text = ((int)LevelManager.Instance.currentLevelTimeLeft).ToString();
                        UIManager.Instance.punchScale(UIManager.Instance.countdownTimerText.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 0.35f);
                }
            }

            //End the level, when the level timer has finished
            if (LevelManager.Instance.currentLevelTimeLeft <= 0 && UIManager.Instance.levelTimeHasFinished == false && LevelManager.Instance.currentLevelMode != LevelManager.levelModes.endless)
            {
                UIManager.Instance.callEndLevel();
            }
        }
        else
        {
            // While the start countdown runs or freeze is on, time left is not recalculated, so
            // the label keeps showing the last computed value.
            updateLevelTimerText();
        }
    }





  

    private void callBossDestroyed()
    {
        // A coroutine is needed because the win menu follows a timed wait.
        StartCoroutine(callWinScreenAfter());
    }

    private IEnumerator callWinScreenAfter()
    {
        foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
        {
            // The trigger is released before firing is disabled so no player is left with the
            // trigger held down.
            harryCtrlScript.inputScript.callFireTriggerIsUp();
            harryCtrlScript.inputScript.canFire = false;
        }

        UIManager.Instance.levelTimeHasFinished = true;
        UIManager.Instance.callDestroyAllEvent();
        // The five-second pause between the destroy-all event and the win menu is real time under
        // Time.timeScale, since WaitForSeconds is scaled.
        yield return new WaitForSeconds(5.0f);
        UIManager.Instance.callWinMenu(null);
    }
}
