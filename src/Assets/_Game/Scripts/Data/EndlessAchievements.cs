/*
 * Stores an endless map's best score, highest wave and best time in obscured fields. It writes and
 * reads them through a save file or ObscuredPrefs, under keys ending in the two-digit map index,
 * so map 3 uses "highestScoreEndless_03". The int and float properties convert to and from the
 * obscured types.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

//This class serializes and stores the achievements of an endless map
[System.Serializable]
public class EndlessAchievements
{
//	Game parameters that get saved:
//	- Hi-Score
//	- Highest wave
//	- Best time

	public ObscuredInt highestScore = 0;
	public ObscuredInt highestWave = 0;
	public ObscuredFloat bestTime = 0;

	public void saveData(int mapIndex, ES2Writer writer)
	{

		string mapStr = mapIndex.ToString("00");

		writer.Write((int)highestScore,"highestScoreEndless_" + mapStr);
		writer.Write((int)highestWave,"highestWaveEndless_" + mapStr);
		writer.Write((float)bestTime,"bestTimeEndless_" + mapStr);

	}

	public void loadDataFromFile(int mapIndex, ES2Reader reader)
	{

		// Must match the key format used in saveData, or the reads look up different keys.
		string mapStr = mapIndex.ToString("00");

		highestScore = reader.Read<int>("highestScoreEndless_" + mapStr);
		highestWave = reader.Read<int>("highestWaveEndless_" + mapStr);
		bestTime = reader.Read<float>("bestTimeEndless_" + mapStr);

	}

	/// <summary>
	/// Each value is read only if its key exists, so missing keys keep the current values instead
	/// of resetting them.
	/// </summary>
	public void loadDataFromPrefs(int mapIndex)
	{

		string mapStr = mapIndex.ToString("00");

		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highestScoreEndless_" + mapStr))
		{
			highestScore = ObscuredPrefs.GetInt("highestScoreEndless_" + mapStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("highestWaveEndless_" + mapStr))
		{
			highestWave = ObscuredPrefs.GetInt("highestWaveEndless_" + mapStr);
		}
		if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("bestTimeEndless_" + mapStr))
		{
			bestTime = ObscuredPrefs.GetFloat("bestTimeEndless_" + mapStr);
		}

	}

	public int HighestScore
	{
		get{ return (int)highestScore;}
		set{ highestScore = value;}
	}

	public int HighestWave
	{
		get{ return (int)highestWave;}
		set{ highestWave = value;}
	}

	public float BestTime
	{
		get{ return (float)bestTime;}
		set{ bestTime = value;}
	}

}
