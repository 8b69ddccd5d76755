/*
 * Serializable powerup unlock entry with a type, a price and per-player unlock levels.
 */
using UnityEngine;

[System.Serializable]
public class EndlessPowerupUnlocks {
	public string powerupName;
	public HarryController.powerupTypes powerupType;
	public int price;
	public int[] currentLevel;

}
