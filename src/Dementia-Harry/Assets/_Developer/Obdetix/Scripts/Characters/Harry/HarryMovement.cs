/*
 * Drives Harry's CharacterController: sideways movement at a speed scaled by the level timer and
 * power-ups, downward motion while airborne, and the handling of trigger and collision contacts.
 * Awake caches sibling components and the spawn transform. Update applies falling each frame and,
 * once the target trigger has been touched, runs updateHarryPos for ceiling deaths and wall
 * contact. The public moveCharacter moves Harry only while a box ahead of him is inside the main
 * camera's view. The push methods set pushDirection and then switch the state machine.
 */
using UnityEngine;

public class HarryMovement : MonoBehaviour {

    [HideInInspector]
    public Vector3 moveDirection = new Vector3(1, 0, 0);

    public delegate void MoveEvent();
    /// <summary>
    /// These are static, so they fire for every subscriber regardless of which Harry raised them;
    /// every raise is null-checked because an event with no subscribers is null.
    /// </summary>
    public static event MoveEvent touchedTarget;
    public static event MoveEvent touchedTriggerTalkToScientist;
    public static event MoveEvent touchedTriggerDash;

    [HideInInspector]
    public CheckCharacterCollisions charCollScript;

    [HideInInspector]
    public float currentXSpeed;
    [HideInInspector]
    public float harryDepth = 31f;

    [HideInInspector]
    public bool hasTouchedTargetPos;

    [HideInInspector]
    public CharacterController characterController;

    HarryController harryControllerScript;

    [HideInInspector]
    public bool isAgainstWallBool;

    [HideInInspector]
    public float currentYSpeed;

    [HideInInspector]
    public Vector3 pushDirection;

    public float gravity = 9.6f;

    public float enemyPushSpeed = 200f;
    public float enemyPushTime = 2f;

    [HideInInspector]
    public Transform spawningPos;

    public Transform targetPos;

    Plane[] planes;

    void Awake()
    {
        characterController = GetComponent<CharacterController>();
        harryControllerScript = GetComponent<HarryController>();
        charCollScript = GetComponent<CheckCharacterCollisions>();

        // Needs an object tagged harrySpawnPos in the scene, or reading .transform fails.
        spawningPos = GameObject.FindGameObjectWithTag("harrySpawnPos").transform;
    }

    void Update()
    {
        if (!charCollScript.isGrounded())
        {
            // The fall is scaled by reversedSpeedMultiplier too, so falling speeds up with
            // walking. Example: speed 10, multiplier 2, deltaTime 0.02 gives 0.4 units down.
            characterController.Move(new Vector3(0, -1f, 0) * harryControllerScript.reversedSpeedMultiplier* currentYSpeed * Time.deltaTime);
        }
        if (hasTouchedTargetPos)
        {
            updateHarryPos();
            // The type check stops the falling state from being re-entered on every airborne
            // frame.
            if ((!charCollScript.isGrounded()) && (harryControllerScript.fsmManager.currentState.GetType() != typeof(State_Harry_isFalling)))
            {
                harryControllerScript.fsmManager.changeState<State_Harry_isFalling>();
            }
        }
    }

    public float getDistToGround()
    {
        string[] tagFilter = { "platform", "floor" };
        RaycastHit tempRayHit = RayHelper.getClosestRayHit(new Vector3(transform.position.x, transform.position.y, transform.position.z), Vector3.down, tagFilter);
        // The result is the straight-line distance from Harry's pivot to the hit point found below
        // him.
        Vector3 distVec = tempRayHit.point - transform.position;

        return distVec.magnitude;

    }


    public void moveCharacter(float speedMultiplier = 1)
    {
        //check if time is up
        if ((UIManager.Instance.levelTimeHasFinished)||(harryControllerScript.speedUpPowerupIsOn))
        {
            // With the speed suit and endless speed both active, the multiplier keeps whatever
            // value it already had.
            if((GameManager.Instance.currentHarrySuit!=GameManager.harrySuits.suit_01_speed)|| (!harryControllerScript.activatedEndlessSpeed))
            {
                harryControllerScript.reversedSpeedMultiplier = SettingsManager.Instance.speedUpMultiplier;
            }            
        }
        else
        {
            // Normal play resets the multiplier so a finished boost does not linger.
            harryControllerScript.reversedSpeedMultiplier = 1;
        }


        planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
        Bounds b = harryControllerScript.currentMainAnimator.GetComponent<Renderer>().bounds;
        // The test box keeps the renderer's size but is moved 200 units times the sprite's x
        // scale, so it points the way Harry faces. Example: x 10 with scale -1 gives centre -190.
        // Harry moves only while that box is in view, so he stops at the screen edge.
        b.center = new Vector3(harryControllerScript.transform.position.x + 200 * harryControllerScript.currentMainAnimator.Sprite.scale.x, harryControllerScript.transform.position.y, harryControllerScript.transform.position.z);
        if (GeometryUtility.TestPlanesAABB(planes, b))
        {
            if ((harryControllerScript.speedUpPowerupIsOn)&&(harryControllerScript.activatedEndlessSpeed))
            {
                // Endless speed ignores reversedSpeedMultiplier.
                characterController.Move(moveDirection * currentXSpeed * speedMultiplier * Time.deltaTime);
            }
            else
            {
                // Example: multiplier 2, currentXSpeed 5, speedMultiplier 1 and deltaTime 0.02
                // move Harry 0.2 units along moveDirection.
                characterController.Move(moveDirection * harryControllerScript.reversedSpeedMultiplier * currentXSpeed * speedMultiplier * Time.deltaTime);
            }
            transform.position = new Vector3(transform.position.x, transform.position.y, harryDepth);
        }
        
    }

