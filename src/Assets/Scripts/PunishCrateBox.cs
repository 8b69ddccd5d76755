/*
 * Drives a pooled punishment crate thrown by a Harry. initialize picks a random punish power from
 * that controller, resets motion and visuals, and briefly turns the collider off. FixedUpdate
 * moves, spins and pulls the crate down until it lands or touches a player, and breaks it if it
 * leaves the stage bounds. Touching a player passes the power on and updates Harry's icon and the
 * UI's icon. Touching a floor either breaks the crate, bounces it, or parks it for a blinking
 * self-destruct; breaking despawns it to the scientists pool when the break clip completes.
 */
using UnityEngine;
using System.Collections;

public class PunishCrateBox : MonoBehaviour {
	public string SETTINGS = "SETTINGS";
	public tk2dSpriteAnimator crateAnimator;
	public bool destroyOnGround = true;
	public float selfDestructAfter = 5f;
	public Color crateColorShift;
	public GameObject cagePunishObj;
	public GameObject laserPunishObj;
	public GameObject wallPunishObj;
	public GameObject crateDustObj;
	public GameObject weaponCircleObj;
	public Transform smokePrefabTrans;
	public GameObject[] allIcons;
	public HarryController.punishingPowers currentPunishType;
	public float ySpeed = 50f;
	public float xSpeed = 500f;
	public float currentYSpeed;
	public float currentXSpeed = 500f;
	public float gravity = 20f;
	public float currentGravity;
	public float gravityMultiplier = 1.04f;

	private HarryController harryCtrlScript;
	private bool touchedPlayer;
	private int bounceCounter;
	private bool isGrounded;

	private Vector3 moveDirection;

	/// <summary>
	/// initialize must be called after each spawn from the pool, because every per-throw field,
	/// including the bounce count and the grounded flag, is reset here and not in Start.
	/// </summary>
	public void initialize(HarryController inputHarryCtrlScript, Vector3 inputMoveDirection){
		this.harryCtrlScript = inputHarryCtrlScript;
		this.currentPunishType = this.harryCtrlScript.getRandomPunishPowerMultiplayer ();
		this.currentYSpeed = ySpeed;
		this.currentXSpeed = xSpeed;
		this.moveDirection = inputMoveDirection;
		this.touchedPlayer = false;
		this.isGrounded = false;
		this.currentGravity = gravity;
		this.bounceCounter = 0;
		// destroyCrate calls StopAllCoroutines, so a crate broken within this half second leaves
		// its collider off.
		StartCoroutine (turnOffColliderFor ());
		this.crateAnimator.gameObject.SetActive (true);
		crateAnimator.Play("Punishment_Crate_Idle");
		crateAnimator.Sprite.color = crateColorShift;
		crateDustObj.SetActive (false);
		weaponCircleObj.SetActive(false);
	}

	IEnumerator turnOffColliderFor(){
		this.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		this.GetComponent<Collider>().enabled = true;
	}

	void FixedUpdate () {
			if (!LevelManager.Instance.outerStageBoundaries.bounds.Contains(this.transform.position)) {
					destroyCrate();
			}
			
			if(!isGrounded && !touchedPlayer){
				moveCrate();
				this.transform.Rotate(this.transform.forward * 200 * Time.fixedDeltaTime);
				applyGravity();
			}
	}

	void applyGravity(){
		if (!isGrounded) {
			// Gravity grows by gravityMultiplier every physics step. With 20 and 1.04, the
			// vertical speed loses 20.8 on the first step and about 21.63 on the next.
			currentGravity *= gravityMultiplier;
			currentYSpeed -= currentGravity;
		}
	}

	void moveCrate(){
		// Vertical movement is moveDirection.y times currentYSpeed. With a y of 1, the crate rises
		// at ySpeed and starts falling once gravity drives the speed below zero.
		this.transform.position = new Vector3 (this.transform.position.x + moveDirection.x * currentXSpeed * Time.fixedDeltaTime, this.transform.position.y + moveDirection.y * currentYSpeed * Time.fixedDeltaTime, this.transform.position.z);
	}

