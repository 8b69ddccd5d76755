/*
 * Moves an enemy each frame using one movement mode chosen by currentMoveType, and Update only
 * applies the branch for that mode. Start does the setup each mode needs: random mode launches a
 * coroutine that restarts itself, down mode snaps the enemy to its top height, and follow mode
 * caches the offset from the settings component. Hover, random, down, follow and single-move pause
 * while LevelManager's freeze flag is set, but left/right pauses only while the enemy is inside a
 * portal. Wall and platform trigger hits mirror the x direction of single-move enemies.
 */
using UnityEngine;
using System.Collections;

public class EnemyMain_GenericMover : MonoBehaviour {

    /// <summary>
    /// Random phase for the cosine wobble, so enemies with equal hover settings don't oscillate in
    /// step; the int overload of Random.Range gives a whole number from 0 to 29.
    /// </summary>
    private float randOffset;
    /// <summary>
    /// Found by name in Awake; its collider bounds define where random targets are picked and where
    /// follow targets are clamped.
    /// </summary>
    private GameObject zoneObj;
    private GameObject harryObj;
    public EnemyMain_Settings_Base enemyScript;
    /// <summary>
    /// Shared by random and follow modes: random mode replaces it every few seconds, follow mode
    /// every frame.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// SmoothDamp reads and updates this through ref, so it must persist between frames for the
    /// motion to stay smooth.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    //HOVER
    public string ___HoverSettings____ = "_______";
    public float hoverSpeedY = 5f;
    public float hoverSpeedX = 5f;
    public float xPower = 150f;
    public float yPower = 100f;
    
    //RANDOM
    public string ___RandomSettings____ = "_______";
    public float randomSpeed = 1.5f;
    public float holdTimeMin = 3f;
    public float holdTimeMax = 6f;
    public float moveTimeMin = 4f;
    public float moveTimeMax = 6f;
    /// <summary>
    /// SmoothDamp smooth time set in calcNewPos as distance divided by randomSpeed, so farther
    /// targets are approached over a longer time.
    /// </summary>
    private float currentRandomSpeed;
    private float currentRandomDist;

    //Left/Right.
    public string ___LeftRightSettings___ = "______";
    public float leftRightSpeed = 400;
    public float leftRightDirection = 1;

    //Move Down
    public string ___downMovementSettings__ = "____";
    public float moveDownSpeed = 500;
    public float moveDownMinHeight = 200f;
    public float moveDownMaxHeight = 600f;

    //Follow Harry
    public string ___followHarrySettings__ = "____";
    /// <summary>
    /// Overwritten in Start with enemyScript.followHarryOffset when the mode is followHarry; the
    /// 350 default only stays in the other modes.
    /// </summary>
    private float followOffsetRangeToHarry = 350;

    public bool stopCurveAtWall = false;

    public string ___singleMoveSettings____;
    public float singleMoveSpeed = 500;
    public Vector3 singleMoveDirection; 

    /// <summary>
    /// Follow mode also needs this flag set to true before it moves.
    /// </summary>
    [HideInInspector]
    public bool followHarry = false;

    public enum moveTypes{
        hover,
        random,	
        leftRight,
        down,
        followHarry,
        singleMove
    };

    public moveTypes currentMoveType;

    void Awake(){
        zoneObj = GameObject.Find("ZoneForFloatingEnemies");
    }

    void Start(){
        harryObj = GameObject.FindGameObjectWithTag("Player");
        randOffset = Random.Range(0,30);
        if(currentMoveType == moveTypes.random){
            StartCoroutine(moveToRandomPos());
        }

        if(currentMoveType == moveTypes.down){
            // Down mode starts at moveDownMaxHeight, and Update lowers it until it is no longer
            // above moveDownMinHeight.
            transform.position = new Vector3(transform.position.x , moveDownMaxHeight, transform.position.z);
        }

        if(currentMoveType == moveTypes.followHarry){
            followOffsetRangeToHarry = getFollowOffsetRangeToHarry();
        }
    }

    void Update(){

        //Hover Movement
        if(currentMoveType == moveTypes.hover && !LevelManager.Instance.freezeIsOn ){
            // The cosine term is multiplied by deltaTime, so it acts as a velocity. Each axis
            // swings up to xPower or yPower units per second. At hoverSpeedX 5 the period is 2π/5,
            // about 1.26 s.
            transform.position = new Vector3(transform.position.x + Mathf.Cos(randOffset + Time.time * hoverSpeedX) * xPower * Time.deltaTime,
                                             transform.position.y + Mathf.Cos(randOffset + Time.time * hoverSpeedY) * yPower * Time.deltaTime,
                                             transform.position.z);
        }

        //Random
        if(currentMoveType == moveTypes.random && !LevelManager.Instance.freezeIsOn){
            // The enemy first approaches the random target, and then the same hover wobble is
            // added on top, so it drifts while travelling.
            transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, currentRandomSpeed);

            transform.position = new Vector3(transform.position.x + Mathf.Cos(randOffset + Time.time * hoverSpeedX) * xPower * Time.deltaTime,
                                             transform.position.y + Mathf.Cos(randOffset + Time.time * hoverSpeedY) * yPower * Time.deltaTime,
                                             transform.position.z);

        }

