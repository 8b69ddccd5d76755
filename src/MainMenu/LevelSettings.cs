/*
 * Serializable per-level tuning held in anti-cheat obscured ints: star score thresholds and coin
 * rewards, combo values, bonus, time limit and unlock value.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class LevelSettings
{
	public ObscuredInt[] starScores; // score for star 1, 2, 3
	public ObscuredInt[] starCoins; // coins for star 1, 2, 3
	public ObscuredInt comboLimit;
	public ObscuredInt comboCoins;
	public ObscuredInt levelBonus;
	public ObscuredInt levelTime; // seconds
	public ObscuredInt unlockLevelAt;
}
