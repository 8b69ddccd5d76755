/*
 * Moves a bouncing enemy bullet by hand each physics step: first horizontal motion from xDir and
 * xSpeed, then gravity, then vertical motion from currentYSpeed. Every part is scaled by
 * shockSpeedMult times bounceSpeedMult. Trigger contacts with walls, floor, roof and bullets
 * redirect it, and each bounce asks the EnemyBullet_Settings_Base on the same object to play a
 * matching clip. EnemyBullet_Settings_Base.Initialize supplies moveDirection and the stage before
 * setInitialMoveDirection turns them into xDir and currentYSpeed. After the first ground bounce
 * that call no longer changes them.
 */
using UnityEngine;

public class EnemyBullet_Move_Base : MonoBehaviour {

	// everything regarding the moving, including bouncing
	
	#region global Vars
	[HideInInspector] public SettingsManager gsmScript;
	[HideInInspector] public float currentYSpeed;
	/// <summary>
	/// Once true, through a ground bounce or a split, setInitialMoveDirection leaves the current
	/// velocity alone; OnSpawned clears it.
	/// </summary>
	[HideInInspector] public bool hasBounced;
	
	[HideInInspector] public Vector3 moveDirection;
	[HideInInspector] public EnemyBullet_Settings_Base enemyScript;
	#endregion
	
	#region xySettings
	/// <summary>
	/// Added to currentYSpeed once per physics step, not per second, so a negative value pulls
	/// down.
	/// </summary>
	public float gravity = -20f; 
		
	
	/// <summary>
	/// The sign gives the direction; head-hit and split multipliers can leave magnitudes other than
	/// 1, which then scale horizontal speed.
	/// </summary>
	[HideInInspector] public float xDir = 1f;
	[HideInInspector] public float xSpeed = 500f;
	[HideInInspector] public float ySpeed=  500f;

	[HideInInspector] public float holdEnemyAtGroundFor = 0.3f;

	public float liftUpPowerDirectHit;
	public float xMultiplierDirectHit;
	
	public float liftUpPowerSplit;
	public float xMultiplierSplit;
	
	/// <summary>
	/// Multiplied with bounceSpeedMult; destroyEnemy sets bounceSpeedMult to 0, which stops both
	/// movement and gravity.
	/// </summary>
	[HideInInspector] public float shockSpeedMult = 1;
	[HideInInspector] public float bounceSpeedMult=1;
	
	//stage settings
	public float stage1xSpeed;
	public float stage1ySpeed;
	public float stage2xSpeed;
	public float stage2ySpeed;
	public float stage3xSpeed;
	public float stage3ySpeed;
	public float stage4xSpeed;
	public float stage4ySpeed;
	#endregion
	
    /// <summary>
    /// Pooled objects are reused, so the bounce flag is cleared to let the next Initialize set a
    /// fresh launch velocity.
    /// </summary>
    private void OnSpawned(){
		hasBounced = false;
		setInitialMoveDirection();
	}


	void Awake(){
        gsmScript = GameObject.Find("_SettingsManager").GetComponent<SettingsManager>();
		enemyScript = GetComponent<EnemyBullet_Settings_Base>();
    }
 
   /// <summary>
   /// Start runs only once per instance; later reuses get their direction from OnSpawned and
   /// Initialize.
   /// </summary>
   void Start () {
		setInitialMoveDirection();
   	}
	

    /// <summary>
    /// Gravity is applied between the two moves, so the vertical move in a step already uses that
    /// step's updated speed.
    /// </summary>
    void FixedUpdate () {
        moveAlongX();
        calcGravity();
        moveAlongY();
    }


    //switch stage
    public void setStageSettings(int currentStage){
	// Stages other than 1–4 leave xSpeed and ySpeed at their previous values.
	switch (currentStage) {
		case 4:
			xSpeed = stage4xSpeed;
			ySpeed = stage4ySpeed;
			break;
		case 3: 
			xSpeed = stage3xSpeed;
			ySpeed = stage3ySpeed;
			break;
		case 2: 
			xSpeed = stage2xSpeed;
			ySpeed = stage2ySpeed;
			break;
		case 1: 
			xSpeed = stage1xSpeed;
			ySpeed = stage1ySpeed;
			break;
		}
}

