// More of the main menu's scene content: the two hidden cheat buttons of the entrance portal (unlock all, delete all saved data).
// Keys reach them after the portal's volume buttons. And a save slot's parts: its full and its empty face, the name field (a text input on its own
// button, as the selectors' text-input fix expects) reached by Right from the slot.
using UnityEngine;

public static class MainMenuExtras
{
	public static void CheatButtons(MainMenuBehaviour m)
	{
		CheatButton unlockAll = Cheat("cheatUnlockAllBtn", CheatButton.cheatType.unlockAll, m.transform);
		CheatButton deleteAll = Cheat("cheatDeletePlayerPrefsBtn", CheatButton.cheatType.deletePlayerPrefs, m.transform);
		unlockAll.otherCheatScript = deleteAll;
		deleteAll.otherCheatScript = unlockAll;
		UIControllerSelector last = m.allPortalUIContainer[m.allPortalUIContainer.Count - 1];
		m.allPortalUIContainer.AddRange(Kit.Row(false, last, unlockAll.cheatButton, deleteAll.cheatButton).GetRange(1, 2));
	}

	static CheatButton Cheat(string name, CheatButton.cheatType type, Transform parent)
	{
		tk2dUIItem button = Kit.Button(name, parent);
		CheatButton cheat = button.gameObject.AddComponent<CheatButton>();
		cheat.cheatButton = button;
		cheat.currentCheatType = type;
		return cheat;
	}

	// Fills a save slot: the name field first (the text input on its own button, inside the empty face), then the rest, then each part under its face.
	public static SaveSlotBehaviour FillSlot(SaveSlotBehaviour slot)
	{
		slot.emptySlot = Kit.Go("emptySlot", slot.transform);
		tk2dUIItem nameField = Kit.Button("emptyInputText", slot.emptySlot.transform);
		slot.emptyInputText = nameField.gameObject.AddComponent<tk2dUITextInput>();
		slot.emptyInputText.selectionBtn = nameField;
		Kit.Fill(slot.emptyInputText);
		Kit.Fill(slot);
		slot.emptySlotNumberText.transform.parent = slot.emptySlot.transform;
		foreach (Component part in new Component[] { slot.fullSlotUserText, slot.fullSlotNumberText, slot.fullSlotPercentageText, slot.fullSlotCoinsText,
			slot.fullSlotNumberCircleAnim, slot.fullSlotMainFrameAnim, slot.fullSlotDividerAAnim, slot.fullSlotDividerBAnim, slot.fullSlotCoinAnim, slot.deleteSlotDataButton })
			part.transform.parent = slot.fullSlot.transform;
		UIControllerSelector full = Kit.Sel(slot.fullSlotButton), name = Kit.Sel(nameField);
		full.rightSelScript = name;
		name.leftSelScript = full;
		return slot;
	}

	// The slots sit in the load/save menu (hidden with it); the name fields go up and down as the slots do (set once the slots' column is linked).
	public static void LinkNameFields(MainMenuBehaviour m)
	{
		foreach (SaveSlotBehaviour slot in m.allSaveSlotScripts)
		{
			slot.transform.parent = m.loadSaveMenuObj.transform;
			UIControllerSelector full = Kit.Sel(slot.fullSlotButton), name = Kit.Sel(slot.emptyInputText.selectionBtn);
			name.topSelScript = full.topSelScript;
			name.bottomSelScript = full.bottomSelScript;
		}
	}
}
