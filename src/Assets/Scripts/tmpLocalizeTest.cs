/*
 * Draws two immediate-mode buttons that switch LocalizationManager to English or German. Each
 * switch happens only when that language is available, and each click is logged.
 */
using UnityEngine;
using I2.Loc;


public class tmpLocalizeTest : MonoBehaviour {

	void OnGUI()
	{
		// GUI.Button returns true only in the OnGUI pass that handles the click, so each press
		// changes the language once.
		if (GUI.Button(new Rect(10, 10, 200, 30), "English"))
			if (LocalizationManager.HasLanguage("English"))
			{
				print ("now changing to english");
				LocalizationManager.CurrentLanguage = "English";
			}

		if (GUI.Button(new Rect(10, 50, 200, 30), "Deutsch"))
			if (LocalizationManager.HasLanguage("German"))
			{
				print ("now changing to german");
				LocalizationManager.CurrentLanguage = "German";
			}
	}

}
