/*
 * Runs one save slot, which shows either an empty view with a name input or a full view with user
 * name, number, status text and coins. Pressing the empty input clears it, shows the cursor and
 * switches controller navigation off. Update then waits for Return with non-empty text before
 * storing the name and switching navigation back on at the full view's selector. Pressing a full
 * slot records its number and user name in MainMenuBehaviour and asks it to refresh all slots,
 * while the delete button records the slot and opens a confirmation. turnSlotActive,
 * turnSlotInActive and turnSlotEmpty switch between the views, and turnSlotEmpty also deletes the
 * slot's stored data.
 */
using System;
using UnityEngine;

public class SaveSlotBehaviour : MonoBehaviour
{
	public int currentSlotNumber;

	public GameObject emptySlot;

	public GameObject fullSlot;

	public tk2dUIItem deleteSlotDataButton;

	public tk2dUIItem fullSlotButton;

	public tk2dUITextInput emptyInputText;

	public tk2dTextMesh emptySlotNumberText;

	public tk2dTextMesh fullSlotUserText;

	public tk2dTextMesh fullSlotNumberText;

	public tk2dSpriteAnimator fullSlotNumberCircleAnim;

	public tk2dSpriteAnimator fullSlotMainFrameAnim;

	public tk2dSpriteAnimator fullSlotDividerAAnim;

	public tk2dSpriteAnimator fullSlotDividerBAnim;

	public tk2dTextMesh fullSlotPercentageText;

	public tk2dTextMesh fullSlotCoinsText;

	public tk2dSpriteAnimator fullSlotCoinAnim;

	public SaveSlotBehaviour()
	{
	}

	private void OnDisable()
	{
		this.fullSlotButton.OnRelease -= new Action(this.inActiveSlotPressed);
		this.deleteSlotDataButton.OnRelease -= new Action(this.deleteSlotDataPressed);
		this.emptyInputText.selectionBtn.OnRelease -= new Action(this.activateInputText);
	}

	private void OnEnable()
	{
		this.fullSlotButton.OnRelease += new Action(this.inActiveSlotPressed);
		this.deleteSlotDataButton.OnRelease += new Action(this.deleteSlotDataPressed);
		this.emptyInputText.selectionBtn.OnRelease += new Action(this.activateInputText);
	}

	private void activateInputText()
	{
		UIControllerManager.Instance.setFocusTo(this.emptyInputText.selectionBtn.gameObject);
		// Controller navigation stays off while the name is typed; only the Return handling in
		// Update calls activate again.
		UIControllerManager.Instance.deActivate();
		MainMenuBehaviour.Instance.currentSelectedSaveSlot = this.currentSlotNumber;
		this.emptyInputText.emptyDisplayLabel.gameObject.SetActive(false);
		this.emptyInputText.cursor.gameObject.SetActive(true);
		this.emptyInputText.Text = string.Empty;
		this.emptyInputText.inputLabel.gameObject.SetActive(true);
	}

	private void deleteSlotDataPressed()
	{
		UIControllerManager.Instance.setFocusTo(this.deleteSlotDataButton.gameObject);
		// Only records which slot to delete and opens the confirmation; no data is removed here.
		MainMenuBehaviour.Instance.slotToDelete = this.currentSlotNumber;
		MainMenuBehaviour.Instance.showConfirmMessage();
	}

	private void inActiveSlotPressed()
	{
		UIControllerManager.Instance.setFocusTo(this.fullSlotButton.gameObject);
		MainMenuBehaviour.Instance.currentSelectedSaveSlot = this.currentSlotNumber;
		MainMenuBehaviour.Instance.currentSelectedUserName = this.fullSlotUserText.text;
		MainMenuBehaviour.Instance.updateAllSlots();
	}

	/// <summary>
	/// Fades the full view's text, dividers and coin icon together; the number circle and main
	/// frame are not faded and change through their clips instead.
	/// </summary>
	private void setAlphaValues(float inputAlpha)
	{
		this.setTextAlpha(this.fullSlotUserText, inputAlpha);
		this.setTextAlpha(this.fullSlotNumberText, inputAlpha);
		this.setSpriteAlpha(this.fullSlotDividerAAnim, inputAlpha);
		this.setSpriteAlpha(this.fullSlotDividerBAnim, inputAlpha);
		this.setTextAlpha(this.fullSlotPercentageText, inputAlpha);
		this.setTextAlpha(this.fullSlotCoinsText, inputAlpha);
		this.setSpriteAlpha(this.fullSlotCoinAnim, inputAlpha);
	}

