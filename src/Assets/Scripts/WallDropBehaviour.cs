/*
 * Drops a hammer wall onto the stage. Start pushes it sideways so it stays between an outer wall
 * and the stage centre. Each physics step then moves it by a vertical speed that gravity lowers
 * until it hits a floor. On landing it snaps to the floor's top, parents itself and the
 * controller's sparks and glow disk to that floor, starts the controller's shake and plays the
 * down clip; the up clip plays destroyAfter seconds later. After callHammerRaise is called it
 * rises each step, and above y = 2000 it is destroyed along with the sparks and glow disk.
 */
using UnityEngine;
using System.Collections;

public class WallDropBehaviour : MonoBehaviour {
	public HammerController hammerCtrlScript;
	public Animation hammerAnim;
	public float destroyAfter = 5f;
	
	private float currentGravity;
	private bool isGrounded;

	public float bounceSpeed = 500f;
	public float currentSpeed = 300f;
	public float gravity = 20f;
	public float gravityMultiplier = 1.04f;
	public int maxBounces = 1;

	private bool canRaiseHammer;
	public float raiseSpeed = 500;

	void Start () {
		currentGravity = gravity;
		correctPosition ();
	}

	void FixedUpdate () {
		moveWall();
		applyGravity();
		raiseWall ();
	}

	void applyGravity(){
		if (!isGrounded) {
			currentGravity *= gravityMultiplier;
			// With a speed of 300, gravity of 20 and a multiplier of 1.04, the first step leaves
			// 279.2. The speed turns negative after twelve steps, so the wall first rises and then
			// falls.
			currentSpeed -= currentGravity;
		}
	}

	void callHammerRaise(){
		canRaiseHammer = true;
	}

	void raiseWall(){
		if (canRaiseHammer) {
			// Translate works in local space by default, so the wall rises along its own up axis.
			this.transform.Translate(Vector3.up * raiseSpeed * Time.fixedDeltaTime);
			
			if(this.transform.position.y > 2000){
				destroyHammer();
			}
		}
	}

	void moveWall(){
		if(!isGrounded){
			this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y + currentSpeed * Time.fixedDeltaTime, this.transform.position.z);
		}
	}

	void correctPosition(){
		GameObject leftWall = GameObject.Find ("leftWall");
		GameObject rightWall = GameObject.Find ("rightWall");
		
		if (this.transform.position.x < 0) {
			if (this.GetComponent<Collider>().bounds.min.x < leftWall.transform.position.x){
				this.transform.position = new Vector3(leftWall.transform.position.x+this.GetComponent<Collider>().bounds.extents.x, this.transform.position.y, this.transform.position.z);
			}
			if (this.GetComponent<Collider>().bounds.max.x > 0){
				// A wall crossing zero from the left is placed with its centre extents.x left of
				// zero, which puts its right edge on the centre line if the collider is centred.
				this.transform.position = new Vector3(-this.GetComponent<Collider>().bounds.extents.x, this.transform.position.y, this.transform.position.z);
			}
		}
		
		if (this.transform.position.x > 0) {
			if (this.GetComponent<Collider>().bounds.min.x < 0){
				this.transform.position = new Vector3(this.GetComponent<Collider>().bounds.extents.x, this.transform.position.y, this.transform.position.z);
			}
			if (this.GetComponent<Collider>().bounds.max.x > rightWall.transform.position.x){
				this.transform.position = new Vector3(rightWall.transform.position.x-this.GetComponent<Collider>().bounds.extents.x, this.transform.position.y, this.transform.position.z);
			}
		}
	}

	void OnTriggerEnter (Collider coll) {
		if(coll.tag == "floor"){
			Vector3 appearPos = new Vector3 (this.transform.position.x, coll.bounds.max.y, this.transform.position.z);
			this.transform.position = appearPos;
			this.transform.parent = coll.transform;
			hammerCtrlScript.startShake();
			hammerCtrlScript.sparks.transform.parent = coll.transform;
			hammerCtrlScript.sparks.transform.position = appearPos;

			hammerCtrlScript.glowDiskBottom.gameObject.transform.parent = coll.transform;
			hammerCtrlScript.glowDiskBottom.transform.position = appearPos;

			currentSpeed = Mathf.Abs(bounceSpeed);
			hammerAnim.Play("multiHammerDown");
			// isGrounded stops both moveWall and applyGravity, so the wall stays on the floor
			// until it is raised.
			isGrounded = true;
			currentSpeed = 0;
			StartCoroutine(raiseHammerAfter());
		}
	
	}

	IEnumerator raiseHammerAfter(){
		yield return new WaitForSeconds(destroyAfter);
		hammerAnim.Play("multiHammerUp");
	}

	void destroyHammer(){
		// Destroy takes effect at the end of the frame, so the checks below still run for this
		// call.
		Destroy (this.gameObject);
		if (hammerCtrlScript.sparks.gameObject != null) {
			Destroy (hammerCtrlScript.sparks.gameObject);
		}
		if (hammerCtrlScript.glowDiskBottom.gameObject != null) {
			Destroy (hammerCtrlScript.glowDiskBottom.gameObject);
		}

	}
	

}
