/*
 * Closes the level menu when the left D-pad, left stick or Left Arrow is released while this
 * object's selector is the current one. Once that selector becomes current, one frame passes
 * before input is read.
 */
using UnityEngine;
using InControl;

public class CloseLevelMenuOnExit : MonoBehaviour
{
	private InputDevice inputDevice;
	private int counter;
	private UIControllerSelector sel;

	void Awake()
	{
		sel = GetComponent<UIControllerSelector>();
	}

	void Update()
	{
		if(UIControllerManager.Instance.currentSelScript == sel)
		{
			// counter starts at 0, so the first current frame only raises it to 1. It then stays
			// at 1 until callCloseMenu resets it.
			if(counter == 1)
			{
				inputDevice = InputManager.ActiveDevice;
				
				if(inputDevice != null)
				{
					if(inputDevice.DPadLeft.WasReleased ||  inputDevice.LeftStick.Left.WasReleased)
					{
						callCloseMenu();
					}
				}
				
				if (Input.GetKeyUp(KeyCode.LeftArrow))
				{
					callCloseMenu();
				}
			}
			else
			{
				counter++;
			}
		}
	}

	private void callCloseMenu()
	{
		counter = 0;
		MainMenuBehaviour.Instance.hideLevelsMenu();
	}
}