	private void setSpriteAlpha(tk2dSpriteAnimator inputAnimator, float alphaValue)
	{
		// Keeps the sprite's RGB and replaces only the alpha.
		inputAnimator.Sprite.color = new Color(inputAnimator.Sprite.color.r, inputAnimator.Sprite.color.g, inputAnimator.Sprite.color.b, alphaValue);
	}

	private void setTextAlpha(tk2dTextMesh inputTextMesh, float alphaValue)
	{
		inputTextMesh.color = new Color(inputTextMesh.color.r, inputTextMesh.color.g, inputTextMesh.color.b, alphaValue);
	}

	private void Start()
	{
		// Both labels show the slot number padded to two digits, so slot 3 reads "03".
		this.fullSlotNumberText.text = this.currentSlotNumber.ToString("00");
		this.emptySlotNumberText.text = this.currentSlotNumber.ToString("00");
	}

	public void turnSlotActive()
	{
		this.fullSlot.SetActive(true);
		this.emptySlot.SetActive(false);
		SpriteHelper.playClip(this.fullSlotNumberCircleAnim, "Overlay_Menu_Button_Active");
		SpriteHelper.playClip(this.fullSlotMainFrameAnim, "Overlay_Menu_Load_Slot_Active");
		// Full alpha marks the chosen slot, while turnSlotInActive uses 0.5 for the others.
		this.setAlphaValues(1f);
	}

	public void turnSlotEmpty()
	{
		// Deletes this slot's persisted data through GameManager before resetting the input, so
		// this is more than a visual change.
		GameManager.Instance.deleteSlotData(this.currentSlotNumber);
		this.emptyInputText.Text = string.Empty;
		this.emptyInputText.inputLabel.gameObject.SetActive(false);
		this.emptyInputText.emptyDisplayLabel.gameObject.SetActive(true);
		this.emptyInputText.cursor.gameObject.SetActive(false);
		this.emptySlot.SetActive(true);
		this.fullSlot.SetActive(false);
	}

	public void turnSlotInActive()
	{
		this.fullSlot.SetActive(true);
		this.emptySlot.SetActive(false);
		SpriteHelper.playClip(this.fullSlotNumberCircleAnim, "Overlay_Menu_Button");
		SpriteHelper.playClip(this.fullSlotMainFrameAnim, "Overlay_Menu_Load_Slot_Empty");
		this.setAlphaValues(0.5f);
	}

	private void Update()
	{
		// Fires only on the frame Return is released, while the empty view and the input label are
		// shown and the label text is non-empty.
		if (this.emptySlot.activeSelf && Input.GetKeyUp(KeyCode.Return) && this.emptyInputText.inputLabel.gameObject.activeSelf && this.emptyInputText.inputLabel.text != string.Empty)
		{
			// Writes 1 as the activated slot and takes the user name from the input's Text.
			GameManager.Instance.currentActivatedSaveSlot = 1;
			GameManager.Instance.currentUserName = this.emptyInputText.Text;
			UIControllerSelector component = this.fullSlot.GetComponent<UIControllerSelector>();
			UIControllerManager.Instance.currentSelScript = component;
			UIControllerManager.Instance.activate();
		}
	}

	public void updateConnectionText()
	{
		// Connection types other than offline and online leave the status text and colour
		// unchanged.
		if (GameManager.Instance.currentConnectionType == GameManager.connectionType.offline)
		{
			this.fullSlotPercentageText.text = "OFFLINE";
			this.fullSlotPercentageText.color = Color.red;
		}
		else if (GameManager.Instance.currentConnectionType == GameManager.connectionType.online)
		{
			this.fullSlotPercentageText.text = "ONLINE";
			this.fullSlotPercentageText.color = Color.green;
		}
	}
}
