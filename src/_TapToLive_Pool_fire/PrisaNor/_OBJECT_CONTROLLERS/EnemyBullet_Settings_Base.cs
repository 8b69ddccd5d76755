/*
 * Runs the life of a pooled enemy bullet: stage-based stats and scale, hit handling, animation
 * clips, splitting into smaller copies and despawning. PoolManager calls OnSpawned, then the
 * spawner calls Initialize with a stage, a direction and an optional lifetime. Bombs are launched
 * with rigidbody force and torque; other types hand their direction and stage speeds to the
 * EnemyBullet_Move_Base on the same object. A bullet contact lowers energyLevel, and at zero or
 * below the enemy either dies outright or splits one stage down through switchToStage.
 * destroyEnemy stops movement, plays the dying clip and despawns the object when that clip ends.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;


	
public class EnemyBullet_Settings_Base : EnemyBullet_Base {
	
	#region global vars
	[HideInInspector] public tk2dSpriteAnimator animator;
	[HideInInspector] public UIManager uiManagerScript;
		
	
	
	
	[HideInInspector] public bool canMove;
	[HideInInspector] public bool bombIsActivated;
		
	[HideInInspector] public EnemyBullet_Move_Base bounceMoveScript;
	[HideInInspector] public Rigidbody rb;
	/// <summary>
	/// Set by bulletHit and cleared only when energy remains, so after a lethal hit further bullet
	/// contacts are ignored until the next spawn.
	/// </summary>
	[HideInInspector] public bool wasHit;
	#endregion
	

	
	#region main settings
		public EnemyBullet_Settings_Base.enemyBulletTypes currentEnemyBulletType;
		
		public GameObject prefab;
		public GameObject healthbarPrefab;
		public GameObject slimeHitPrefab;
		public GameObject airBubblePrefab;
		public GameObject unFreezeEffectsPrefab;
		public GameObject scoreTextPrefab; 
		
		public string _____SETUP_________ = "_________________________";
		//basic settings
		public string ___SETTTINGS_______ ="_________________________";
		
		/// <summary>
		/// Only an enemy at this stage can release an air bubble when it dies.
		/// </summary>
		public int highestStageLevel=4;
		/// <summary>
		/// At this stage, or stage 1, a lethal hit destroys the enemy without splitting.
		/// </summary>
		public int lowestStageLevel=2;
		/// <summary>
		/// In split modes 1, 3 and 4 the spacing divides by one less than this count: 3 children in
		/// mode 1 give an x step of 1.
		/// </summary>
		public int splitBlobsInto=2;
		/// <summary>
		/// When above zero, split children get this currentStage instead of the stage passed to
		/// splitBlob.
		/// </summary>
		public int forceStageLevel = 1; //when spawned by another enemy
		/// <summary>
		/// Mode 4 also exists: it spreads children like mode 1 but gives each a random lift between
		/// 0.5 and 1.
		/// </summary>
		public int splitMode = 1; //! 1 = near, 2 = random, 3 = in row
		
		[HideInInspector] public bool hasAirbubbleInside = false;
		
		//frozen state settings
		[HideInInspector] public bool canFreeze=true;
		
		public string _____STAGE_1_______ = "_________________________";
		public int stage1DamagePower;
		public float stage1EnergyLevel;
		public int stage1ScorePoints;
		
		public string _____STAGE_2_______ = "_________________________";
		public int stage2DamagePower;
		public float stage2EnergyLevel;
		public int stage2ScorePoints;
		
		public string _____STAGE_3_______ = "_________________________";		
		public int stage3DamagePower;
		public float stage3EnergyLevel;
		public int stage3ScorePoints;
		
		public string _____STAGE_4_______ = "_________________________";
		public int stage4DamagePower;
		public float stage4EnergyLevel;
		public int stage4ScorePoints;
		#endregion
		
		
	
	#region freeze events
	public delegate void FreezeEvent();
	#endregion
	
	public enum enemyBulletTypes {acid, fire, bomb, lasergun};
	
	public enum animationStates {enemyIsIdle, 
								 enemyIsBouncingOnGround, enemyIsBouncingOnRoof, enemyIsBouncingOnWall, 
								 enemyIsHit, 
								 enemyIsChoking, enemyIsElectroCute, 
								 enemyIsDying,
								 enemyBombIsActivated, enemyBombExplodeOnGround, enemyBombExplodeInAir
								}
	
	[HideInInspector] public animationStates currentAnimationState;
	

	
	#region unity funcs
	void OnEnable() {
	}
	
	void OnDisable(){
	}
	
	void Awake () {
		animator = GetComponent<tk2dSpriteAnimator>();
		bounceMoveScript = GetComponent<EnemyBullet_Move_Base>();
		uiManagerScript  = Camera.main.GetComponent<UIManager>();
		rb = GetComponent<Rigidbody>();
	}
	#endregion
	
	
	#region called by PoolManager
		/// <summary>
		/// Undoes what destroyEnemy changed, restoring the move multiplier to 1 and re-enabling the
		/// collider. currentStage still holds the previous life's value until Initialize sets it.
		/// </summary>
		public virtual void OnSpawned(){
			//animation
			setAnimationClip(animationStates.enemyIsIdle);
			wasHit=false;
			
			//move-settings
			bounceMoveScript.bounceSpeedMult=1;
		
			GetComponent<Collider>().enabled = true;
			
			setStageSettings();
		} 
		
		//Called by tripperTrail
		public void Initialize(int spawnAtStage, Vector3 moveDirection, float destroyAfter){
			
			
				// The stage is set first so the setStageSettings call below applies matching stats
				// and scale.
				currentStage = spawnAtStage;
				if (currentEnemyBulletType == EnemyBullet_Settings_Base.enemyBulletTypes.bomb) { //if bomb
					// For bombs, X is flipped and halved and Y doubled: (1, 1, 0) becomes (-0.5,
					// 2, 0), then it is multiplied by 2,400,000 as force, plus a random spin about
					// Z of up to ±3,000,000.
					moveDirection = new Vector3(moveDirection.x*-1*0.5f, moveDirection.y*2f, moveDirection.z);
					rb.AddForce(moveDirection * 2400f * 1000);
					float t = Random.Range(-3000f * 1000, 3000f * 1000);
                    rb.AddTorque(Vector3.forward * t);
				} else {
					moveDirection = new Vector3(moveDirection.x*-1, moveDirection.y*1, moveDirection.z); //fix x-direction - handler
					bounceMoveScript.moveDirection = moveDirection;
				
					// Order matters: the stage's ySpeed must be in place before
					// setInitialMoveDirection turns moveDirection.y into a vertical speed.
					bounceMoveScript.setStageSettings (currentStage);
					bounceMoveScript.bounceSpeedMult = 1;
					bounceMoveScript.setInitialMoveDirection();
				}
				setStageSettings();
			// A lifetime of zero or less means no timed death; splitBlob passes 0.
			if(destroyAfter > 0f) {
				StartCoroutine(destroyEnemyAfter(destroyAfter));
			}
			setAnimationClip(animationStates.enemyIsIdle);
			
		}
	
	#endregion
	
	#region basic weapon settings etc.
		//set stage
		public void setStageSettings(){
			// Scale shrinks with stage: 4 gives 1, 3 gives 0.8, 2 gives 0.5, 1 gives 0.4. Any
			// other stage keeps the previous stats and scale.
			switch (currentStage) {
				case 4:  
					transform.localScale = new Vector3(1,1,1);
					
					damagePower = stage4DamagePower;
					energyLevel = stage4EnergyLevel;
					scorePoints = stage4ScorePoints;
					break;
				case 3:  
					transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					
					damagePower = stage3DamagePower;
					energyLevel = stage3EnergyLevel;
					scorePoints = stage3ScorePoints;
					break;
				case 2:  
					transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					
					damagePower = stage2DamagePower;
					energyLevel = stage2EnergyLevel;
					scorePoints = stage2ScorePoints;
					break;
				case 1: 
					transform.localScale = new Vector3(0.4f,0.4f,0.4f);
					
					damagePower = stage1DamagePower;
					energyLevel = stage1EnergyLevel;
					scorePoints = stage1ScorePoints;
                    break;
			}
			// In endless mode every kill is worth 1 point, whatever its stage.
			if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
				scorePoints = 1;
			}
		}


		//set the next animation clip, starts the animation
		public virtual void setAnimationClip(animationStates newState){
			
			currentAnimationState = newState;
			
            // States without a case here, such as choking or the bomb states, are only recorded
            // and play no clip.
            switch (currentAnimationState) {
                
				case animationStates.enemyIsIdle:
                    SpriteHelper.playClip(animator, "Acid_Idle");
					animator.PlayFromFrame(1);
                    break;

                case animationStates.enemyIsDying:
                    SpriteHelper.playClip(animator, "Acid_Pop");
					animator.PlayFromFrame(1);
                    break;
					
				case animationStates.enemyIsHit:
                    SpriteHelper.playClip(animator, "Acid_Hit");
					animator.PlayFromFrame(1);
                    // The hit and bounce clips return to idle once they finish.
                    resetAnimToIdle();
                    break;
			
				case animationStates.enemyIsBouncingOnGround:
                    SpriteHelper.playClip(animator, "Acid_Bounce_FloorCeiling");
					animator.PlayFromFrame(1);
					resetAnimToIdle();
                    break;
	
				case animationStates.enemyIsBouncingOnRoof:
                    SpriteHelper.playClip(animator, "Acid_Bounce_FloorCeiling");
					animator.PlayFromFrame(1);
					resetAnimToIdle();
                    break;
					
				case animationStates.enemyIsBouncingOnWall:
                    SpriteHelper.playClip(animator, "Acid_Bounce_Wall");
					animator.PlayFromFrame(1);
					resetAnimToIdle();
                    break;
            }
		}
		
		//plays animation until finished, sets to idle again
		public virtual void resetAnimToIdle(){
			// Only one completion handler exists at a time. This one clears itself after running,
			// and any later call that installs another handler, such as destroyEnemy's despawn
			// handler, replaces it.
			animator.AnimationCompleted = (A_1, A_2) => { 
				
				SpriteHelper.playClip(animator, "Acid_Idle");
				
				currentAnimationState = animationStates.enemyIsIdle;
				
				animator.AnimationCompleted = null;
			};
		}
	#endregion
	
	#region body-hit
		//enemy hit/bullet hit
		public virtual void OnTriggerEnter(Collider collisionObject){
			callBulletHit(collisionObject);
		}
		//activate or deactivate effects
		public virtual void callBulletHit(Collider collisionObject){ 
			// Only objects tagged "bullet" count, and only while no lethal hit is being processed.
			if (collisionObject.tag == "bullet" && !wasHit){
				
				BulletBehaviour bulletScript = collisionObject.GetComponent<BulletBehaviour>();
				// Only acid and bomb types take damage here; fire and lasergun bullets pass
				// through this check untouched.
				if (currentEnemyBulletType == EnemyBullet_Settings_Base.enemyBulletTypes.acid || currentEnemyBulletType == EnemyBullet_Settings_Base.enemyBulletTypes.bomb) {
					
					// The damage is subtracted here; updateEnergyLevel only reads the result.
					energyLevel -= bulletScript.damagePower;
					
					SettingsManager.Instance.bulletsHeadHitEnemy++;

					bulletHit(bulletScript.damagePower, false, false, .25f);
				}
			}
		}
		
		public virtual void bulletHit(float damagePower, bool isTrailHit, bool isRailHit, float liftUpMultiplier){
			// Set before the energy check, so it stays true if this hit is lethal.
			wasHit=true;
			
			updateEnergyLevel(damagePower);
		}
		
		public virtual void updateEnergyLevel(float damagePower){
			// For example, energy 3 hit for 5 leaves -2, which is lethal.
			if(energyLevel<=0) {
				updateScore();
			// While freeze is on, the enemy dies whole; otherwise it splits into the next stage
			// down.
			if (LevelManager.Instance.freezeIsOn) {
					destroyEnemy(); 
				} else {
					switchToStage(currentStage); 
				}
			spawnAirBubble();
			} else {
				wasHit=false;
				setAnimationClip(animationStates.enemyIsHit);
			}
		}

		//see if air in air bubble
		public virtual void spawnAirBubble() {
			// The bubble spawns only when a top-stage enemy that carries one dies.
			if (currentStage == highestStageLevel && hasAirbubbleInside) {
				Instantiate(airBubblePrefab, transform.position, transform.rotation);
			}
		}

		//update score
		private void updateScore() {
		}
	#endregion
	
	#region frozen State
	//switch stage on freeze shot
	public virtual void switchToStage(int currentStage){
			// The parameter hides the currentStage field. For example, with lowestStageLevel 2, a
			// stage-3 enemy splits into stage-2 children and is destroyed; those children later
			// die without splitting.
			switch (currentStage) {
				case 4: 
					if (lowestStageLevel == 4) {
						destroyEnemy();
					} else { 
						splitBlob(3);
					}
					destroyEnemy();
					break;
				case 3:  
					if (lowestStageLevel == 3) { 
						destroyEnemy();
					} else {	
						splitBlob(2);
					}
					destroyEnemy();
					break;
				case 2:  
					if (lowestStageLevel == 2) { 
						destroyEnemy();
					} else { 
						splitBlob(1);
					}
					destroyEnemy();
					break;
				case 1: 
					destroyEnemy();
                    break;
			}
	}


	// destroy after time
	public virtual IEnumerator destroyEnemyAfter(float destroyAfter){
			yield return new WaitForSeconds(destroyAfter);
			destroyEnemy();
	}
	
	//destroy enemy
	public virtual void destroyEnemy(){
			// A move multiplier of zero freezes movement and gravity, and the disabled collider
			// stops further trigger events during the dying clip.
			bounceMoveScript.bounceSpeedMult = 0;
			GetComponent<Collider>().enabled = false;
			setAnimationClip(animationStates.enemyIsDying);

			// The object returns to the pool only after the dying clip finishes.
			animator.AnimationCompleted = (A_1, A_2) => {
				PoolManager.Pools["enemies"].Despawn(transform);

				animator.AnimationCompleted = null;
			};
	}

	//destroy air version
	public virtual void destroyInAir(){
	}
	
	//destroy on ground var
	public virtual void destroyOnGround(){
	}
	
	//split the big blob into 2 smaller
	    public virtual void splitBlob(int stageLevel) {
        // For example, mode 1 with 3 children starts at x -1 with a step of 1 and a height change
        // of 0.25 per child.
        float spawnAtX = -1;
        float xPlusValue = 0;
        float multiplierValue = 0.5f;
        float multiplierValueChange = 0;

        if(splitMode == 1 || splitMode == 4) {
            spawnAtX = -1f;
            xPlusValue = 2f / (splitBlobsInto - 1);
            multiplierValueChange = 0.5f / (splitBlobsInto - 1);
        }
        
        if(splitMode == 3) {
            spawnAtX = -1.5f;
            xPlusValue = 1.5f / (splitBlobsInto - 1);
        }
        
        bool onlyOnce = true;
        for (int i = 0; i < splitBlobsInto; i++) {
            EnemyBullet_Settings_Base tempspawned = PoolManager.Pools["enemies"].Spawn(prefab.transform, transform.position, new Quaternion(0, 0, 0, 0)).GetComponent<EnemyBullet_Settings_Base>();
            // Each child is launched with a placeholder direction; the split settings below then
            // overwrite its velocity.
            tempspawned.Initialize(stageLevel, new Vector3(1, 1, 1), 0);
            
            EnemyBullet_Move_Base tempMoveScript = tempspawned.GetComponent<EnemyBullet_Move_Base>();
            tempMoveScript.bounceSpeedMult = 1;
            tempspawned.wasHit = false;
            // Marked as bounced so a later setInitialMoveDirection call, such as Start on a newly
            // created instance, leaves the split velocity alone.
            tempMoveScript.hasBounced = true;
            
            if(forceStageLevel > 0) {
                // forceStageLevel overrides the stage that Initialize just applied.
                tempspawned.currentStage = forceStageLevel;
            } else {
                tempspawned.currentStage = stageLevel;
            }

            if(splitMode == 1 || splitMode == 4) {
                float yValue = 0;

                if(splitMode == 4) {
                    yValue = Random.Range(0.5f,1);
                } else {
                    yValue = multiplierValue;
                }
                
                // With exactly two children in mode 1, both get full lift.
                if(splitMode == 1 && splitBlobsInto == 2) {
                    yValue = 1f;
                }

                tempMoveScript.liftUpEnemy("split", yValue);
                // liftUpEnemy already scaled xDir, but it is overwritten here with the spread
                // position, so the final value is spawnAtX times xMultiplierSplit.
                tempMoveScript.xDir = spawnAtX;
                tempMoveScript.xDir *= tempMoveScript.xMultiplierSplit;

                spawnAtX += xPlusValue;

                // The height step flips sign once at 0.75, so heights rise and then fall: 3
                // children get 0.5, 0.75, 0.5, with x at -1, 0 and 1.
                if(multiplierValue >= 0.75f && onlyOnce) {
                    multiplierValueChange *= -1;
                    onlyOnce = false;
                }
                multiplierValue += multiplierValueChange;

            }
            
            if(splitMode == 2) {
                float yValue = Random.Range(0.5f, 1.2f);
                tempMoveScript.liftUpEnemy("split", yValue);
                
                // The sign left by liftUpEnemy is kept and only the magnitude is randomised; an
                // xDir of exactly zero stays zero.
                if (tempMoveScript.xDir>0) {
                    tempMoveScript.xDir = Random.Range(0.45f,1.8f);
                }
                if (tempMoveScript.xDir<0) {
                    tempMoveScript.xDir = Random.Range(-1.8f,-0.45f);
                }
            }

            
            if(splitMode == 3) {
                tempMoveScript.liftUpEnemy("split", 1);
                // Initialize leaves xDir at -1 and liftUpEnemy scales it by xMultiplierSplit. This
                // line then makes it spawnAtX times xMultiplierSplit: 3 children give -1.5, -0.75
                // and 0 times that multiplier.
                tempMoveScript.xDir = spawnAtX * tempMoveScript.xDir * -1;
                
                spawnAtX += xPlusValue;
            }

        }
	}

	#endregion

}
