/*
 * Controls one pooled disc: it is launched with a random push and spin, and it breaks when it
 * lands or when a bullet hits it. A landing only counts after a 0.5-second grace period set by
 * initialize. A bullet hit also feeds the first powerup button's multi-meter and raises the static
 * isDestroyed event. A landing does neither. Both paths freeze the rigidbody and play the break
 * clip, and the disc returns to the "bullets" pool once that clip completes.
 */
using UnityEngine;
using System.Collections;

public class DiscBehavioiur : MonoBehaviour {

	Rigidbody rb;
	tk2dSpriteAnimator animator;

	public float spawnPowerMin = 20000f;
	public float spawnPowerMax = 80000f;

	public AudioSource hitSFX;

	bool canCollide = false;

	public static event DiskEvents isDestroyed;
	public delegate void DiskEvents();


	void Awake() {
		rb = GetComponent<Rigidbody> ();
		animator = GetComponent<tk2dSpriteAnimator> ();
	}

	void OnSpawned() {
		SpriteHelper.playClip (animator, "Tutorial_Disk");
		rb.useGravity = true;
		rb.detectCollisions = true;
	}

	public void initialize() {
		// The direction always points up and to the left. For example, x = -0.3 with force 20000
		// gives a push of (-6000, 16000, 0).
		Vector3 forceDir = new Vector3 (Random.Range (-0.45f, -0.3f), 0.8f, 0);
		float force = Random.Range (spawnPowerMin, spawnPowerMax);
		rb.AddForce (forceDir * force);


		// Integer arguments select the int overload, so the upper bound is exclusive.
		float torqueForce = Random.Range (-4000000, 4000000);
		rb.AddTorque (Vector3.forward * torqueForce);

		StartCoroutine (turnOnCollideAfter ());
	}

	/// <summary>
	/// canCollide is cleared first so that a re-spawned disc is disarmed again. Without the delay,
	/// a disc launched while touching the floor would break at once.
	/// </summary>
	IEnumerator turnOnCollideAfter() {
		canCollide = false;
		yield return new WaitForSeconds (0.5f);
		canCollide = true;
	}

	void OnTriggerEnter(Collider coll) {
		if (coll.tag == "floor" || coll.tag == "platform") {
			
			if (canCollide) {
				rb.useGravity = false;
				rb.detectCollisions = false;

				rb.velocity = Vector3.zero;
				rb.angularVelocity = Vector3.zero;

				transform.rotation = Quaternion.identity;

				// The disc snaps to the position returned for a downward ray that starts 250 units
				// above it, with "floor" passed as the target.
				transform.position = RayHelper.getRayHitPos (new Vector3 (transform.position.x, transform.position.y + 250f, transform.position.z), Vector3.down, "floor");

				destroyDisk ();
			}

		}
		if (coll.tag == "bullet") {

			UIManager.Instance.allPowerupButtons [0].harryCtrlScript = LevelManager.Instance.harryCtrlScript;
			UIManager.Instance.allPowerupButtons [0].addToMultiMeter ();

			rb.useGravity = false;
			rb.detectCollisions = false;

			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;

			transform.rotation = Quaternion.identity;

			// The null check covers the case where no tutorial state has subscribed.
			if (isDestroyed != null)
				isDestroyed ();

			destroyDisk ();

		}
	}

	void destroyDisk() {

		SoundManager.Instance.playSoundSFX (hitSFX, false, 0.3f, Vector3.zero);

		SpriteHelper.playClip (animator, "Tutorial_Disk_Break");
		// Assigning with "=" replaces any earlier completion handler on this animator.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			PathologicalGames.PoolManager.Pools ["bullets"].Despawn (this.transform);
		};

	}
}