	void OnTriggerEnter (Collider coll) {
		if(coll.tag == "wall"){
			moveDirection = new Vector3(moveDirection.x*-1, moveDirection.y, moveDirection.z);
		}
		if(coll.tag == "floor"){
			// The crate sits 20 units above the floor's top and is parented to the floor, so it
			// moves along with it.
			this.transform.position = new Vector3(this.transform.position.x, coll.bounds.max.y+20, this.transform.position.z);
			this.transform.parent = coll.transform;
			this.transform.rotation = Quaternion.identity;
			// With destroyOnGround on, the first floor hit breaks the crate. With it off, the
			// first two hits bounce it at twice ySpeed and the third parks it and starts the
			// timer.
			if(bounceCounter < 2){
				if(destroyOnGround){
					isGrounded = true;
					currentYSpeed = 0;
					destroyCrate();
				} else {
					currentYSpeed = Mathf.Abs(ySpeed*2.0f);
					bounceCounter++;
				}
			} else {
				StartCoroutine(startSelfDestructTimer());
				isGrounded = true;
				currentYSpeed = 0;
			}
		}
		if(coll.tag == "Player"){
			touchedPlayer = true;
			currentYSpeed = 0;
			currentXSpeed = 0;
			destroyCrate();
			HarryController harry = coll.GetComponent<HarryController>();
			harry.currentPunishPower = currentPunishType;
			harry.setPunishIcon();
			UIManager.Instance.setPunishIcon(harry);
		}
	}
	
	void OnTriggerStay (Collider coll) {
		if(coll.tag == "Player"){
			// Only a parked crate is collected here; a crate that is still moving is handled in
			// OnTriggerEnter.
			if(isGrounded){
				destroyCrate();
				HarryController harry = coll.GetComponent<HarryController>();
				harry.currentPunishPower = currentPunishType;
				harry.setPunishIcon();
				UIManager.Instance.setPunishIcon(harry);
			}
		}
	}

	/// <summary>
	/// Shows the circle and only the icon whose object name matches the punish type's enum name.
	/// </summary>
	void showIcons(){
		weaponCircleObj.SetActive (true);
		foreach (GameObject icon in allIcons) {
				icon.SetActive(false);
				if(icon.name == currentPunishType.ToString()){
				icon.SetActive(true);
				}
		}
	}

	void hideIcons(){
		weaponCircleObj.SetActive (false);
		foreach (GameObject icon in allIcons) {
			icon.SetActive(false);
		}
	}

	public void destroyCrate(){
		this.GetComponent<Collider>().enabled = false;
		crateDustObj.SetActive (false);
		SpriteHelper.playClip (crateAnimator, "Punishment_Crate_Destroy");
		// This cancels the collider timer and the self-destruct countdown, so neither can turn the
		// collider back on or call destroyCrate again during the break clip.
		StopAllCoroutines();
		crateAnimator.Sprite.color = crateColorShift;
		crateAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			PathologicalGames.PoolManager.Pools ["scientists"].Despawn (this.transform);
			crateAnimator.AnimationCompleted = null;
		};
	}

	IEnumerator startSelfDestructTimer(){
		yield return new WaitForSeconds (selfDestructAfter);

		StartCoroutine (SpriteHelper.blinkSpriteValue (crateAnimator, 2f, 0.2f, 0.05f, crateColorShift, new Color(1,1,1,1)));
		if (!this.GetComponent<Collider>().enabled) {
			crateAnimator.Sprite.color = crateColorShift;
		}
		// The coroutine waits two seconds after starting the blink, then restores the tint before
		// breaking the crate.
		yield return new WaitForSeconds (2f);
		crateAnimator.Sprite.color = crateColorShift;
		destroyCrate ();
		
	}
}