    //sets the projectile direction
    public void setInitialMoveDirection(){
        if (!hasBounced) {
            // For example, ySpeed 500 and moveDirection.y 1 give an upward speed of 500.
            currentYSpeed = ySpeed * moveDirection.y;
            xDir = moveDirection.x;
        }
    }

    //get the current speed multiplier
    private float getSpeedMultiplier(){
        return shockSpeedMult * bounceSpeedMult;
    }

    //move along x-axis
    private void moveAlongX(){
        // Inside FixedUpdate, Time.deltaTime returns the fixed step: with xDir -1, xSpeed 500, a
        // step of 0.02 and multiplier 1, the bullet moves 10 units left per step.
        gameObject.transform.position =
            new Vector3(gameObject.transform.position.x +  xDir * xSpeed * Time.deltaTime * getSpeedMultiplier(),
                     gameObject.transform.position.y,
                     gameObject.transform.position.z);
    }

    //move along y-axis
    private void moveAlongY(){
        gameObject.transform.position =
            new Vector3(gameObject.transform.position.x,
                        gameObject.transform.position.y + currentYSpeed * Time.deltaTime * getSpeedMultiplier(),
                     gameObject.transform.position.z);
     }

    //calculate gravity
	private void calcGravity(){
        currentYSpeed += gravity*getSpeedMultiplier() ;
        // Falling speed is capped at twice ySpeed: with ySpeed 500, currentYSpeed never goes below
        // -1000.
        if (currentYSpeed <= -(ySpeed * 2)) {
             currentYSpeed = -(ySpeed * 2);
        }
    }
	
	//----------------
    private void OnTriggerStay(Collider coll) {
        // Repeating the roof bounce on every step while overlapping keeps the bullet heading down
        // instead of getting stuck pushing into the ceiling.
        if (coll.tag == "roof") {  
                bounceOffRoof();
        }
     }

    //when enemy hits the ground
    public virtual void OnTriggerEnter(Collider coll) {

        if (coll.tag == "wall") {
            bounceOffWall();
        }

        if (coll.tag == "floor") {
                // A floor bounce always restores the stage's full ySpeed upward, however fast the
                // bullet fell.
                bounceOffGround(ySpeed);
        }

        if (coll.tag == "roof") {
                bounceOffRoof();
        }

        if (coll.tag == "bullet") {
                bounceOffBullet();
        }
    }
	
	#region bounce off
		public virtual void bounceOffBullet(){
			// A bullet contact counts as a full-strength head hit.
			liftUpEnemy("HeadHit",1); //upwards
		}

		//enemy bounces on ground
		public void bounceOffGround(float bounceForce){
			// Normalises xDir to ±1 after any multipliers: 1.8 becomes 1, -0.45 becomes -1, and 0
			// becomes -1 because the second check no longer matches.
			if (xDir <= 0) {
					xDir = -1;
			}
            if (xDir >= 0) {
                    xDir = 1;
            }

			currentYSpeed = bounceForce;
			
			hasBounced = true;
			
			enemyScript.setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyIsBouncingOnGround);
		}
	
		
		
		//enemy reverses its x direction on harry, if freeze is OFF
		public void bounceOffHarry(){
			// While freeze is on, touching the player leaves the direction unchanged.
			if(!LevelManager.Instance.freezeIsOn){
				xDir*= -1; 
			}
		}
	
		//enemy bounces on wall (changes the x direction)
		public void bounceOffWall(){
			xDir *= -1; 
			enemyScript.setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyIsBouncingOnWall);
		}

		//enemy bounces on roof (from the ceiling down to the ground)
		public void bounceOffRoof(){
			// For example, ySpeed 500 gives a downward speed of 100.
			currentYSpeed = - (ySpeed * 0.2f);
			enemyScript.setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyIsBouncingOnRoof);
		}

		//enemy bounces on bullet - lifts up the enemy
		public void liftUpEnemy(string liftUpMode, float yMultiplier = 1){
			
			// Modes other than "HeadHit" and "split" change nothing. Because xDir is multiplied,
			// repeated hits compound until a ground bounce resets it to ±1.
			if (liftUpMode == "HeadHit"){
					xDir *= xMultiplierDirectHit; 
					currentYSpeed = liftUpPowerDirectHit * yMultiplier;
			}
			
			if (liftUpMode == "split"){
				xDir *= xMultiplierSplit;
				currentYSpeed = liftUpPowerSplit * yMultiplier;
			}
		}
		#endregion
}
