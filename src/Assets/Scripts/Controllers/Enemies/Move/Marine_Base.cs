/*
 * Base class for marine characters. It finds the player's controller and movement scripts, starts
 * the child state machine in initialize, and maps animStates to tk2d sprite clips. The death, hit
 * and squash clips use one-shot AnimationCompleted callbacks that clear themselves, and both death
 * clips end by despawning the marine into the "scientists" pool. Update switches the state machine
 * to the dead state once when the top is touched. Damage counts only while the state machine is in
 * the running-with-Harry state.
 */
using UnityEngine;

public class Marine_Base : MonoBehaviour {

	[HideInInspector]
	public GameObject harryObj;
	[HideInInspector]
	public HarryController harryCtrlScript;
	[HideInInspector]
	public HarryMovement harryMoveScript;
	[HideInInspector]
	public FSM_StateManager fsmManager;
	
	public tk2dUISpriteAnimator mainAnimator;
	public Transform meatChunkCreator;

	[HideInInspector]
	public spawnModes currentSpawnMode;
	[HideInInspector]
	public animStates currentAnimState;
	[HideInInspector]
	public int currentOffsetMultiplier = 0;
	[HideInInspector]
	public Transform origParentTrans;
	[HideInInspector]
	public SplineExtension mainCurve;
	public CheckCharacterCollisions charCollScript;
	[HideInInspector]
	public bool isDropping;
	[HideInInspector]
	public float currentYSpeed;
	[HideInInspector]
	public bool isDead;
	[HideInInspector]
	public bool canFire;
	[HideInInspector]
	public FSM_GameState unFrozenState;

	[HideInInspector]
	public EnemyMain_Settings_Base attachedAcidSpitterScript;

	/// <summary>
	/// Copied from LevelManager in Start and lowered only by updateHealth.
	/// </summary>
	float currentEnergyLevel;

    public ScientistTarget targetScript;

	public enum spawnModes{
		runningIn,
		flyingIn
	}

    

	public enum animStates{
		isRunning,
		isHacking,
		isGrabbed,
		isDropping,
		isLanded,
		isPullingOutGun,
		isAimIdle,
		isStandingAndShooting,
		isRunningAndShooting,
		isRunningWithGun,
		isDead,
		isFlying,
		isHit,
		isSquashed,
		isFalling,
		isLandedFromFall
	};

	void Awake(){
		// The state machine sits on a child object and stays disabled until initialize turns it
		// on.
		fsmManager = GetComponentInChildren<FSM_StateManager>();

	}

    
	void Start(){
        currentEnergyLevel = LevelManager.Instance.marineEnergyLevel;
		harryObj = GameObject.FindGameObjectWithTag("Player");
		harryCtrlScript = harryObj.GetComponent<HarryController>();
		harryMoveScript = harryObj.GetComponent<HarryMovement>();
		origParentTrans = transform.parent;
	}

	/// <summary>
	/// The base version only stores the spawn mode and enables the state machine; it does not use
	/// inputCurve or inputDirection.
	/// </summary>
	public virtual void initialize(spawnModes inputSpawnMode, SplineExtension inputCurve = null, Vector3 inputDirection = new Vector3() ){
		currentSpawnMode = inputSpawnMode;
		fsmManager.enabled = true;
	}

	void Update(){
		// The isDead guard stops the state change from repeating every frame while the collision
		// state stays touchedTop.
		if(charCollScript.currentCollState == CheckCharacterCollisions.charCollStates.touchedTop && !isDead){
			isDead = true;
			fsmManager.changeState<State_Marine_isDead>();
		}
	}

