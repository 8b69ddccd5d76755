/*
 * Lets a menu slot rebind one custom control. Clicking the slot's button puts it into a listening
 * state, and the next key pressed is written into GameManager.Instance.customCtrls and shown on
 * the slot's text. currentIndex chooses the binding: 0–9 use key, 10–19 use KeyPlayerOne, and
 * 20–29 use keyPlayerTwo, each of entry currentIndex minus its tens. OnGUI catches ordinary
 * key-down events and Update catches modifier keys through Input; both then call buttonUpdate to
 * end listening. Only one slot listens at a time, because starting one first resets every slot in
 * MainMenuBehaviour.Instance.allCtrlScripts.
 */
using UnityEngine;

using System.Collections.Generic;
using InControl;

public class CustomCtrlSlotBehaviour : MonoBehaviour 
{
	public int currentIndex;
	public GameObject inActiveStateObj;
	public GameObject activeStateObj;
	public tk2dUIItem button;
	public tk2dTextMesh ctrlText;

	private bool isActive;
	private InputDevice inputDevice;

	/// <summary>
	/// Filled in Start with the left and right Alt, Shift, Command and Control keys. Update polls
	/// each of them.
	/// </summary>
	private List<KeyCode> allModifierKeys = new List<KeyCode>();


	void OnEnable()
	{
		button.OnRelease += buttonUpdate;
	}

	void OnDisable()
	{
		button.OnRelease -= buttonUpdate;
	}

	void Start () 
	{
		setCtrlText();

		allModifierKeys.Add(KeyCode.LeftAlt);
		allModifierKeys.Add(KeyCode.LeftShift);
		allModifierKeys.Add(KeyCode.LeftCommand);
		allModifierKeys.Add(KeyCode.LeftControl);
		allModifierKeys.Add(KeyCode.RightAlt);
		allModifierKeys.Add(KeyCode.RightShift);
		allModifierKeys.Add(KeyCode.RightCommand);
		allModifierKeys.Add(KeyCode.RightControl);
	}

