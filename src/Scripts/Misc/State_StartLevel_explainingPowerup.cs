/*
 * Tutorial dialogue state that teaches the first power-up button. On activation it switches the UI
 * state machine to the per-frame GUI state, saves the power-up meter gain and replaces it with a
 * larger one, empties the first meter and its ring, then starts the "_powerup" dialogue; on
 * deactivation it puts the saved gain back. Each frame Update advances the dialogue on a confirm
 * key or any controller button, and once the dialogue is done calls callTutorial a single time to
 * show the message, pointing finger, buttons and enable firing. When the first power-up is
 * activated it plays a sound, and once speed-up has ended and the meter is near empty it returns
 * the scientist to chatting.
 */
using InControl;
using UnityEngine;
using System.Collections;

public class State_StartLevel_explainingPowerup : State_StartLevel_dialogueBase
{

    /// <summary>
    /// Starts false in lockMessageBoxFor and becomes true six seconds later, so the power-up
    /// message cannot be dismissed by firing straight away.
    /// </summary>
    private bool canHideMessageBox;
    /// <summary>
    /// Holds the global meter gain from before activation so onDeactivate can restore it.
    /// </summary>
    private float origPerHitAddSetting;
    private InputDevice inputDevice;
    /// <summary>
    /// Set on the first frame the first power-up is activated; the finishing check below waits for
    /// it so an empty meter before use does not count.
    /// </summary>
    private bool fingerIsActive;
    /// <summary>
    /// Guards powerupFinished so it runs only once even though its conditions can hold for many
    /// frames.
    /// </summary>
    private bool powerupIsFinishedCalled;

    public State_StartLevel_explainingPowerup()
    {
    }

    public override void Update()
    {
        if (UIManager.Instance.dialogueFinished == false)
        {
            inputDevice = InputManager.ActiveDevice;

            if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasPressed)
            {
                if (UIManager.Instance.canShowNextDialogue == true)
                {
                    // The index is advanced before showDialogue so it shows the next line of the
                    // "_powerup" set, and only when UIManager allows a next line.
                    UIManager.Instance.currentDialogueIndex++;
                    UIManager.Instance.showDialogue("_powerup");
                }
            }
        }



        if (UIManager.Instance.allPowerupButtons[0].powerupIsActivated == true && fingerIsActive == false)
        {
            fingerIsActive = true;
            SoundManager.Instance.playSoundSFX(baseScript.tutorialFinishedSFX, false, 0.0f, Vector3.zero);
        }

        if (LevelManager.Instance.harryCtrlScript.speedUpPowerupIsOn == true)
        {
            baseScript.pointingFingerPowerup.gameObject.SetActive(false);
        }

        // The 0.01 threshold treats a meter that has almost drained as empty.
        if (LevelManager.Instance.harryCtrlScript.speedUpPowerupIsOn == false && UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue <= 0.01f && fingerIsActive == true && powerupIsFinishedCalled == false)
        {
            powerupIsFinishedCalled = true;
            powerupFinished();
        }


        // The message hides only when it is visible, the player is holding fire and the six-second
        // lock has run out.
        if (baseScript.powerupMessageObj.activeSelf == true && LevelManager.Instance.harryCtrlScript.inputScript.fireIsDown == true && canHideMessageBox == true)
        {
            baseScript.hideInfoMessage(baseScript.powerupMessageObj);
        }

        if (UIManager.Instance.dialogueFinished == true && tutorialCalled == false)
        {
            tutorialCalled = true;
            callTutorial();
        }
    }




    public override void onActivate()
    {
        base.onActivate();

        UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();


        origPerHitAddSetting = SettingsManager.Instance.powerupMeterAdd;
        // Raising the per-hit gain to 0.165 lets the meter fill after a few hits during the
        // tutorial; the value is changed on the shared SettingsManager, so it affects everyone
        // until onDeactivate runs.
        SettingsManager.Instance.powerupMeterAdd = 0.165f;

        UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue = 0.0f;
        // The ring's "_Cutoff" shader value is set to the same 0 so the ring looks empty to match
        // the reset meter.
        UIManager.Instance.allPowerupButtons[0].powerupMeterRing.GetComponent<Renderer>().material.SetFloat("_Cutoff", UIManager.Instance.allPowerupButtons[0].currentMultiMeterValue);

        StartCoroutine(callFirstDialogueAfter("_powerup"));
    }

    public override void onDeactivate()
    {
        base.onDeactivate();
        SettingsManager.Instance.powerupMeterAdd = origPerHitAddSetting;
    }


    private IEnumerator lockMessageBoxFor()
    {
        canHideMessageBox = false;

        yield return new WaitForSeconds(6.0f);

        canHideMessageBox = true;
    }
    

    public override void callTutorial()
    {
        //Show the message box for the power up
        baseScript.showInfoMessage(baseScript.powerupMessageObj);
        StartCoroutine(lockMessageBoxFor());

        baseScript.pointingFingerPowerup.gameObject.SetActive(true);

        UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
        UIManager.Instance.allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(true);

        // Lets hits add to the power-up meter, which the finishing check depends on.
        UIManager.Instance.canAddToMultiMeter = true;

        baseScript.showInfoMessage(baseScript.powerupMessageObj);

        StartCoroutine(lockMessageBoxFor());

        LevelManager.Instance.harryCtrlScript.inputScript.canFire = true;
        // Firing is turned on and the player is put in the idle-with-aim state so they can shoot
        // to fill the meter.
        LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();

        baseScript.chattingTrigger.SetActive(false);

        moveScientistIntoShootingPos();
    }

    public override void callNextDialogueState()
    {
        print("now calling next dialogue state");
        base.callNextDialogueState();
        // After the base handling this moves the start-level state machine on to the final-words
        // state.
        baseScript.fsmManager.changeState<State_StartLevel_finalWords>();
    }


    private void powerupFinished()
    {
        print("poweurp finished");

        // Once the power-up is spent, the scientist goes back to chatting and moves to the
        // chatting position, and the finger is hidden.
        baseScript.scientistScript.fsmManager.changeState<State_Scientist_isChatting>();
        moveScientistIntoChattingPos();

        baseScript.pointingFingerPowerup.gameObject.SetActive(false);
    }

}
