// The story level's own parts (level_01..level_30, built by LevelScenes.Story on top of the shared level parts): what the HUD's start
// dialogue, the win screen and the level's end need that the shared builders leave blank.
using UnityEngine;

public static partial class LevelScenes
{
	static void StoryParts(int level, LevelManager lm, UIManager ui, WaveManager wm)
	{
		// a level played first (without the mission map) gets the level number its level button would have given
		GameManager gm = GameObject.Find("_GameManager").GetComponent<GameManager>();
		if (gm.currentLevelNumber == 0) gm.currentLevelNumber = level;
		// the voices of the start dialogue (UIManager.showDialogue plays one per line, in turn)
		for (int i = 0; i < 2; i++)
		{
			ui.allScientistSpeechSFX.Add(Kit.Sound("scientistSpeech_" + i, ui.transform));
			ui.allHarrySpeechSFX.Add(Kit.Sound("harrySpeech_" + i, ui.transform));
		}
	}
}
