/*
 * Pooled coin that is thrown upward with physics, despawns itself after a fixed time, and counts
 * floor and platform trigger hits. initialize must be called on each spawn because it resets the
 * score, counters, flags, velocity and timer left over from the coin's previous use. destroyCoin
 * turns off the colliders, plays the despawn clip, and returns the coin to the "powerups" pool
 * when the clip ends.
 */
using UnityEngine;

public class coinBehaviour : MonoBehaviour {

	public GameObject colliderObj;
	public Rigidbody rb;

	public tk2dUISpriteAnimator animator;

	public AudioSource audioCoinDespawn;

	[HideInInspector]
	public int scorePoints;
	
	private float startTime;
	public float rbUpwardsForce = 1000;
	public float despawnAfter = 5;

	private bool coinDestroyed;

	private int bounceCounter;

	/// <summary>
	/// Turns back on the colliders that destroyCoin disabled, each time the pool respawns the coin.
	/// </summary>
	void OnSpawned () {
		GetComponent<Collider>().enabled = true;
		colliderObj.SetActive(true);
	}

	public void initialize(int inputScore){

		scorePoints = inputScore;

		bounceCounter = 0;
		
		coinDestroyed = false;

        rb.isKinematic = false;
        rb.useGravity = true;
        // Velocity is cleared before the upward force, so every throw starts the same whatever the
        // coin was doing before.
        rb.velocity = Vector3.zero;
		rb.AddForce(Vector3.up * rbUpwardsForce);

		startTime = Time.time;
		SpriteHelper.playClip(animator, "Coin_Idle");
	}

	// Update is called once per frame
	void Update () {
		// The coinDestroyed flag makes the timeout fire once. With despawnAfter 5 and initialize
		// at t = 10, it fires on the first frame after t = 15.
		if(Time.time > startTime + despawnAfter && !coinDestroyed){
			coinDestroyed = true;
			SoundManager.Instance.playSoundSFX(audioCoinDespawn, false);
			destroyCoin();
		}
	}

	public void destroyCoin(){
		GetComponent<Collider>().enabled = false;
		colliderObj.SetActive(false);
		
		SpriteHelper.playClip(animator, "Coin_Despawn");
		// The return to the pool waits for the despawn clip to finish, and the callback removes
		// itself afterward.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			PathologicalGames.PoolManager.Pools["powerups"].Despawn(transform);
			animator.AnimationCompleted = null;
		};
	}

	void OnTriggerEnter(Collider coll){
		if(coll.tag == "floor" || coll.tag == "platform"){
			bounceCounter++;
			// Only the second floor or platform hit is logged, and the counter keeps going up
			// after that.
			if(bounceCounter == 2){
				print("coin touched ground");
			}
		}
	}


}
