/*
 * Adds fields to the Spline base for moving enemies along it: a mover script, an activation flag,
 * a clamp distance, a direction, and a loop, clamp or reverse mode. It also adds a hidden counter
 * and a list of the enemies on the curve.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplineExtension : Spline {
	public enum pathMode { loop, clamp, reverse }

	public EnemyMain_GenericMover splineMoveScript;
	public bool isActivated = true;

	public float clampDistance = 0.3f;
	public bool isReversed;
	public pathMode currentPathMode;

	[HideInInspector]
	public int enemyCounter;
	[HideInInspector]
	public List<EnemyMain_Settings_Base> allEnemiesOnCurve = new List<EnemyMain_Settings_Base>();
}
