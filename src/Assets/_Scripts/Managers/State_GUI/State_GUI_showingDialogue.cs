/*
 * Runs the opening dialogue of a level as one state of the GUI state machine. On activation it
 * either sets up the dialogue or hands straight over to the mission box state. While dialogue
 * runs, touch controls are off and the dialogue advancer is on. Each frame, Update moves to the
 * mission box once UIManager reports the dialogue finished; otherwise a released confirm key or
 * gamepad action button shows the next line. All dialogue progress is kept in UIManager's shared
 * fields rather than in this state.
 */
using UnityEngine;
using System.Collections;
using InControl;


public class State_GUI_showingDialogue : FSM_GameState
{
    private bool canShowNextDialogue;
    /// <summary>
    /// Counts deactivations that took the else branch in onDeactivate; once it is one or more,
    /// later deactivations no longer restore touch controls.
    /// </summary>
    private int numTutorialDialoguesSkipped;

    void Update()
    {
        InputDevice inputDevice = InputManager.ActiveDevice;

        // This is checked before input, so a press on the frame the dialogue ends changes state
        // instead of advancing the index.
        if (UIManager.Instance.dialogueFinished)
        {
            UIManager.Instance.fsmManager.changeState<State_GUI_showingMissionBox>();
        }
        else if (Input.GetKeyUp(KeyCode.Space) == true || Input.GetKeyUp(KeyCode.Return) == true || Input.GetKeyUp(KeyCode.KeypadEnter) == true
            || inputDevice.Action1.WasReleased || inputDevice.Action2.WasReleased || inputDevice.Action3.WasReleased)
        {
            if (UIManager.Instance.canShowNextDialogue == true)
            {
                UIManager.Instance.currentDialogueIndex++;
                UIManager.Instance.harryDialogueSFXIndex = Random.Range(0, UIManager.Instance.allHarrySpeechSFX.Count - 1);
                UIManager.Instance.scientistDialogueSFXIndex = Random.Range(0, UIManager.Instance.allScientistSpeechSFX.Count - 1);
                UIManager.Instance.showDialogue(string.Empty);
            }
        }
    }

    public override void onActivate()
    {
        // The looping music starts only when music is audible, the level shows dialogue, and no
        // loop is already playing, so a repeated activation does not stack copies.
        if (GameManager.Instance.musicMultiplier > 0 && LevelManager.Instance.showDialogueAtStart == true && UIManager.Instance.currentStartStageLoopSFX == null)
        {
            UIManager.Instance.currentStartStageLoopSFX = SoundManager.Instance.playSoundMusic(UIManager.Instance.startStageLoopSFX, 0.1f, true, true);
        }

        if (LevelManager.Instance.showDialogueAtStart == true && GameManager.Instance.currentLevelShowIntro)
        {
            UIManager.Instance.canShowNextDialogue = true;
            UIManager.Instance.currentDialogueIndex = 0;
            UIManager.Instance.dialogueFinished = false;
            
            UIManager.Instance.showScientistAndHarry();
            // The first line appears after a 1.5 second delay, which moves the index from 0 to 1.
            StartCoroutine(callFirstDialogueAfter());

            LevelManager.Instance.activateTouchControls(false);
            LevelManager.Instance.activateDialogueAdvancer(true);
        }
        else
        {
            UIManager.Instance.fsmManager.changeState<State_GUI_showingMissionBox>();
        }
    }

    public override void onDeactivate()
    {
        UIManager.Instance.hideScientistAndHarry();

        // Touch controls come back only outside tutorial levels, and only while no deactivation
        // has been counted.
        if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel && numTutorialDialoguesSkipped < 1)
        {
            LevelManager.Instance.activateTouchControls(true);
            LevelManager.Instance.activateDialogueAdvancer(false);            
        }
        else
        {
            numTutorialDialoguesSkipped++;
        }        
    }
    

    IEnumerator callFirstDialogueAfter()
    {
        yield return new WaitForSeconds(1.5f);
        UIManager.Instance.currentDialogueIndex++;
        UIManager.Instance.showDialogue(string.Empty);
    }

    IEnumerator hideScientistAndHarryAfter()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.hideScientistAndHarry();
        UIManager.Instance.dialogueFinished = true;
    }
}
