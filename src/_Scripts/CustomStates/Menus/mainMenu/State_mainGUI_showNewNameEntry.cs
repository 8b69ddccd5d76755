/*
 * FSM state for entering a new user name. Activation subscribes the done button, shows the name
 * entry panel over a solid vignette, hides the portals and difficulty group and focuses the text
 * input; deactivation removes the subscription and hides the panel and vignette. setUserToCreated
 * puts the user in slot 1 in both GameManager and MainMenuBehaviour, loads settings and moves on
 * to the entrance portal state. Its online and offline variants first set the connection type and
 * the first save slot's status text.
 */
using System;
using UnityEngine;

public class State_mainGUI_showNewNameEntry : FSM_GameState
{
	private MainMenuBehaviour baseScript;

	public State_mainGUI_showNewNameEntry()
	{
	}

	private void Awake()
	{
		this.baseScript = base.transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}

	public override void onActivate()
	{
		// Paired with the removal in onDeactivate; activating twice without deactivating would
		// attach the handler twice.
		this.baseScript.newNameDoneButton.OnRelease += new Action(this.newNameDonePressed);
		this.baseScript.newNameObj.SetActive(true);
		this.baseScript.vignetteSolid.SetActive(true);
		this.baseScript.portalTopObj.transform.parent.gameObject.SetActive(false);
		this.baseScript.portalBottomObj.transform.parent.gameObject.SetActive(false);
		this.baseScript.difficultyGroupButton.gameObject.SetActive(false);
		this.baseScript.newNameTextInput.SetFocus(true);
	}

	public override void onDeactivate()
	{
		this.baseScript.newNameDoneButton.OnRelease -= new Action(this.newNameDonePressed);
		this.baseScript.newNameObj.SetActive(false);
		this.baseScript.vignetteSolid.SetActive(false);
	}

	private void newNameDonePressed()
	{
	}

	private void setUserToCreated()
	{
		GameManager.Instance.currentActivatedSaveSlot = 1;
		MainMenuBehaviour.Instance.currentSelectedSaveSlot = 1;
		MainMenuBehaviour.Instance.currentSelectedUserName = (string)GameManager.Instance.currentUserName;
		MainMenuBehaviour.Instance.loadSettingsFromGameManager();
		MainMenuBehaviour.Instance.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}

	private void setUserToCreatedOffline()
	{
		GameManager.Instance.currentConnectionType = GameManager.connectionType.offline;
		// Sets the first save slot's status text and colour the same way
		// SaveSlotBehaviour.updateConnectionText does for offline.
		this.baseScript.allSaveSlotScripts[0].fullSlotPercentageText.text = "OFFLINE";
		this.baseScript.allSaveSlotScripts[0].fullSlotPercentageText.color = Color.red;
		this.setUserToCreated();
	}

	private void setUserToCreatedOnline()
	{
		GameManager.Instance.currentConnectionType = GameManager.connectionType.online;
		this.baseScript.allSaveSlotScripts[0].fullSlotPercentageText.text = "ONLINE";
		this.baseScript.allSaveSlotScripts[0].fullSlotPercentageText.color = Color.green;
		this.setUserToCreated();
	}

	private void Update()
	{
		// Requires the input to be shown, no message menu open, Return or keypad Enter released
		// this frame, and non-empty label text.
		if (this.baseScript.newNameTextInput.gameObject.activeSelf && !GameManager.Instance.isShowingMessageMenu && (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter)) && this.baseScript.newNameTextInput.inputLabel.gameObject.activeSelf && this.baseScript.newNameTextInput.inputLabel.text != string.Empty)
		{
		}
	}
}