    public float getCurrentWalkingSpeed()
    {
        // Returns the base walking speed times the weapon's multiplier; an unlisted weapon returns
        // a flat 1, not the base speed.
        switch (harryControllerScript.currentWeaponType)
        {
            
            case HarryController.weaponTypes.machineGun:
                return SettingsManager.Instance.harryWalkingSpeed*SettingsManager.Instance.machineGunWalkSpeedMulti;
            case HarryController.weaponTypes.railGun:
                return SettingsManager.Instance.harryWalkingSpeed * SettingsManager.Instance.railGunWalkSpeedMulti;
            case HarryController.weaponTypes.rocketLauncher:
                return SettingsManager.Instance.harryWalkingSpeed * SettingsManager.Instance.rocketLauncherWalkSpeedMulti;
            case HarryController.weaponTypes.gatlingGun:
                return SettingsManager.Instance.harryWalkingSpeed * SettingsManager.Instance.gatlingGunWalkSpeedMulti;
            case HarryController.weaponTypes.lightningGun:
                return SettingsManager.Instance.harryWalkingSpeed * SettingsManager.Instance.lightningGunWalkSpeedMulti;
            default:
                return 1;
        }
    }

    public void pushHarryToLeft()
    {        
        // pushDirection is set before the state change so it is already in place when the pushed
        // state activates.
        pushDirection = new Vector3(-1, 0f, 0);
        harryControllerScript.fsmManager.changeState<State_Harry_isPushed>();
    }

    public void pushHarryToRight()
    {
        pushDirection = new Vector3(1, 0f, 0);
        harryControllerScript.fsmManager.changeState<State_Harry_isPushed>();
    }
    

    void OnTriggerEnter(Collider coll)
    {
        // Matches by Transform reference, so only that exact object counts.
        if (coll.transform == targetPos)
        {
            if(harryControllerScript.harryIsAnimated)
                    hasTouchedTargetPos = true;
        }


        //for tutorial
        if (coll.transform.gameObject.name == "triggerForDash")
        {
            if (touchedTriggerDash != null)
                touchedTriggerDash();
        }
        if (coll.transform.gameObject.name == "triggerInfrontOfScientist")
        {
            // Harry is put into idle with his gun down before listeners hear about the scientist
            // trigger.
            harryControllerScript.fsmManager.changeState<State_Harry_isIdleWithGunDown>();
            if (touchedTriggerTalkToScientist != null)
                touchedTriggerTalkToScientist();
        }
        //if Load level
        if (coll.transform.gameObject.name == "triggerForTutorialFinished")
        {
            // Finishing the tutorial marks it played, advances and saves the level, clears pause
            // and time scale, then loads loadingUI and lets it activate.
            GameManager.Instance.hasPlayedTutorial = true;
            GameManager.Instance.currentLevelNumber++;
            GameManager.Instance.setNextLevelData();
            GameManager.Instance.saveSettings(1);
            Time.timeScale = 1;
            SettingsManager.Instance.pauseIsOn = false;
            GameManager.Instance.loadLevel("loadingUI", true, true);
            GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;

        }

    }

    void OnCollisionEnter(Collision coll)
    {
        // Ground contact counts as landing only while falling, so touching the floor in other
        // states changes nothing.
        if (harryControllerScript.fsmManager.currentState.GetType() == typeof(State_Harry_isFalling))
        {
            print("touched coll.tag is " + coll.gameObject.tag);
            if (coll.gameObject.tag == "floor"|| coll.gameObject.tag == "platform")
            {

                harryControllerScript.fsmManager.changeState<State_Harry_isLanded>();
            }
        }
    }



    void OnTriggerExit(Collider collisionObject)
    {
        // touchedTarget fires when Harry leaves the leftDoor trigger, not when he enters it.
        if (collisionObject.tag == "leftDoor")
        {
            if (touchedTarget != null)
                touchedTarget();
        }
    }


    public void updateHarryPos()
    {

        // harryIsGameOver makes a ceiling hit take effect only once.
        if ((charCollScript.currentCollState == CheckCharacterCollisions.charCollStates.touchedTop) && (!harryControllerScript.harryIsGameOver))
        {
            if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
            {
                currentXSpeed = 0;
                harryControllerScript.harryIsGameOver = true;
                currentYSpeed = 0;
                harryControllerScript.fsmManager.changeState<State_Harry_isDead>();
                harryControllerScript.playGameOver(null, null);

                if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
                {
                    // Slows time to 0.3 and pauses waves while the win menu coroutine runs.
                    Time.timeScale = 0.3f;
                    EndlessManager.Instance.waveScript.pauseIsOn = true;
                    UIManager_endless winMenu = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
                    StartCoroutine(winMenu.callWinMenuAfter(harryControllerScript));
                }
            }
            if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
            {
                // In two-player games speeds are not zeroed; Harry is electrocuted in elevator
                // levels and otherwise waits to be revived.
                harryControllerScript.harryIsGameOver = true;


                LevelManager.Instance.resetComboCounter(harryControllerScript,true);
                if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.elevator)
                    harryControllerScript.fsmManager.changeState<State_Harry_isElectrocuted>();
                else
                    harryControllerScript.fsmManager.changeState<State_Harry_isWaitingToBeRevived>();
            }
        }


        // Wall contact is not tracked after game over.
        if (!harryControllerScript.harryIsGameOver)
        {

            if ((charCollScript.currentCollState == CheckCharacterCollisions.charCollStates.touchedLeft) || (charCollScript.currentCollState == CheckCharacterCollisions.charCollStates.touchedRight))
            {
                // A side hit while airborne leaves the flag as it was; only a non-side state
                // clears it.
                if (charCollScript.isGrounded())
                {
                    isAgainstWallBool = true;
                }
            }
            else
            {
                isAgainstWallBool = false;
            }


        }
    }

}
