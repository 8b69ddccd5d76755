/*
 * Base component for a pooled scientist. It finds its child state machine in Awake and records its
 * parent in Start, and initialize stores the spawn mode and enables the state machine.
 * setAnimState maps each animation state to a clip name, getEmptyTarget takes the first free spot
 * tagged "scientistTarget", and destroyScientist returns the object to the "scientists" pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scientist_Base : MonoBehaviour {

	[HideInInspector]
	public FSM_StateManager fsmManager;

	public tk2dSpriteAnimator mainAnimator;
	public GameObject shadowObj;
	/// <summary>
	/// Empty by default, so turnOffHelpSigns does nothing when no signs are assigned.
	/// </summary>
	public GameObject[] allHelpSigns = new GameObject[0];

	public List<AudioSource> audioAllScreamSounds;
	public AudioSource audioScientistAlarm;
	public AudioSource cupThrowSFX;

	public float diskThrowRateMin = 2.0f;
	public float diskThrowRateMax = 4.0f;

	[HideInInspector]
	public spawnModes currentSpawnMode;
	[HideInInspector]
	public Transform origParentTrans;
	[HideInInspector]
	public bool isDropping;

	public ScientistTarget targetScript;

	public enum spawnModes{
		runningIn,
		foreground
	}

	public enum animStates{
		isRunning,
		isWaiting,
		isHacking,
		isGrabbed,
		isDropping,
		isLanded,
		isCheering,
		isCrying,
		isDying,
		isDead,
		isThumbsUp,
		isThrowing,
		isHiding
	};

	void Awake(){
		fsmManager = GetComponentInChildren<FSM_StateManager>();
	}

	void Start(){
		origParentTrans = transform.parent;
	}

	/// <summary>
	/// The base version ignores inputCurve and inputDirection.
	/// </summary>
	public virtual void initialize(spawnModes inputSpawnMode, SplineExtension inputCurve = null, Vector3 inputDirection = new Vector3() ){
		currentSpawnMode = inputSpawnMode;
		fsmManager.enabled = true;
	}

	public void setAnimState(animStates inputAnimState){

		// Each of the 13 states plays one clip by name; any other value plays nothing.
		switch(inputAnimState){
			case animStates.isRunning:
				SpriteHelper.playClip(mainAnimator, "Run");
				break;

			case animStates.isWaiting:
				SpriteHelper.playClip(mainAnimator, "Idle");
				break;

			case animStates.isHacking:
				SpriteHelper.playClip(mainAnimator, "Hacking_Wall");
				break;

			case animStates.isGrabbed:
				SpriteHelper.playClip(mainAnimator, "Choke");
				break;

			case animStates.isDropping:
				SpriteHelper.playClip(mainAnimator, "Falling");
				break;

			case animStates.isLanded:
				SpriteHelper.playClip(mainAnimator, "Landing");
				break;

			case animStates.isCheering:
				SpriteHelper.playClip(mainAnimator, "Cheer");
				break;

			case animStates.isCrying:
				SpriteHelper.playClip(mainAnimator, "Cry");
				break;

			case animStates.isDying:
				SpriteHelper.playClip(mainAnimator, "Dying");
				break;

			case animStates.isDead:
				SpriteHelper.playClip(mainAnimator, "Die");
				break;

			case animStates.isThumbsUp:
				SpriteHelper.playClip(mainAnimator, "ThumbsUp");
				break;

			case animStates.isThrowing:
				SpriteHelper.playClip(mainAnimator, "Throw");
				break;

			case animStates.isHiding:
				SpriteHelper.playClip(mainAnimator, "Hiding");
				break;
		}
	}

	// returns a hacking spot no other scientist has taken yet
	public ScientistTarget getEmptyTarget(){
		// Takes the first tagged object whose targetFoundByScientist is false and also stores it
		// in targetScript. This method does not mark the spot as taken, so until something else
		// does, later calls return the same spot.
		GameObject[] allTargetObjs = GameObject.FindGameObjectsWithTag("scientistTarget");

		foreach(GameObject targetObj in allTargetObjs){
			ScientistTarget tempTarget = targetObj.GetComponent<ScientistTarget>();
			if(tempTarget.targetFoundByScientist == false){
				targetScript = tempTarget;
				return tempTarget;
			}
		}

		// Null when every spot is taken or none is tagged; targetScript then keeps its previous
		// value.
		return null;
	}

	public void turnOffHelpSigns(){
		foreach(GameObject helpSign in allHelpSigns){
			helpSign.SetActive(false);
		}
	}

	public void destroyScientist(){
		PathologicalGames.PoolManager.Pools["scientists"].Despawn(this.transform);
	}
}
