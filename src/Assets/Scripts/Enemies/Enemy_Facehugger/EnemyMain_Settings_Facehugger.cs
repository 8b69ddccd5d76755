/*
 * Holds the tunable values and shared runtime state for a facehugger enemy, plus the helpers its
 * state objects call on each physics step. initialize places the enemy 400 units behind a portal,
 * opposite the portal's up axis. It also turns the state machine off, then turns it and the
 * animator on again after a staggered delay. States set up vertical motion by setting
 * currentYSpeed and then calling setMotionSpeedGraph, which fixes a start height, a target height
 * and a curve; moveAlongY then advances along that curve on every fixed step. Collision callbacks
 * from the base class enter the landing state on ground contact, start a jump attack on hitting a
 * protective bubble, and destroy the enemy on player contact during an attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMain_Settings_Facehugger : EnemyMain_Settings_Base 
{
    /// <summary>
    /// setAnimState maps each value to one clip name; a value outside these five plays nothing.
    /// </summary>
    public enum animStates
    {
        isWalking = 1, isAnticipating = 2, isAttacking = 3, isLanding = 4, isFalling = 5
    }

    [SerializeField]
    public string FACEHUGGERSETTINGS = "FACEHUGGER";
    //Variables Facehugger
    [SerializeField]
    public float xSpeed = 500;
    /// <summary>
    /// Units per second that the walking state moves along the sprite's facing; xSpeed above is the
    /// value that initialize and the walking state copy into currentXSpeed.
    /// </summary>
    [SerializeField]
    public float walkSpeed = 200;

    //Movement Settings
    [SerializeField]
    public float wallSpawnSpeed = 1.5f;
    /// <summary>
    /// roofSpawnSpeed is the raw currentYSpeed for a roof spawn and for the fall after leaving a
    /// side portal, before setMotionSpeedGraph rescales it; wallSpawnSpeed above becomes
    /// currentXSpeed for side spawns.
    /// </summary>
    [SerializeField]
    public float roofSpawnSpeed = 1.5f;
    [SerializeField]
    public float floorSpawnSpeed = 1.5f;

    /// <summary>
    /// startWalkAfterMin and startWalkAfterMax bound the random wait in the landing state's
    /// startWalkAfter coroutine.
    /// </summary>
    [SerializeField]
    public float startWalkAfterMin = 1f;
    [SerializeField]
    public float startWalkAfterMax = 2f;

    /// <summary>
    /// Seconds that the anticipating state's startAttackAfter coroutine waits before choosing
    /// between attacking and walking.
    /// </summary>
    [SerializeField]
    public float anticipateFor = 1f;

    //Attack Settings
    [SerializeField]
    public float attackRange = 300f;

    /// <summary>
    /// The attack apex is this far above the current height, plus a random offset within
    /// attackJumpHeightRange; for example, 300 ± 80 gives 220 to 380, and a jump from a platform
    /// divides that by 2.5.
    /// </summary>
    [SerializeField]
    public float attackJumpHeight = 300;
    [SerializeField]
    public float attackJumpHeightRange = 80;

    /// <summary>
    /// The rise speed of an attack is this value, plus a random offset within attackYSpeedRange;
    /// the fall after the apex uses this value with no random offset.
    /// </summary>
    [SerializeField]
    public float attackYSpeed = 500;
    [SerializeField]
    public float attackYSpeedRange = 100;

    /// <summary>
    /// Forward speed during an attack; the attack state adds a fresh random offset of ±200 to it on
    /// every step.
    /// </summary>
    [SerializeField]
    public float attackXSpeed = 300;

    /// <summary>
    /// Spawned from the "effects" pool on death, unless freeze is on.
    /// </summary>
    [SerializeField]
    public Transform deathPopTrans;

    //SFX sounds
    [SerializeField]
    public AudioSource footstepSFX;
    [SerializeField]
    public AudioSource killHarrySFX;
    [SerializeField]
    public AudioSource landSFX;

    //OTHER SETTINGS FACEHUGGER
    [SerializeField]
    public AnimationCurve roofSpawnGraph;
    [SerializeField]
    public AnimationCurve wallSpawnGraph;
    [SerializeField]
    public AnimationCurve groundSpawnGraph;
    [SerializeField]
    public AnimationCurve bulletHitGraph;
    [SerializeField]
    public AnimationCurve dropPlatformGraph;
    /// <summary>
    /// attackGraphEaseIn shapes the rise to the apex, and attackGraphEaseOut shapes the fall after
    /// it.
    /// </summary>
    [SerializeField]
    public AnimationCurve attackGraphEaseIn;
    [SerializeField]
    public AnimationCurve attackGraphEaseOut;

    /// <summary>
    /// bounceOffGround reacts only while this is true; initialize sets it back to true.
    /// </summary>
    [HideInInspector]
    public bool checkColl = true;
    /// <summary>
    /// Sign factor for moveAlongX, taken from the x of the normalized spawn direction, so it starts
    /// at 0 for a purely vertical spawn; a floor spawn sets it to 1 and puts the direction into the
    /// sign of currentXSpeed.
    /// </summary>
    [HideInInspector]
    public float xDir;

    //Attack / Death settings
    [HideInInspector]
    public bool hadBeenFrozen = true;

    //Movement Settings
    [HideInInspector]
    public float currentLerpValueY;
    /// <summary>
    /// Rate per second at which currentLerpValueY advances; states set a raw value first, and
    /// setMotionSpeedGraph then rescales it by the distance to travel.
    /// </summary>
    [HideInInspector]
    public float currentYSpeed;
    /// <summary>
    /// moveAlongY reads only the y of the source and target positions that setMotionSpeedGraph
    /// captures.
    /// </summary>
    [HideInInspector]
    public Vector3 currentYSourcePos;
    [HideInInspector]
    public Vector3 currentYTargetPos;
    /// <summary>
    /// Maps progress along the current vertical path to the fraction of the distance covered.
    /// </summary>
    [HideInInspector]
    public AnimationCurve currentYGraph;
    /// <summary>
    /// Only the sign counts; setSpriteDir leaves the scale unchanged when this is 0.
    /// </summary>
    [HideInInspector]
    public float spriteLookDir;
    /// <summary>
    /// Spawn direction; the init state classifies a spawn as roof, floor or side from its
    /// components.
    /// </summary>
    [HideInInspector]
    public Vector3 moveDirection;
    [HideInInspector]
    public Transform portalTrans;
    /// <summary>
    /// moveAlongY does nothing while this is true, so the states that hold the enemy on the ground
    /// set it.
    /// </summary>
    [HideInInspector]
    public bool isGrounded;
    [HideInInspector]
    public float currentXSpeed;
    /// <summary>
    /// Set when walking off an edge or when bouncing off a bubble; the attack state then lowers the
    /// jump and speeds it up by 1.5, and clears the flag on exit.
    /// </summary>
    [HideInInspector]
    public bool isJumpingFromPlatform;

    /// <summary>
    /// counter is expected to start at 1, so the first enemy waits only 0.01 s; for example,
    /// waitingTime 0.5 and counter 3 give a delay of 1.01 s.
    /// </summary>
    public void initialize(Vector3 inputSpawnDir, int inputSpriteDir, Transform inputPortal, int counter, float waitingTime)
    {
        freezeAnimator.gameObject.SetActive(false);
        currentLerpValueY = 0;
        animator.Sprite.color = new Color(0, 0, 0, 1);
        checkColl = true;

        // Keeps every state from ticking until startInitAfter turns the state machine back on.
        fsmManagerScript.gameObject.SetActive(false);
        isInsidePortal= true;
        colliderObj.SetActive(true);
        isJumpingFromPlatform = false;
        isGrounded = false;
        spriteLookDir = inputSpriteDir;
        moveDirection = inputSpawnDir;
        xDir = inputSpawnDir.normalized.x;
        portalTrans = inputPortal;
        currentXSpeed = xSpeed;
        hadBeenFrozen = false;

        setSpriteDir();

        // Example: a portal at (100, 500, 0) with up (0, 1, 0) puts the enemy at (100, 100, 0).
        transform.position = new Vector3(portalTrans.position.x + (portalTrans.up.x * -1) * 400, portalTrans.position.y + (portalTrans.up.y * -1) * 400, portalTrans.position.z + (portalTrans.up.z * -1) * 400);

        StartCoroutine(startInitAfter(waitingTime * (counter -1) + 0.01f));
    }

    private IEnumerator startInitAfter(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);
        animator.gameObject.SetActive(true);
        fsmManagerScript.gameObject.SetActive(true);
    }

    public virtual void setAnimState(animStates inputAnimState)
    {
        switch(inputAnimState)
        {
            case animStates.isWalking:
                SpriteHelper.playClip(animator, "Walk");
                break;
            case animStates.isAnticipating:
                SpriteHelper.playClip(animator, "Jump_Anticipation");
                break;
            case animStates.isAttacking:
                SpriteHelper.playClip(animator, "Jump_Attack");
                break;
            case animStates.isLanding:
                SpriteHelper.playClip(animator, "Land");
                break;
            case animStates.isFalling:
                SpriteHelper.playClip(animator, "Fall");
                break;
        }
    }

    /// <summary>
    /// Ignored inside a portal, while checkColl is false, or while already landing, so repeated
    /// contacts don't replay the sound or re-enter landing.
    /// </summary>
    public override void bounceOffGround(Collider coll)
    {
        if (!isInsidePortal && checkColl  && fsmManagerScript.currentState.GetType() != typeof(State_facehugger_isLanding))
        {
            SoundManager.Instance.playSoundSFX(landSFX, false, 0.15f, transform.position);

            isGrounded = true;
            string[] inputTags = { "floor", "platform" };
            // Snaps the enemy to 30 units above the top of the collider and parents it there, so
            // it follows that object's transform.
            Vector3 endPoint = new Vector3(transform.position.x, coll.bounds.max.y + 30, transform.position.z);
            transform.position = endPoint;
            transform.parent = coll.transform;

            fsmManagerScript.changeState<State_facehugger_isLanding>();
        }
    }

    /// <summary>
    /// Casts a ray along the sprite's facing (scale x is ±1) and turns only when the nearest wall
    /// or platform hit is within 150 units.
    /// </summary>
    public override void bounceOffWall(Collider coll)
    {
        if (!isInsidePortal)
        {
            Vector3 direction = new Vector3(animator.Sprite.scale.x, 0f, 0f);
            string[] inputTags = { "wall", "platform"};
            Vector3 closestWallHit = RayHelper.getClosestRayHit(colliderObj.transform.position, direction, inputTags).point;
            float distanceToWall = (closestWallHit - transform.position).magnitude;

            if (distanceToWall < 150)
            {
                if (coll.tag == "wall")
                {
                    // Faces away from the hit point, whatever the previous facing was.
                    if (closestWallHit.x < transform.position.x)
                    {
                        spriteLookDir = 1;
                    }

                    if (closestWallHit.x > transform.position.x)
                    {
                        spriteLookDir = -1;
                    }

                    setSpriteDir();
                }

                if (coll.tag == "platform")
                {
                    // Only platforms with a half-height over 100 (more than 200 tall) turn the
                    // enemy; for them the facing is flipped.
                    if (coll.bounds.extents.y > 100)
                    {
                        spriteLookDir *= -1;

                        setSpriteDir();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Kills the player only in the attack state after the apex, which is when isInAttackMode
    /// becomes true, and only if the player is not invincible; the enemy is then destroyed and
    /// hidden.
    /// </summary>
    public override void bounceOffPlayer(Collider coll)
    {
        HarryController ctrlScript = coll.GetComponent<HarryController>();

        if (fsmManagerScript.currentState.GetType() == typeof(State_facehugger_isAttacking) && isInAttackMode && !ctrlScript.harryIsInvincible)
        {
            destroyEnemy();
            animator.gameObject.SetActive(false);
            SoundManager.Instance.playSoundSFX(killHarrySFX, false, 0, default(Vector3));
        }
    }

    /// <summary>
    /// Only rail gun shots hit, and only while railGunCanHit is true; colliders tagged as
    /// protective bubbles are ignored.
    /// </summary>
    public override void bounceOffBullet(Collider coll)
    {
        if (coll.tag != "protectiveBubble" && !isDead && !isInvincible && !isInsidePortal)
        {
            HarryController ctrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);

            if (ctrlScript.currentWeaponType == HarryController.weaponTypes.railGun && railGunCanHit)
            {
                bulletHit(coll);
            }
        }
    }

    /// <summary>
    /// Hitting a bubble turns the sprite back the way it came and starts a platform-style jump
    /// attack; any other tag goes to the base handling.
    /// </summary>
    public override void bounceOffPlatform(Collider coll)
    {
        if (coll.tag == "protectiveBubble")
        {
            isJumpingFromPlatform = true;

            animator.Sprite.scale = new Vector3(animator.Sprite.scale.x * -1, animator.Sprite.scale.y, animator.Sprite.scale.z);

            fsmManagerScript.changeState<State_facehugger_isAttacking>();
        }

        else
        {
            base.bounceOffPlatform(coll);
        }
    }

    /// <summary>
    /// Uses fixedDeltaTime, so it belongs in FixedUpdate; for example, xDir -1, speed 500 and a
    /// step of 0.02 move the enemy -10 per step.
    /// </summary>
    public void moveAlongX()
    {
        transform.position = new Vector3(transform.position.x + (xDir * currentXSpeed * Time.fixedDeltaTime), transform.position.y, transform.position.z);
    }

    /// <summary>
    /// The height is set directly from the source height and the curve, not added step by step; for
    /// example, source 400, target -300 and a curve value of 0.5 give 50.
    /// </summary>
    public void moveAlongY()
    {
        if (isGrounded == false)
        {
            var currentPos = transform.position.y;
            currentLerpValueY += (Time.fixedDeltaTime * currentYSpeed);
            currentPos = currentYSourcePos.y + ((currentYTargetPos.y - currentYSourcePos.y) * currentYGraph.Evaluate(currentLerpValueY));
            transform.position = new Vector3(transform.position.x, currentPos, transform.position.z);
        }
    }

    /// <summary>
    /// The caller must set currentYSpeed first; it is divided by the distance to travel and
    /// multiplied by the inherited ySpeed, so doubling the distance halves the rate, and progress
    /// restarts at 0.
    /// </summary>
    public void setMotionSpeedGraph(float inputHeight, AnimationCurve inputGraph)
    {
        currentYSourcePos = transform.position;
        currentYTargetPos = new Vector3(transform.position.x, inputHeight, transform.position.z);

        currentYSpeed = currentYSpeed * (ySpeed / Mathf.Abs(currentYSourcePos.y - currentYTargetPos.y));
        currentLerpValueY = 0;
        currentYGraph = inputGraph;
    }

    /// <summary>
    /// Casts down from 160 units above the pivot and counts as grounded when the hit is within 100
    /// units of the pivot.
    /// </summary>
    public bool checkIfGrounded()
    {
        string[] inputTags = { "platform", "floor" };
        Vector3 closestFloorHit = RayHelper.getClosestRayHit(new Vector3(transform.position.x, transform.position.y + 160, transform.position.z), Vector3.down, inputTags).point;
        float distanceToFloor = (transform.position - closestFloorHit).magnitude;

        if (distanceToFloor < 100)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unparents first so the enemy no longer follows a platform it landed on.
    /// </summary>
    public override void playDeathAnim()
    {
        SoundManager.Instance.playSoundSFX(audioDie, false, 0.10f, default(Vector3));
        transform.parent = null;

        if(!LevelManager.Instance.freezeIsOn)
        {
            Transform effectTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(deathPopTrans, animator.transform.position, Quaternion.identity);
        }

        destroyEnemy();
    }

    public void setSpriteDir()
    {
        if (spriteLookDir < 0)
        {
            animator.Sprite.scale = new Vector3(-1f,1f,1f);
        }
        if (spriteLookDir > 0)
        {
            animator.Sprite.scale = new Vector3(1f,1f,1f);
        }
    }

    /// <summary>
    /// Either player counts; each needs a horizontal gap below attackRange and a vertical gap below
    /// 100; for example, gaps of 250 and 60 with a range of 300 are in range.
    /// </summary>
    public bool harryIsWithinRange()
    {
        bool isWithinRange = false;
        if (Mathf.Abs(transform.position.x - LevelManager.Instance.harryCtrlScript.transform.position.x) < attackRange)
        {
            if (Mathf.Abs(transform.position.y - LevelManager.Instance.harryCtrlScript.transform.position.y) < 100)
            {
                isWithinRange = true;
            }
        }

        if (LevelManager.Instance.harryCtrlScript_2 != null)
        {
            if (Mathf.Abs(transform.position.x - LevelManager.Instance.harryCtrlScript_2.transform.position.x) < attackRange)
            {
                if (Mathf.Abs(transform.position.y - LevelManager.Instance.harryCtrlScript_2.transform.position.y) < 100)
                {
                    isWithinRange = true;
                }
            }
        }

        return isWithinRange;
    }

}
