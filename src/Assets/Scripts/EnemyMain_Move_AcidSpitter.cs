/*
 * Prepares a pooled acid spitter for a new spawn: it records spawn direction, inside-portal flag
 * and move direction, clears hadBeenFrozen, and re-enables the hover animation and the
 * fsmManagerScript GameObject.
 */
using UnityEngine;

public class EnemyMain_Move_AcidSpitter : EnemyMain_Move_Base {

//acid spit dir
public Vector3 acidSpitterMoveDirection;

[HideInInspector]
public bool hadBeenFrozen;

[HideInInspector]
public int spawnDir = 1;

	public void initialize(Vector3 inputDirection, SplineExtension inputMainCurve = null, bool spawnedFromPortal = true, int inputSpawnDir = 1) {
		spawnDir = inputSpawnDir;
		enemyScript.isInsidePortal = spawnedFromPortal;
		direction = inputDirection;
		acidSpitterMoveDirection = direction;
	
		hadBeenFrozen = false;

		hoverAnimClip.enabled = true;
		enemyScript.fsmManagerScript.gameObject.SetActive(true);
	}


	/// <summary>
	/// An empty override, so no base per-frame logic runs from this component.
	/// </summary>
	public override void Update () {

	}

}