	public void setAnimState(animStates inputAnimState){

		switch(inputAnimState){
			case animStates.isRunning:
                // Doesn't interrupt a playing Hit clip; when Hit finishes, its callback switches
                // to aim idle instead.
                if (!mainAnimator.IsPlaying("Hit")) {
                    SpriteHelper.playClip(mainAnimator, "Run");
                }
				break;

			case animStates.isHacking:
                    SpriteHelper.playClip(mainAnimator, "Hacking_Wall");
				break;

            case animStates.isPullingOutGun:
                SpriteHelper.playClip(mainAnimator, "PullOut_Gun");
                break;

			case animStates.isRunningWithGun:
				if(!mainAnimator.IsPlaying("Hit")){
                    SpriteHelper.playClip(mainAnimator, "Run");
                }
				break;
			case animStates.isAimIdle:
				if(!mainAnimator.IsPlaying("Hit")){
                    SpriteHelper.playClip(mainAnimator, "Idle");
                }
				break;

			case animStates.isStandingAndShooting:
				if(!mainAnimator.IsPlaying("Hit")){
                    SpriteHelper.playClip(mainAnimator, "IdleShoot");
                }
				break;

            case animStates.isRunningAndShooting:
                if (!mainAnimator.IsPlaying("Hit")) {
                    SpriteHelper.playClip(mainAnimator, "Run_Shoot");
                }
				break;

			case animStates.isDead:
				SpriteHelper.playClip(mainAnimator, "Die");
                // The callback clears itself, so later clips on the same animator don't trigger
                // another despawn.
                mainAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) { 
					destroyMarine();
                    mainAnimator.AnimationCompleted = null;
				};
				break;

			case animStates.isFlying:
                SpriteHelper.playClip(mainAnimator, "Flying");
				break;

			case animStates.isDropping:
                SpriteHelper.playClip(mainAnimator, "Falling");
				break;

			case animStates.isLanded:
                SpriteHelper.playClip(mainAnimator, "Landing");
				break;

			case animStates.isGrabbed:
                SpriteHelper.playClip(mainAnimator, "Choke");
				break;

			case animStates.isHit:
                SpriteHelper.playClip(mainAnimator, "Hit");
                // Tints the sprite white during the hit clip; the callback then sets it back to
                // black and returns to aim idle.
                mainAnimator.Sprite.color = new Color(1f, 1f, 1f, 1f);
                mainAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
                    mainAnimator.Sprite.color = new Color(0f,0f,0f,1f);
					setAnimState(Marine_Base.animStates.isAimIdle);
                    mainAnimator.AnimationCompleted = null;
				};
				break;

			case animStates.isSquashed:
                SpriteHelper.playClip(mainAnimator, "Squash_Death");
                mainAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
					destroyMarine();
                    mainAnimator.AnimationCompleted = null;

				};
				break;

            case animStates.isFalling:
                print("MARINE: now playing fallingOFF");
                SpriteHelper.playClip(mainAnimator, "FallingOff");
                break;

            case animStates.isLandedFromFall:
                SpriteHelper.playClip(mainAnimator, "LandingFromFall");
                break;
		
		}
	}

	public void updateHealth(float damageInput){

		// Damage in any other state is ignored entirely.
		if(fsmManager.currentState.GetType() == typeof(State_Marine_isRunningWithHarry)){
			currentEnergyLevel -= damageInput;

			// Example: with energy 3 and damage 1 per hit, the first two hits play the hit
			// reaction and the third drops energy to 0 and kills the marine.
			if(currentEnergyLevel <= 0){
				fsmManager.changeState<State_Marine_isDead>();
			}else{

				setAnimState(animStates.isHit);
			}
		}
	}

	public void destroyMarine(){
		PathologicalGames.PoolManager.Pools["scientists"].Despawn(this.transform);
	}

	public float getDistToGround(){

		string[] layerMasks = {"platform", "floor"};
		// The ray starts 5 units above the pivot and points down at the platform and floor layers,
		// so ground level with the pivot is still hit. The result is the distance from the pivot
		// to the hit point.
		RaycastHit rayHit =	RayHelper.getClosestRayHit(new Vector3(transform.position.x, transform.position.y + 5f, transform.position.z), Vector3.down , layerMasks);

		return (rayHit.point - transform.position).magnitude;
	}

	public void applyGravity(){
		// Downward speed grows by gravity each second and is subtracted from y, so positive
		// gravity pulls the marine down. currentYSpeed keeps growing; it is not reset here.
		currentYSpeed += harryMoveScript.gravity * Time.deltaTime;

		transform.position = new Vector3(transform.position.x, transform.position.y - currentYSpeed * Time.deltaTime , transform.position.z);
	}

	public void getOffsetMultiplier(){
		// Numbers every attached marine 1, 2, 3 and so on in list order and writes the number into
		// each marine, not just into this one.
		int numTemp = 1;
		foreach(Marine_Base otherMarineScriptForMove in harryCtrlScript.allAttachedMarineScripts){
			otherMarineScriptForMove.currentOffsetMultiplier = numTemp;
			numTemp += 1;
		}
	}
}
