/*
 * Flings a loose head once isCaptivated is set: each physics step it spins, drifts sideways and
 * rises or falls under growing gravity, until hasHitGround stops it. A bullet resets its upward
 * speed and kicks it away from the shot. The floor snaps it onto the ground, clears its rotation
 * and disables a hover script.
 */
using UnityEngine;

public class EnemyMain_Move_LaserSpitterHead : MonoBehaviour {

	public	float	gravity			=	20.0f;
	public	float	ySpeed			=	50.0f;
	
	public	float	bulletLiftUp	=	100.0f;
	
	public	float	headRotSpeed	=	-100.0f;

	public	bool	canSideKick		=	true;
	public	float	sideKickPower	=	50;

	[HideInInspector]
	public	bool	isCaptivated	=	false;
	[HideInInspector]
	public	bool	hasHitGround	=	false;

	private	float	maxSpeed		=	3000f;
	private	float	currentYSpeed;
	
	private	SphereCollider	sphereCollider;

	private	float			tParam;
	private	float			currentSideKickDir;
	
	private	void	Awake(){
		sphereCollider		=	GetComponent<SphereCollider>();
	}
	
	void	Start () {
	}
	
	/// <summary>
	/// Resets per-spawn state so a reused head starts unkicked and with full upward speed.
	/// </summary>
	private	void	OnSpawned(){
		currentSideKickDir	=	0;
		tParam				=	0;
		currentYSpeed		=	ySpeed;
		hasHitGround		=	false;
		isCaptivated		=	false;
	}
	
	
	void	FixedUpdate () {
		if(isCaptivated && !hasHitGround){
			moveHead();
			applyGravity();
		}
	}
	

	private	void	moveHead(){
		if(!hasHitGround){
			// The spin rate scales with tParam, so the head turns faster the longer it falls.
			transform.RotateAround(transform.TransformPoint(sphereCollider.center), Vector3.forward, headRotSpeed * (tParam * 2.0f) * Time.deltaTime);

			transform.position	=	new Vector3(transform.position.x + sideKickPower*currentSideKickDir*Time.deltaTime, transform.position.y + currentYSpeed*Time.deltaTime, transform.position.z);
		}
	}
	
	private	void	applyGravity(){
		// Lerp clamps tParam, so emphasizer climbs from 1 to 3 over about 1.25 seconds. The drop
		// is per step and not scaled by time, so with gravity 20 the speed then falls by 60 every
		// step.
		tParam				+=	Time.deltaTime * 0.8f;
		float	emphasizer	=	Mathf.Lerp(1.0f, 3.0f, tParam);
		currentYSpeed 		-=	gravity * emphasizer;


		if(Mathf.Abs(currentYSpeed) > maxSpeed){
			if(currentYSpeed < 0){
				currentYSpeed = -maxSpeed;
			} else {
				currentYSpeed = maxSpeed;
			}
		}
	}



	private	void	OnTriggerEnter(Collider	coll){
		if(coll.tag == "bullet"){
			currentYSpeed	=	bulletLiftUp;
			if(canSideKick){
				// A bullet at exactly the same x keeps the previous kick direction.
				if(coll.transform.position.x < transform.position.x){
					currentSideKickDir	=	1;
				}
				if(coll.transform.position.x > transform.position.x){
					currentSideKickDir	=	-1;
				}
			}
		}
		
		if(coll.tag == "floor"){
			// Casts down from 400 units above so the head lands on the floor surface.
			transform.position		=	RayHelper.getRayHitPos(new Vector3(transform.position.x, transform.position.y+400, transform.position.z), Vector3.down, "floor");
			transform.eulerAngles	=	new Vector3(0, 0, 0);
			hasHitGround			=	true;

			EnemyMain_Move_GenHover[]	tempGenHover	=	gameObject.GetComponentsInChildren<EnemyMain_Move_GenHover>();
			if(tempGenHover != null && tempGenHover.Length > 0){
				tempGenHover[0].enabled	=	false;
			}
		}
	}
}
