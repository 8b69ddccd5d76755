/*
 * Places a laser beside Harry on the side set by the sign of his sprite scale, switching sides if
 * its collider crosses the stage centre or an outer wall. It then slides toward Harry until it
 * touches a wall. The collider stays off while the spawn clip plays; when that clip completes,
 * contact and collision turn on and the idle clip plays. Touching the player or reaching
 * destructAfter calls destroy, which plays the despawn clip and removes the object when that clip
 * completes.
 */
using UnityEngine;
using System.Collections;

public class LaserPunishBehaviour : MonoBehaviour {
	public tk2dSpriteAnimator laserAnimator;
	public tk2dSpriteAnimator contactAnim;

	[HideInInspector]
	public HarryController harryCtrlScript;

	private Vector3 moveDirection;
	private GameObject leftWall;
	private GameObject rightWall;

	public float destructAfter = 2f;
	public float moveSpeed = 500f;
	public float initDistToHarry = 200f;

	private bool canMove = true;

	private int randSide = 1;

	void Start () {
		leftWall = GameObject.Find ("leftWall");
		rightWall = GameObject.Find ("rightWall");
		
		// harryCtrlScript must be assigned before Start runs, because both the position and the
		// direction are taken from Harry.
		setInitXPos ();
		StartCoroutine (destroyAfter ());

		getMoveDirection ();
		

		this.GetComponent<Collider>().enabled = false;
		contactAnim.gameObject.SetActive(false);
		SpriteHelper.playClip (laserAnimator, "Laser_Beam_Spawn");
		laserAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			contactAnim.gameObject.SetActive(true);
			this.GetComponent<Collider>().enabled = true;
			SpriteHelper.playClip (laserAnimator, "Laser_Beam_Idle");
			laserAnimator.AnimationCompleted = null;
		};
	}
	
	void Update () {
		if (canMove) {
			transform.Translate (moveDirection * moveSpeed * Time.deltaTime);
		}

	}

	void setInitXPos(){
		// The cast is applied before the negation, so a scale x of 1 gives randSide -1, which
		// places the laser initDistToHarry to Harry's left.
		randSide = (int)harryCtrlScript.currentMainAnimator.Sprite.scale.x*-1;
		
		Vector3 randVec = new Vector3 (harryCtrlScript.transform.position.x + initDistToHarry*randSide, transform.position.y, transform.position.z);
		transform.position = randVec;

		bool touchedStageLimit = false;

		if (harryCtrlScript.transform.position.x > 0) {
			if (this.GetComponent<Collider>().bounds.min.x < 0){touchedStageLimit = true;}
			if (this.GetComponent<Collider>().bounds.max.x > rightWall.transform.position.x){touchedStageLimit = true;}
		}

		if (harryCtrlScript.transform.position.x < 0) {
			if (this.GetComponent<Collider>().bounds.max.x > 0){touchedStageLimit = true;}
			if (this.GetComponent<Collider>().bounds.min.x < leftWall.transform.position.x){touchedStageLimit = true;}
		}

		// Only one switch is made. With Harry at x = 100 and a distance of 200, a laser at x =
		// -100 crosses zero and is moved to x = 300.
		if (touchedStageLimit) {
			randSide *= -1;
			randVec = new Vector3 (harryCtrlScript.transform.position.x + initDistToHarry*randSide, transform.position.y, transform.position.z);
			transform.position = randVec;
		}


	}

	/// <summary>
	/// If the laser's x equals Harry's x, neither branch runs and the direction stays zero, so the
	/// laser does not move.
	/// </summary>
	void getMoveDirection(){
		if (transform.position.x > harryCtrlScript.transform.position.x) {
			moveDirection = new Vector3 (-1, 0, 0);
		}
		
		if (transform.position.x < harryCtrlScript.transform.position.x) {
			moveDirection = new Vector3 (1, 0, 0);
		}
	}

	void OnTriggerEnter (Collider coll) {

		if(coll.tag == "wall"){
			print ("now touched wall");
			canMove = false;
		}
		
		if (coll.tag == "Player") {
			destroy();
		}

	}

	IEnumerator destroyAfter(){
		yield return new WaitForSeconds(destructAfter);
		destroy ();
	}

	void destroy(){

		// The collider is switched off first, so the beam cannot hit again while the despawn clip
		// plays.
		this.GetComponent<Collider>().enabled = false;
		contactAnim.gameObject.SetActive(false);
		SpriteHelper.playClip (laserAnimator, "Laser_Beam_Despawn");
		laserAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			Destroy(this.gameObject);
			laserAnimator.AnimationCompleted = null;
		};
	}

}
