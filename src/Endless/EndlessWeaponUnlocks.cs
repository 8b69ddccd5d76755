/*
 * Serializable weapon unlock entry with a type, a price and per-player unlock levels.
 */
using UnityEngine;

[System.Serializable]
public class EndlessWeaponUnlocks {
	public string weaponName;
	public HarryController.weaponTypes weaponType;
	public int price;
	public int[] currentLevel;

}
