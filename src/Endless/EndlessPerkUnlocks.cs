/*
 * Serializable perk unlock entry with a type, a price and per-player unlock levels.
 */
using UnityEngine;

[System.Serializable]
public class EndlessPerkUnlocks {
	public string perkName;
	public HarryController.perkTypes perkType;
	public int price;
	public int[] currentLevel;

}
