/*
 * Serializable data records for upgrades: weapon and power-up levels, the level each unlocks at,
 * its level count and per-level prices, plus the armor price. Integers are held as ObscuredInt
 * from the CodeStage.AntiCheat namespace.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class WeaponUnlocks
{
	public string elementName;
	public ObscuredInt currentLevel;
	public GameManager.upgradeables upgradeType;
}

[System.Serializable]
public class PowerupUnlocks
{
	public string elementName;
	public ObscuredInt currentLevel;
	public GameManager.upgradeables upgradeType;
}


[System.Serializable]
public class WeaponSettings
{
	public string elementName;
	public ObscuredInt unlocksAtLevel;
	public ObscuredInt maxLevels;
	public ObscuredInt[] prices;
}

[System.Serializable]
public class PowerupSettings
{
	public string elementName;
	public ObscuredInt unlocksAtLevel;
	public ObscuredInt maxLevels;
	public ObscuredInt[] prices;
}

[System.Serializable]
public class ArmorSettings
{
	public ObscuredInt price;
}