	/// <summary>
	/// Example: currentIndex 14 shows customCtrls[4].KeyPlayerOne. An index of 30 or more matches
	/// no branch and leaves the text unchanged.
	/// </summary>
	private void setCtrlText()
	{
		if(currentIndex < 10)
		{
			ctrlText.text = GameManager.Instance.customCtrls[currentIndex].key.ToString();
		}
		if(currentIndex >= 10 && currentIndex < 20)
		{
			ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 10].KeyPlayerOne.ToString();
		}
		if(currentIndex >= 20 && currentIndex < 30)
		{
			ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 20].keyPlayerTwo.ToString();
		}

	}

	/// <summary>
	/// Return and Space are stored as the binding by OnGUI but do not end listening here, so the
	/// slot keeps waiting. Any other key toggles the slot back to inactive.
	/// </summary>
	private void callButtonUpdate(Event e)
	{
		if(e.keyCode != KeyCode.Return && e.keyCode != KeyCode.Space && e.keyCode != KeyCode.None)				//KeyCode.None is used for Macbook Key 'Option'
		{
			buttonUpdate();
		}
	}

	void Update () 
	{
		// Each modifier key pressed this frame becomes the binding, and buttonUpdate is called.
		// Because isActive is on, that call ends listening.
		if(GameManager.Instance.isListeningToKey && isActive)
		{
			foreach(KeyCode modifKey in allModifierKeys)
			{
				if(currentIndex < 10)
				{
					// check single keys for modifier "tap" e.g. LeftShift
					if(Input.GetKeyDown(modifKey))
					{
						GameManager.Instance.customCtrls[currentIndex].key = modifKey;
						ctrlText.text = GameManager.Instance.customCtrls[currentIndex].key.ToString();
						buttonUpdate();
					}
				}

				if(currentIndex >= 10 && currentIndex < 20)
				{
					// check single keys for modifier "tap" e.g. LeftShift
					if(Input.GetKeyDown(modifKey))
					{
						GameManager.Instance.customCtrls[currentIndex - 10].KeyPlayerOne = modifKey;
						ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 10].KeyPlayerOne.ToString();
						buttonUpdate();
					}
				}

				if(currentIndex >= 20 && currentIndex < 30)
				{
					// check single keys for modifier "tap" e.g. LeftShift
					if(Input.GetKeyDown(modifKey))
					{
						GameManager.Instance.customCtrls[currentIndex - 20].keyPlayerTwo = modifKey;
						ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 20].keyPlayerTwo.ToString();
						buttonUpdate();
					}
				}

			}
		}
	}

	private void OnGUI()
	{
		// Only KeyDown events with a non-None keyCode are taken. The code is written to the
		// binding before callButtonUpdate decides whether listening ends.
		if(GameManager.Instance.isListeningToKey && isActive)
		{
			Event e = Event.current;

			if(currentIndex < 10)
			{
				if (e.type == EventType.KeyDown && e.keyCode != KeyCode.None && e.isKey)						//KeyCode.None is used for Macbook Key 'Option'
				{
					GameManager.Instance.customCtrls[currentIndex].key = e.keyCode;
					
					ctrlText.text = GameManager.Instance.customCtrls[currentIndex].key.ToString();
					
					callButtonUpdate(e);
				}
			}

			if(currentIndex >= 10 && currentIndex < 20)
			{
				if (e.type == EventType.KeyDown && e.keyCode != KeyCode.None && e.isKey)						//KeyCode.None is used for Macbook Key 'Option'
				{
					GameManager.Instance.customCtrls[currentIndex - 10].KeyPlayerOne = e.keyCode;
					
					ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 10].KeyPlayerOne.ToString();
					
					callButtonUpdate(e);
				}
			}

			if(currentIndex >= 20 && currentIndex < 30)
			{
				if (e.type == EventType.KeyDown && e.keyCode != KeyCode.None && e.isKey)						//KeyCode.None is used for Macbook Key 'Option'
				{
					GameManager.Instance.customCtrls[currentIndex - 20].keyPlayerTwo = e.keyCode;
					
					ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 20].keyPlayerTwo.ToString();
					
					callButtonUpdate(e);
				}
			}

		}
	}

	/// <summary>
	/// Same index-to-binding mapping as setCtrlText. It is public so other code can refresh the
	/// label after bindings change.
	/// </summary>
	public void updateButtonText()
	{
		if(currentIndex < 10)
		{
			ctrlText.text = GameManager.Instance.customCtrls[currentIndex].key.ToString();
		}

		if(currentIndex >= 10 && currentIndex < 20)
		{
			ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 10].KeyPlayerOne.ToString();
		}
		
		if(currentIndex >= 20 && currentIndex < 30)
		{
			ctrlText.text = GameManager.Instance.customCtrls[currentIndex - 20].keyPlayerTwo.ToString();
		}
	}

	/// <summary>
	/// Toggles the slot. When inactive, it plays the select sound, resets all slots (this one
	/// included), and only then sets isActive. If the order were reversed, turnAllSlotsInactive
	/// would clear this slot's own flag.
	/// </summary>
	public void buttonUpdate()
	{
		if(!isActive)
		{
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX, false, 0f, Vector3.zero);

			turnAllSlotsInactive();

			isActive = true;
			GameManager.Instance.isListeningToKey = true;

			ctrlText.text = "Enter Key";

			inActiveStateObj.SetActive(false);
			activeStateObj.SetActive(true);
		}
		else
		{
			// Stops the shared listening flag that both Update and OnGUI check before reading
			// keys.
			GameManager.Instance.isListeningToKey = false;
			isActive = false;

			inActiveStateObj.SetActive(true);
			activeStateObj.SetActive(false);
		}
	}

	/// <summary>
	/// Clears only this slot's flag and visuals. GameManager.Instance.isListeningToKey is left as
	/// it is.
	/// </summary>
	public void setToInActive()
	{
		print("turn key listening OFF");

		isActive = false;

		inActiveStateObj.SetActive(true);
		activeStateObj.SetActive(false);
	}

	public void turnAllSlotsInactive()
	{
		foreach(CustomCtrlSlotBehaviour slot in MainMenuBehaviour.Instance.allCtrlScripts)
		{
			slot.setToInActive();
		}
	}

}
