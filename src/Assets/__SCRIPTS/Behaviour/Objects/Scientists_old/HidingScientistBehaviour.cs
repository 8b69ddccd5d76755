/*
 * Self-contained scientist with its own small state enum. It runs toward a hiding spot, can be
 * grabbed by a tongue head and carried, falls when dropped, lands on the floor, and then runs
 * again. setState is the one place that picks the clip for a state and records it. Update moves
 * the scientist only while grabbed or dropping. A floor trigger hit during the drop snaps it onto
 * the floor and leads to the landed clip, which then restarts running.
 */
using UnityEngine;

public class HidingScientistBehaviour : MonoBehaviour {
	
	public GameObject meatChunkCreator;

	public enum states{isRunning, isHiding, isGrabbed, isDropping, isLanded }
	
	[HideInInspector]
	public states currentState;
	[HideInInspector]
	public Vector3 targetPos;
	[HideInInspector]
	public Transform currentTongueHead;
	[HideInInspector]
	public bool isCaptured;
	
	private tk2dSpriteAnimator animator;
	private Transform tongueHeadTrans;
	
	public float runningSpeed = 500;
	/// <summary>
	/// Vertical drop speed in units per second, lowered by gravity once per frame while dropping.
	/// </summary>
	private float ySpeed = 300;
	private float gravity = 20;
	
	void Awake(){
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	/// <summary>
	/// Puts the scientist at a random x between 450 and 50 units left of Harry, keeping its y and
	/// z, and stores the hiding target.
	/// </summary>
	public void initialze(Transform inputTargetPos){
		
		Vector3 harryPos = SettingsManager.Instance.harryTrans.position;
		float randomX = UnityEngine.Random.Range(harryPos.x -450, harryPos.x -50);

		transform.position = new Vector3(randomX, transform.position.y, transform.position.z);
		targetPos = inputTargetPos.position;

		startRunningToHidingSpot();
	}
	
	void Update(){
		if(currentState == states.isGrabbed){
			// While grabbed it hangs 180 units below the tongue head and follows it every frame.
			transform.position = new Vector3(tongueHeadTrans.position.x, tongueHeadTrans.position.y - 180, tongueHeadTrans.position.z);
		}
		
		if(currentState == states.isDropping){
			applyDropMotion();
		}
	}
	
	/// <summary>
	/// Gravity is taken off once per frame, not per second, so the fall depends on frame rate.
	/// Starting at 300, ySpeed reaches 0 after 15 frames and then turns downward.
	/// </summary>
	private void applyDropMotion(){
		ySpeed -= gravity;
		transform.position = new Vector3(transform.position.x, transform.position.y + ySpeed * Time.deltaTime, transform.position.z);
	}
	
	private void startRunningToHidingSpot(){
		
		if(transform.position.x < targetPos.x){
			animator.Sprite.scale = new Vector3(1, 1, 1);
		}else{
			animator.Sprite.scale = new Vector3(-1, 1, 1);
		}

		setState(states.isRunning);
	}
	
	public void startHanging(Transform inputTongueHeadTrans){
		tongueHeadTrans = inputTongueHeadTrans;
		
		setState(states.isGrabbed);
	}
	
	public void killScientist(){
		
		// The meat effect is optional and is skipped when no creator is assigned. The scientist
		// itself always goes back to the "scientists" pool.
		if(meatChunkCreator != null){
			PathologicalGames.PoolManager.Pools["effects"].Spawn(meatChunkCreator.transform, transform.position, Quaternion.identity);
		}
		
		PathologicalGames.PoolManager.Pools["scientists"].Despawn(transform);
	}
	
	public void dropScientist(){
		// Only a grabbed scientist can be dropped. In any other state nothing happens, including
		// the change to isCaptured.
		if(currentState == states.isGrabbed){
			isCaptured = false;
			setState(states.isDropping);
		}
	}
	
	public void setState(states newState){
		
		switch(newState){
			
		case HidingScientistBehaviour.states.isDropping:
			SpriteHelper.playClip(animator, "Falling");
			break;
			
		case HidingScientistBehaviour.states.isRunning:
			SpriteHelper.playClip(animator, "Run");
			break;
			
		case HidingScientistBehaviour.states.isHiding:
			SpriteHelper.playClip(animator, "Hide");
			break;
			
		case HidingScientistBehaviour.states.isGrabbed:
			SpriteHelper.playClip(animator, "Choke");
			break;
			
		case HidingScientistBehaviour.states.isLanded:
			SpriteHelper.playClip(animator, "LandingSpider");
			
			// When the landing clip ends the scientist starts running again, and the callback
			// removes itself so that later clips do not trigger it.
			animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
				
				startRunningToHidingSpot();
				animator.AnimationCompleted = null;
			};
			
			break;
		}
		
		// The state is recorded after the clip is chosen, so currentState still holds the old
		// state inside the switch.
		currentState = newState;
	}
	
	void OnTriggerEnter(Collider coll){
		if(coll.tag == "floor"){
			if(currentState == states.isDropping){
				// A ray is cast down from 250 units above the scientist to place it exactly on the
				// floor surface before landing.
				transform.position = RayHelper.getRayHitPos(new Vector3(transform.position.x, transform.position.y + 250, transform.position.z), Vector3.down, "floor");
				setState(states.isLanded);
			}
		}
	}

}
