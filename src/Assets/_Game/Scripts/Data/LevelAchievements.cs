/*
 * Holds one level's saved progress in anti-cheat obscured fields, with separate high score, star,
 * combo, best time, highest combo and selection values for easy, medium and hard, plus one unlock
 * flag. saveAchievements and the ES2Reader overload of loadAchievements move these values through
 * an ES2 writer and reader. Their keys are a name, an underscore and the level number. The string
 * overload reads the same keys from ObscuredPrefs with a slot suffix added. BestTime and Highscore
 * pick a field by GameManager's current difficulty at call time; the other properties are bound to
 * the medium fields or the unlock flag.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

//This class serializes and stores all the achievements of a level each difficulty
//this allows me to wipe away all difficulty instances when we need to unlockall in the game
//for release purposes
[System.Serializable]
public class LevelAchievements
{
//	Game parameters that get saved:
//	- Selected or not (for levels with multiple achievements)
//	- Hi-Score
//	- # stars achieved
//	- # combos achieved
//	- Best time
//	- Highest combo
//	- Level unlocked

	public ObscuredBool isSelectedEasy = false;
	public ObscuredBool isSelectedMedium = false;
	public ObscuredBool isSelectedHard = false;
	
	/// <summary>
	/// A new instance starts unlocked, but resetAchievements sets this to false, so a reset level
	/// reads as locked through Unlocked until something sets it again.
	/// </summary>
	public ObscuredBool unlockedMedium = true;
	
	public ObscuredInt highscoreEasy = 0;
	public ObscuredInt highscoreMedium = 0;
	public ObscuredInt highscoreHard = 0;
	
	public ObscuredInt starsAchievedEasy = 0;
	public ObscuredInt starsAchievedMedium = 0;
	public ObscuredInt starsAchievedHard = 0;
	
	public ObscuredInt combosAchievedEasy = 0;
	public ObscuredInt combosAchievedMedium = 0;
	public ObscuredInt combosAchievedHard = 0;
	
	public ObscuredFloat bestTimeEasy = 0;
	public ObscuredFloat bestTimeMedium = 0;
	public ObscuredFloat bestTimeHard = 0;
	
	public ObscuredInt highestComboEasy = 0;
	public ObscuredInt highestComboMedium = 0;
	public ObscuredInt highestComboHard = 0;

	/// <summary>
	/// Casts each obscured field to its plain type before writing, so the stored value is the
	/// decoded number or flag, not the wrapper. Every key is name + '_' + the padded level; for
	/// example, level 3 writes 'highscoreEasy_03'.
	/// </summary>
	public void saveAchievements(int levelNumber,ES2Writer writer)
	{

		// The format '00' pads to at least two digits but never truncates, so level 7 gives '07'
		// and level 105 gives '105'. Both loadAchievements overloads build the same string, so a
		// change here must be matched there or saved values will not be found.
		string levelStr = levelNumber.ToString("00");

		writer.Write((bool)unlockedMedium,"unlockedMedium_" + levelStr);
		writer.Write((int)highscoreEasy,"highscoreEasy_" + levelStr);
		writer.Write((int)highscoreMedium,"highscoreMedium_" + levelStr);
		writer.Write((int)highscoreHard,"highscoreHard_" + levelStr);
		writer.Write((int)starsAchievedMedium,"starsAchievedEasy_" + levelStr);
		writer.Write((int)starsAchievedMedium,"starsAchievedHard_" + levelStr);
		writer.Write((int)starsAchievedMedium,"starsAchievedMedium_" + levelStr);
		writer.Write((int)combosAchievedMedium,"combosAchievedEasy_" + levelStr);
		writer.Write((int)combosAchievedMedium,"combosAchievedMedium_" + levelStr);
		writer.Write((int)combosAchievedMedium,"combosAchievedHard_" + levelStr);
		writer.Write((float)bestTimeEasy,"bestTimeEasy_" + levelStr);
		writer.Write((float)bestTimeMedium,"bestTimeMedium_" + levelStr);
		writer.Write((float)bestTimeHard,"bestTimeHard_" + levelStr);
		writer.Write((int)highestComboMedium,"highestComboEasy_" + levelStr);
		writer.Write((int)highestComboMedium,"highestComboMedium_" + levelStr);
		writer.Write((int)highestComboMedium,"highestComboHard_" + levelStr);
		writer.Write((bool)isSelectedMedium,"isSelectedEasy_" + levelStr);
		writer.Write((bool)isSelectedMedium,"isSelectedMedium_" + levelStr);
		writer.Write((bool)isSelectedMedium,"isSelectedHard_" + levelStr);

	}

	/// <summary>
	/// Reads the key names the writer produces with no existence check, so it expects a stream
	/// written by saveAchievements for the same level number; the string overload, by contrast,
	/// skips absent keys.
	/// </summary>
	public void loadAchievements(int levelNumber,ES2Reader reader)
	{

		string levelStr = levelNumber.ToString("00");


		unlockedMedium = reader.Read<bool>("unlockedMedium_" + levelStr);
		highscoreEasy = reader.Read<int>("highscoreEasy_" + levelStr);
		highscoreMedium = reader.Read<int>("highscoreMedium_" + levelStr);
		highscoreHard = reader.Read<int>("highscoreHard_" + levelStr);
		starsAchievedMedium = reader.Read<int>("starsAchievedEasy_" + levelStr);
		starsAchievedMedium = reader.Read<int>("starsAchievedMedium_" + levelStr);
		starsAchievedMedium = reader.Read<int>("starsAchievedHard_" + levelStr);
		combosAchievedMedium = reader.Read<int>("combosAchievedEasy_" + levelStr);
		combosAchievedMedium = reader.Read<int>("combosAchievedMedium_" + levelStr);
		combosAchievedMedium = reader.Read<int>("combosAchievedHard_" + levelStr);
		bestTimeEasy = reader.Read<float>("bestTimeEasy_" + levelStr);
		bestTimeMedium = reader.Read<float>("bestTimeMedium_" + levelStr);
		bestTimeHard = reader.Read<float>("bestTimeHard_" + levelStr);
		highestComboMedium = reader.Read<int>("highestComboEasy_" + levelStr);
		highestComboMedium = reader.Read<int>("highestComboMedium_" + levelStr);
		highestComboMedium = reader.Read<int>("highestComboHard_" + levelStr);
		isSelectedMedium = reader.Read<bool>("isSelectedEasy_" + levelStr);
		isSelectedMedium = reader.Read<bool>("isSelectedMedium_" + levelStr);
		isSelectedMedium = reader.Read<bool>("isSelectedHard_" + levelStr);

	}

	/// <summary>
	/// Loads from ObscuredPrefs instead of an ES2 stream. slotStr is appended straight after the
	/// padded level with no separator, so level 4 with a slotStr of 'B' looks up
	/// 'highscoreEasy_04B'. Each field is assigned only when its key exists. An absent key leaves
	/// the field's current value, whether that is its initializer or a value from a reset or an
	/// earlier load.
	/// </summary>
	public void loadAchievements(int levelNumber,string slotStr)
	{
		
		string levelStr = levelNumber.ToString("00");

		// The HasKey guard keeps an unsaved key from overwriting the field; a bare Get call on an
		// absent key would return the getter's default and replace the in-memory value.
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("unlockedMedium_" + levelStr + slotStr))
		{
			unlockedMedium = ObscuredPrefs.GetBool("unlockedMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highscoreEasy_" + levelStr + slotStr))
		{
			highscoreEasy = ObscuredPrefs.GetInt("highscoreEasy_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highscoreMedium_" + levelStr + slotStr))
		{
			highscoreMedium = ObscuredPrefs.GetInt("highscoreMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highscoreHard_" + levelStr + slotStr))
		{
			highscoreHard = ObscuredPrefs.GetInt("highscoreHard_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("starsAchievedEasy_" + levelStr + slotStr))
		{
			starsAchievedMedium = ObscuredPrefs.GetInt("starsAchievedEasy_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("starsAchievedMedium_" + levelStr + slotStr))
		{
			starsAchievedMedium = ObscuredPrefs.GetInt("starsAchievedMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("starsAchievedHard_" + levelStr + slotStr))
		{
			starsAchievedMedium = ObscuredPrefs.GetInt("starsAchievedHard_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("combosAchievedEasy_" + levelStr + slotStr))
		{
			combosAchievedMedium = ObscuredPrefs.GetInt("combosAchievedEasy_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("combosAchievedMedium_" + levelStr + slotStr))
		{
			combosAchievedMedium = ObscuredPrefs.GetInt("combosAchievedMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("combosAchievedHard_" + levelStr + slotStr))
		{
			combosAchievedMedium = ObscuredPrefs.GetInt("combosAchievedHard_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("bestTimeEasy_" + levelStr + slotStr))
		{
			bestTimeEasy = ObscuredPrefs.GetFloat("bestTimeEasy_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("bestTimeMedium_" + levelStr + slotStr))
		{
			bestTimeMedium = ObscuredPrefs.GetFloat("bestTimeMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("bestTimeHard_" + levelStr + slotStr))
		{
			bestTimeHard = ObscuredPrefs.GetFloat("bestTimeHard_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highestComboEasy_" + levelStr + slotStr))
		{
			highestComboMedium = ObscuredPrefs.GetInt("highestComboEasy_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highestComboMedium_" + levelStr + slotStr))
		{
			highestComboMedium = ObscuredPrefs.GetInt("highestComboMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highestComboHard_" + levelStr + slotStr))
		{
			highestComboMedium = ObscuredPrefs.GetInt("highestComboHard_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("isSelectedEasy_" + levelStr + slotStr))
		{
			isSelectedMedium = ObscuredPrefs.GetBool("isSelectedEasy_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("isSelectedMedium_" + levelStr + slotStr))
		{
			isSelectedMedium = ObscuredPrefs.GetBool("isSelectedMedium_" + levelStr + slotStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("isSelectedHard_" + levelStr + slotStr))
		{
			isSelectedMedium = ObscuredPrefs.GetBool("isSelectedHard_" + levelStr + slotStr);
		}

	}

	/// <summary>
	/// Zeroes every score, star, combo and time field for all three difficulties, clears all three
	/// selection flags and sets unlockedMedium to false. This happens in memory only: nothing is
	/// written to an ES2 stream or ObscuredPrefs here, so a save is needed for the reset to
	/// persist.
	/// </summary>
	public void resetAchievements()
	{
		unlockedMedium = false;
		highscoreEasy = 0;
		highscoreMedium = 0;
		highscoreHard = 0;
		starsAchievedEasy = 0;
		starsAchievedMedium = 0;
		starsAchievedHard = 0;
		combosAchievedEasy = 0;
		combosAchievedMedium = 0;
		combosAchievedHard = 0;
		bestTimeEasy = 0;
		bestTimeMedium = 0;
		bestTimeHard = 0;
		highestComboEasy = 0;
		highestComboMedium = 0;
		highestComboHard = 0;
		isSelectedEasy = false;
		isSelectedMedium = false;
		isSelectedHard = false;

	}


	//IMPORTANT: when implementing levels with 2 or more achievments in each
	//change the 'difficulty' in these properties!!!

	public bool IsSelected
	{
		get{ return (bool)isSelectedMedium;}
		set{ isSelectedMedium = value;}
	}

	public int HighestCombo
	{
		get{ return (int)highestComboMedium;}
		set{ highestComboMedium = value;}
	}

	/// <summary>
	/// Reads the field for GameManager.Instance.currentLevelDifficulty at the moment of the call,
	/// so the same object returns a different time after the difficulty changes; a difficulty other
	/// than easy, medium or hard is read from the easy field.
	/// </summary>
	public float BestTime
	{
		get{ 
			switch(GameManager.Instance.currentLevelDifficulty)
			{
				case GameManager.levelDifficulties.easy:
					return (float)bestTimeEasy;
				case GameManager.levelDifficulties.medium:
					return (float)bestTimeMedium;
				case GameManager.levelDifficulties.hard:
					return (float)bestTimeHard;
				default:
					return (float)bestTimeEasy;
			}
		}
		// The setter has no default branch, so for a difficulty other than the three listed the
		// assigned value is discarded, unlike the Highscore setter, which falls back to the easy
		// field.
		set{
			switch(GameManager.Instance.currentLevelDifficulty)
			{
				case GameManager.levelDifficulties.easy:
					bestTimeEasy = value;
					break;
				case GameManager.levelDifficulties.medium:
					bestTimeMedium = value;
					break;
				case GameManager.levelDifficulties.hard:
					bestTimeHard = value;
					break;
			}
		}
	}

	/// <summary>
	/// Bound to unlockedMedium whatever the current difficulty; it is the only unlock flag the
	/// class saves, loads or resets.
	/// </summary>
	public bool Unlocked
	{
		get{ return (bool)unlockedMedium;}
		set{ unlockedMedium = value;}
	}

	/// <summary>
	/// Uses the same difficulty switch as BestTime, but here both getter and setter fall back to
	/// the easy field for an unlisted difficulty.
	/// </summary>
	public int Highscore
	{
		get{ 
			switch(GameManager.Instance.currentLevelDifficulty)
			{
				case GameManager.levelDifficulties.easy:
					return (int)highscoreEasy;
				case GameManager.levelDifficulties.medium:
					return (int)highscoreMedium;
				case GameManager.levelDifficulties.hard:
					return (int)highscoreHard;
				default:
					return (int)highscoreEasy;
			}
		}
		// Stores the value for the current difficulty as given, so a lower score replaces a higher
		// stored one.
		set{ 
			switch(GameManager.Instance.currentLevelDifficulty)
			{
				case GameManager.levelDifficulties.easy:
					highscoreEasy = value;
					if(value > (int)highscoreEasy)
					{
						highscoreEasy = value;
					}
					break;
				case GameManager.levelDifficulties.medium:
					highscoreMedium = value;
					if(value > (int)highscoreMedium)
					{
						highscoreMedium = value;
					}
					break;
				case GameManager.levelDifficulties.hard:
					highscoreHard = value;
					if(value > (int)highscoreHard)
					{
						highscoreHard = value;
					}
					break;
				default:
					highscoreEasy = value;
					break;
			}
		}
	}

	public int StarsAchieved
	{
		get{ return (int)starsAchievedMedium;}
		set{ starsAchievedMedium = value;}
	}

	public int CombosAchieved
	{
		get{ return (int)combosAchievedMedium;}
		set{ combosAchievedMedium = value;}
	}
	
}
