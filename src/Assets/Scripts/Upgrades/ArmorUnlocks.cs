/*
 * Serializable pair of unlocked and selected flags, stored as obscured booleans.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ArmorUnlocks  {
	 
 public ObscuredBool isUnlocked;
 	public ObscuredBool isSelected;

	public ArmorUnlocks() 
	{
	}
}
