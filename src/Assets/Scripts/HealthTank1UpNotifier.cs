/*
 * Plays a pooled 1UP notice. When spawned from a pool it scales from sStart to sEnd and moves up
 * by moveDist. The move names hide1UP, which despawns it back into the effects pool.
 */
using UnityEngine;

public class HealthTank1UpNotifier : MonoBehaviour {
	public Vector3 sStart = new Vector3(2f, 2f, 2f);
	public Vector3 sEnd = new Vector3(0f, 0f, 0f);
	public float scaleTime = 0.3f;
	public float moveDist = 200f;
	public float moveTime = 0.3f;

	void OnSpawned(){
		UIManager.Instance.unhideAndScale(this.gameObject, sStart, sEnd, scaleTime, iTween.EaseType.linear, string.Empty, this.gameObject);
		UIManager.Instance.moveMenu (this.gameObject, new Vector3 (transform.position.x, transform.position.y + moveDist, transform.position.z), moveTime, iTween.EaseType.linear, "hide1UP", this.gameObject);
	}

	void hide1UP(){
		PathologicalGames.PoolManager.Pools ["effects"].Despawn (this.transform);
	}
}
