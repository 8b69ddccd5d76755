/*
 * Draws a ray between two points with a LineRenderer. initialize records the source position, the
 * target transform and the damage, and draws the full line. Each FixedUpdate follows the target
 * while it still exists and slides the line's source end toward it. When the end arrives, it hits
 * the target and returns itself to the bullets pool.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class ChainLightningRayBehaviour : BulletBehaviour {

	public Transform lightningRayPrefab;
	
	private LineRenderer lineRenderer;
	private Vector3 sourcePos;
	private Vector3 targetPos;
	private Transform targetTrans;
	
	/// <summary>
	/// Progress from source to target, reset to 0 by initialize.
	/// </summary>
	private float chainLerp;
	
	public override void Awake () {
		base.Awake();
		
		lineRenderer = GetComponent<LineRenderer>();
	}
	
	public void initialize (Transform inputSourceTrans, Transform inputTargetTrans, List<GameObject> allHitEnemies, float inputDamagePower) {
		sourcePos = inputSourceTrans.position;
		targetPos = inputTargetTrans.position;
		targetTrans = inputTargetTrans;
		
		damagePower = inputDamagePower;
		
		// Point 0 stays on the target, while point 1 starts at the source and slides toward the
		// target in FixedUpdate, so the drawn segment shortens until the hit.
		lineRenderer.SetPosition(0, targetPos);
		lineRenderer.SetPosition(1, sourcePos);
		chainLerp = 0;
	}
	
	public override void FixedUpdate () {
		base.FixedUpdate();
		
		if (targetTrans != null) {
			targetPos = targetTrans.position;
		}
		lineRenderer.SetPosition(0, targetPos);
		// chainLerp grows by lightningGunRaySpeed per second, so at a speed of 4 the ray reaches
		// the target after 0.25 seconds. Vector3.Lerp clamps values past 1 to the target.
		chainLerp += Time.deltaTime * SettingsManager.Instance.lightningGunRaySpeed;
		
		Vector3 lerpPos = Vector3.Lerp(sourcePos, targetPos, chainLerp);
		lineRenderer.SetPosition(1, lerpPos);
		
		// If the target has been destroyed, no hit is applied, but the ray still despawns at the
		// last known position.
		if (chainLerp >= 1) {
			if (targetTrans != null) {
				callBulletHit(targetTrans.gameObject);
			}
			PoolManager.Pools["bullets"].Despawn(transform);
		}
	}
}
