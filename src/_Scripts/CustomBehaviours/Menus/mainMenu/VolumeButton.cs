/*
 * Treats an array of N toggle buttons as a volume bar with steps of 1 / N. Releasing or hovering
 * over a button sets AudioListener.volume from its position, lights the buttons before it and
 * clears those after it, then saves settings. updateVolumeBasedOnAudioListener goes the other way
 * and lights the buttons from the current volume.
 */
using System;
using UnityEngine;

public class VolumeButton : MonoBehaviour
{
	public tk2dUIItem[] allVolumeBtns;

	public VolumeButton()
	{
	}

	private void OnDisable()
	{
		tk2dUIItem[] buttons = this.allVolumeBtns;
		for (int i = 0; i < buttons.Length; i++)
		{
			tk2dUIItem volumeBtn = buttons[i];
			volumeBtn.OnReleaseUIItem -= new Action<tk2dUIItem>(this.updateVolume);
			volumeBtn.OnHoverOverUIItem -= new Action<tk2dUIItem>(this.updateVolume);
		}
	}

	private void OnEnable()
	{
		tk2dUIItem[] buttons = this.allVolumeBtns;
		for (int i = 0; i < buttons.Length; i++)
		{
			tk2dUIItem volumeBtn = buttons[i];
			volumeBtn.OnReleaseUIItem += new Action<tk2dUIItem>(this.updateVolume);
			volumeBtn.OnHoverOverUIItem += new Action<tk2dUIItem>(this.updateVolume);
		}
	}

	private tk2dUIToggleButton getToggleBtn(tk2dUIItem inputBtn)
	{
		return inputBtn.GetComponent<tk2dUIToggleButton>();
	}

	public void updateVolumeBasedOnAudioListener()
	{
		float volume = AudioListener.volume;
		float volumeStep = 1f / (float)this.allVolumeBtns.Length;
		int buttonIndex = 0;
		tk2dUIItem[] buttons = this.allVolumeBtns;
		for (int i = 0; i < buttons.Length; i++)
		{
			tk2dUIItem inputBtn = buttons[i];
			tk2dUIToggleButton toggleBtn = this.getToggleBtn(inputBtn);
			// Button i is lit when the volume exceeds i / N: with 5 buttons and volume 0.5,
			// buttons 0 to 2 light (0.5 > 0, 0.2, 0.4) and buttons 3 and 4 stay off.
			if (volume > (float)buttonIndex * volumeStep)
			{
				toggleBtn.IsOn = true;
			}
			else
			{
				toggleBtn.IsOn = false;
			}
			buttonIndex++;
		}
	}

	private void updateVolume(tk2dUIItem pressedButton)
	{
		tk2dUIToggleButton component = pressedButton.GetComponent<tk2dUIToggleButton>();
		float volumeStep = 1f / (float)this.allVolumeBtns.Length;
		// Finds the pressed button's position by comparing references.
		int pressedIndex = 0;
		tk2dUIItem[] buttons = this.allVolumeBtns;
		for (int i = 0; i < buttons.Length; i++)
		{
			tk2dUIItem volumeBtn = buttons[i];
			if (pressedButton == volumeBtn)
			{
				break;
			}
			pressedIndex++;
		}
		// The pressed button itself is never changed here; it keeps the state its toggle component
		// gave it.
		for (int j = 0; j < this.allVolumeBtns.Length; j++)
		{
			if (component.IsOn)
			{
				this.updateOtherBtns(j, pressedIndex);
			}
			if (!component.IsOn)
			{
				this.updateOtherBtns(j, pressedIndex);
			}
		}
		// With 5 buttons, pressing index 2 gives 0.6 if it is now on and 0.4 if it is off.
		if (component.IsOn)
		{
			AudioListener.volume = volumeStep * (float)(pressedIndex + 1);
		}
		else
		{
			AudioListener.volume = volumeStep * (float)pressedIndex;
		}
		GameManager.Instance.saveSettings(1);
	}

	/// <summary>
	/// Buttons left of refIndex are switched on and those right of it off; an equal index is left
	/// untouched.
	/// </summary>
	private void updateOtherBtns(int currentIndex, int refIndex)
	{
		if (currentIndex < refIndex)
		{
			this.getToggleBtn(this.allVolumeBtns[currentIndex]).IsOn = true;
		}
		if (currentIndex > refIndex)
		{
			this.getToggleBtn(this.allVolumeBtns[currentIndex]).IsOn = false;
		}
	}
}
