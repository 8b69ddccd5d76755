/*
 * Shows a speed-line sprite only while Harry is in the beaming, shooting-and-running, walking or
 * walking-only state. During those states it spawns pooled sprint smoke at a set rate and mirrors
 * the line and smoke according to the sign of Harry's sprite scale. In any other state the
 * renderer is hidden.
 */
using UnityEngine;

public class HarrySpeedLineBehaviour : MonoBehaviour {
	public tk2dSpriteAnimator animator;
	public tk2dSpriteAnimator harryMainAnim;
	public float smokeSpawnRate;
	public lineType currentLineType;

	private float currentSmokeSpawnTime;

	void Update () {
		if (LevelManager.Instance.harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isBeaming) || LevelManager.Instance.harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isShootingAndRunning) || LevelManager.Instance.harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isWalking) || LevelManager.Instance.harryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isWalkingOnly)) {
			this.GetComponent<Renderer>().enabled = true;

			Transform spawnedSmokeEffect = null;

			// currentSmokeSpawnTime already includes the rate, and the check adds it again, so
			// spawns are about two rates apart. With a rate of 0.1 and a spawn at t = 5, the next
			// spawn comes after t = 5.2.
			if (Time.time > currentSmokeSpawnTime + smokeSpawnRate) {
				Vector3 spawnPos = LevelManager.Instance.harryCtrlScript.transform.position;
				// The x term is multiplied by zero, so the smoke appears 50 units straight above
				// Harry.
				spawnPos = new Vector3(spawnPos.x + 0 * harryMainAnim.Sprite.scale.x * -1, spawnPos.y + 50, spawnPos.z);
				spawnedSmokeEffect = PathologicalGames.PoolManager.Pools["effects"].Spawn(LevelManager.Instance.harryCtrlScript.sprintSmokeObj.transform, spawnPos, Quaternion.identity);
				currentSmokeSpawnTime = Time.time + smokeSpawnRate;
			}
			// A negative scale mirrors the line and places it at x = 111. Smoke is rescaled only
			// on frames when one was just spawned.
			if (harryMainAnim.Sprite.scale.x < 0) {
					animator.Sprite.scale = new Vector3(-1, 1, 1);
				 if (spawnedSmokeEffect != null) {spawnedSmokeEffect.localScale = new Vector3(-1, 1, 1);}
					animator.transform.localPosition = new Vector3(111, 36, 0);

				 
				} else {
					animator.Sprite.scale = new Vector3(1, 1, 1);
				if (spawnedSmokeEffect != null) {spawnedSmokeEffect.localScale = new Vector3(1, 1, 1);}
					animator.transform.localPosition = new Vector3(-111, 36, 0);
			}

			spawnedSmokeEffect = null;
		} else {
			this.GetComponent<Renderer>().enabled = false;
		}
	}

	public enum lineType {
		speedLine,
		sprintSmoke
		
	};
	
}
