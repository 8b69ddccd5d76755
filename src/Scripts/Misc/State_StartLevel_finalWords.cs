/*
 * Final tutorial dialogue state that opens the level exit. On activation it starts the
 * "_finalWords" dialogue, makes the player invincible, hides the power-up button and unlocks map
 * entry 1. Update advances the dialogue on a confirm key or any controller button and, once it is
 * finished, calls callTutorial a single time. That shows the fire button but keeps firing off,
 * sets the player walking, and starts a chain of iTween moves: the scientist runs A, B, C, hacks,
 * and the openGateAfter coroutine plays the door sound, removes the door and right walls, records
 * and saves that the tutorial was played, then the scientist runs B, A, D and stops at E. Each
 * move names the next method as a string callback on this GameObject, so these method names and
 * the order of the chain must stay in step.
 */
using System.Collections;
using UnityEngine;
using InControl;

public class State_StartLevel_finalWords : State_StartLevel_dialogueBase
{


    private InputDevice inputDevice;

    public override void Update()
    {
        // The active input device is re-read each frame so whichever controller was last used can
        // advance the dialogue.
        inputDevice = InputManager.ActiveDevice;

        if (UIManager.Instance.dialogueFinished == false)
        {
            inputDevice = InputManager.ActiveDevice;

            if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasPressed)
            {
                if (UIManager.Instance.canShowNextDialogue == true)
                {
                    UIManager.Instance.currentDialogueIndex++;
                    UIManager.Instance.showDialogue("_finalWords");
                }
            }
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

        print("START: Final Words got activated");


        StartCoroutine(callFirstDialogueAfter("_finalWords"));

        // The player is made invincible for the rest of this scene while the exit is opened.
        LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;

        UIManager.Instance.allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(false);

        // Only the in-memory unlock flag for map entry 1 is set here; the save call in
        // openGateAfter runs later.
        GameManager.Instance.allMapUnlocks[1].IsUnlocked = true;

        // Set true directly so the first confirm press can move the dialogue on.
        UIManager.Instance.canShowNextDialogue = true;
    }


    public override void callTutorial()
    {

        //Enable fire button
        UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
        UIManager.Instance.allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(false);

        UIManager.Instance.canAddToMultiMeter = true;

        // The fire button is shown but firing stays disabled, so the player can only walk while
        // the scientist opens the gate.
        LevelManager.Instance.harryCtrlScript.inputScript.canFire = false;
        LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isWalking>();

        baseScript.chattingTrigger.SetActive(false);

        moveScientistToHackingPosA();
    }

    /// <summary>
    /// Left empty, so this state does not hand over to any further dialogue state.
    /// </summary>
    public override void callNextDialogueState()
    {
       
    }




    private void moveScientistToHackingPosA()
    {
        // A negative x scale mirrors the sprite so the scientist faces the other way while
        // running.
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        // iTween moves at "speed" 500 units per second with linear easing, so the time taken
        // depends on distance; on arrival it calls the method named by "oncomplete" on the
        // "onCompleteTarget" object, which is how each step starts the next.
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosA, "speed", 500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToHackingPosB", "onCompleteTarget", this.gameObject));
    }

    private void moveScientistToHackingPosB()
    {
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosB, "speed", 500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToHackingPosC", "onCompleteTarget", this.gameObject));
    }

    private void moveScientistToHackingPosC()
    {
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        // The last leg of the first chain calls callOpenGateAfter instead of another move.
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosC, "speed", 500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "callOpenGateAfter", "onCompleteTarget", this.gameObject));
    }

    private void callOpenGateAfter()
    {
        
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isHacking);

        // Hacking animation is set first, then the timed gate-opening sequence runs as a
        // coroutine.
        StartCoroutine(openGateAfter());
    }



    private IEnumerator openGateAfter()
    {
        // Dialogue advancing is switched off and touch controls on before the waits, so the player
        // gets control back while the gate opens.
        LevelManager.Instance.activateDialogueAdvancer(false);

        LevelManager.Instance.activateTouchControls(true);
        
        // The waits total 0.5 + 1.0 + 0.3 = 1.8 seconds from the start of this coroutine to the
        // return run.
        yield return new WaitForSeconds(0.5f);

        SoundManager.Instance.playSoundSFX(baseScript.entranceDoorOpenSFX, false, 0.0f);
        
        yield return new WaitForSeconds(1.0f);

        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isThumbsUp);


        // Removing the entrance door and both right-wall objects opens the path out of the
        // tutorial area.
        baseScript.mainEntranceDoor.SetActive(false);
        baseScript.rightWall.SetActive(false);
        baseScript.rightWallRB.SetActive(false);

        //Tutorial has been played, save it
        GameManager.Instance.hasPlayedTutorial = true;
        // The tutorial flag is saved to the active save slot, whose enum value is cast to the slot
        // number.
        GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);

        yield return new WaitForSeconds(0.3f);

        moveScientistToPosB();
    }


    private void moveScientistToPosB()
    {
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        // The return run goes back through B and A and then on to D and E.
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosB, "speed", 500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToPosA", "onCompleteTarget", this.gameObject));
    }

    private void moveScientistToPosA()
    {
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(-1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosA, "speed", 500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToPosD", "onCompleteTarget", this.gameObject));
    }

    private void moveScientistToPosD()
    {
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosD, "speed", 500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "moveScientistToPosE", "onCompleteTarget", this.gameObject));
    }

    private void moveScientistToPosE()
    {
        baseScript.scientistScript.mainAnimator.Sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
        baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);
        // No "oncomplete" is given, so the chain ends when the scientist reaches E.
        iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistHackingPosE, "speed", 500.0f, "easeType", iTween.EaseType.linear));
    }

    

}