        //Left/Right
        if(currentMoveType == moveTypes.leftRight && !enemyScript.isInsidePortal){
            // Translate works in local space, so the object's rotation decides the direction, and
            // the sign of leftRightDirection picks the side.
            transform.Translate( new Vector3(leftRightDirection, 0f, 0f) * leftRightSpeed * Time.deltaTime);
        }

        //Down
        if(currentMoveType == moveTypes.down && !LevelManager.Instance.freezeIsOn){
            // There is no clamp, so the last step can go up to one frame's movement below the
            // minimum height.
            if(transform.position.y > moveDownMinHeight){
                transform.Translate(Vector3.down * moveDownSpeed * Time.deltaTime);
            }
        }

        //followHarry
        if(currentMoveType == moveTypes.followHarry && followHarry && !LevelManager.Instance.freezeIsOn){
            targetPos = calcFollowPos();
            // The smooth time is read from the settings every frame, so changes to
            // followHarryFalloff apply immediately.
            transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, getFollowFalloff());
        }

        //singleMove
        if(currentMoveType == moveTypes.singleMove && !LevelManager.Instance.freezeIsOn){
            transform.Translate( singleMoveDirection * singleMoveSpeed * Time.deltaTime);
        }

    }

    /// <summary>
    /// Each run picks a new target, waits a random time in [moveTimeMin, moveTimeMax), then starts
    /// a fresh copy of itself. The chain continues for as long as the component keeps running
    /// coroutines.
    /// </summary>
    IEnumerator moveToRandomPos(){
        float randTime = Random.Range(moveTimeMin, moveTimeMax);
        calcNewPos();
        yield return new WaitForSeconds(randTime);
        StartCoroutine(moveToRandomPos());
    }

    void calcNewPos(){
        // Target x and y are uniform within the zone collider's bounds, and z is kept so the enemy
        // stays in its own depth plane.
        targetPos = new Vector3(Random.Range(zoneObj.GetComponent<Collider>().bounds.min.x,zoneObj.GetComponent<Collider>().bounds.max.x), Random.Range(zoneObj.GetComponent<Collider>().bounds.min.y,zoneObj.GetComponent<Collider>().bounds.max.y),transform.position.z);
        currentRandomDist = (targetPos - transform.position).magnitude;
        // Example: a target 300 units away with randomSpeed 1.5 gives a smooth time of 300 / 1.5 =
        // 200.
        currentRandomSpeed = currentRandomDist / randomSpeed;
    }
  
    float getFollowOffsetRangeToHarry(){
        float followOffsetRangeTemp = 0;
        followOffsetRangeTemp = enemyScript.followHarryOffset;

        return followOffsetRangeTemp;
    }

    float getFollowFalloff(){
        float followFalloffTemp = 0;
        followFalloffTemp = enemyScript.followHarryFalloff;
       
        return followFalloffTemp;
    }

    Vector3 calcFollowPos(){

        // These are the distances from the pivot to the collider's right and left edges. The clamp
        // below uses them to keep the whole collider inside the zone, not just the pivot.
        float maxXDistFromEnemy = Mathf.Abs(transform.position.x - enemyScript.colliderObj.GetComponent<Collider>().bounds.max.x);
        float minXDistFromEnemy = Mathf.Abs(transform.position.x - enemyScript.colliderObj.GetComponent<Collider>().bounds.min.x);

        // Example: with a zone max.x of 1000 and a collider reaching 50 units right of the pivot,
        // the pivot may go up to 950.
        float maxPossibleX = zoneObj.GetComponent<Collider>().bounds.max.x - maxXDistFromEnemy;
        float minPossibleX = zoneObj.GetComponent<Collider>().bounds.min.x + minXDistFromEnemy;

        if(stopCurveAtWall){
            // Following changes only x; y and z stay where the enemy currently is.
            return new Vector3(Mathf.Clamp(harryObj.transform.position.x + followOffsetRangeToHarry, minPossibleX, maxPossibleX), transform.position.y, transform.position.z);
        }else{
            return new Vector3(harryObj.transform.position.x + followOffsetRangeToHarry, transform.position.y, transform.position.z);
        }

    }

    void OnTriggerEnter(Collider coll){
        if(coll.tag == "wall"|| coll.tag == "platform"){

            if (enemyScript != null){

                if(currentMoveType == moveTypes.leftRight && !enemyScript.isInsidePortal){

                }

                if(currentMoveType == moveTypes.singleMove && !enemyScript.isInsidePortal){
                    // Only the x component is mirrored, so a diagonal single mover bounces
                    // horizontally while keeping its vertical drift.
                    singleMoveDirection = new Vector3(singleMoveDirection.x * -1f, singleMoveDirection.y, singleMoveDirection.z);
                }

            }
            
        }
    }
        
    
    
}
