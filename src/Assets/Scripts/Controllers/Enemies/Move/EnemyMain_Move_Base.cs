/*
 * Base class for enemies that move along a spline. It advances a time-based parameter along
 * mainCurve and places the transform at that point, and derived classes plug in through the
 * virtual methods. getParam turns elapsed time and currentSpeed into a parameter according to the
 * curve's path mode; animateAlongPath handles direction changes at the ends, and
 * setToSplinePosition moves the object. In clamp mode each enemy reads the currentParam of the
 * others on the same curve, so it keeps a gap behind the next one. The class also pauses and
 * resumes an Animation clip and records each frame's movement of the animator transform.
 */
using UnityEngine;

public class EnemyMain_Move_Base : MonoBehaviour {

    [HideInInspector]
    public GameObject zoneObj;
    [HideInInspector]
    public EnemyMain_Settings_Base enemyScript;
    [HideInInspector]
    public HarryController harryScript;
    public Animation animClip;
    public float speed = 1f;
    public float spawnSpeedMult = 1.5f;
    [HideInInspector]
    public SplineExtension mainCurve;
    public EnemyMain_GenericMover splineMover;
    public Transform mainTransCtrl;
    public Animation hoverAnimClip;
    [HideInInspector]
    public float currentSpeed;
    [HideInInspector]
    public float currentDist;
    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public Vector3 currentMoveDirection;
    [HideInInspector]
    public Vector3 targetPos;
    [HideInInspector]
    public Vector3 velocity = Vector3.zero;
    [HideInInspector]
    public float passedTime;
    [HideInInspector]
    public float currentParam = 0;
    private Vector3 oldPos;
    private Vector3 newPos;

    [HideInInspector]
    public int offsetMultiplier;
    [HideInInspector]
    public Vector3 offsetDirection;

    //pausedAnimStuff
    [HideInInspector]
    public float pausedAnimOrigTime;
    [HideInInspector]
    public float pausedAnimOrigSpeed = 1;

    [HideInInspector]
    public Vector3 portalSpawnPos;

    public virtual void Awake(){
        zoneObj = GameObject.Find("ZoneForFloatingEnemies");
        enemyScript = GetComponent<EnemyMain_Settings_Base>();

    }

    /// <summary>
    /// Derived Start overrides need to call this so that settings are loaded and harryScript is
    /// found.
    /// </summary>
    public virtual void Start(){
        getSettingsManagerSettings();
        harryScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HarryController>();
    }

    public virtual void getSettingsManagerSettings(){
    }

    void OnSpawned(){
        passedTime = 0f;
    }

    public virtual void Update(){
        // Captures the position before this frame's movement, and LateUpdate takes the difference.
        // An override that skips base.Update leaves oldPos stale.
        oldPos = enemyScript.animator.transform.position;
    }

    //Saving Direction
    void LateUpdate(){
        newPos = enemyScript.animator.transform.position;
        // This is the raw displacement over one frame, neither normalized nor per second.
        currentMoveDirection = (newPos - oldPos);
    }

    public void startAnimClip(){
        if(animClip != null){
            // Restores the time and speed saved at pause, so Play resumes where the clip stopped.
            // Before any pause the defaults are time 0 and speed 1.
            foreach(AnimationState state in animClip){
                state.speed = pausedAnimOrigSpeed;
                state.time = pausedAnimOrigTime;
            }
            animClip.Play();
        }
    }

    public virtual void updatePosToAnimClip(){

        if(animClip != null){
            mainTransCtrl.position = animClip.transform.position;
        }
       

    }

    public virtual void smoothSetPosToAnimClip(float smoothTime){

        if(animClip != null){
            mainTransCtrl.position = Vector3.SmoothDamp(mainTransCtrl.position, animClip.transform.position, ref velocity, smoothTime);
        }
       

    }
     
    public void pauseAnimClip(){
        if(animClip != null){
            foreach(AnimationState state in animClip){
                pausedAnimOrigTime = state.time;
                pausedAnimOrigSpeed = state.speed;
                // Speed 0 freezes the clip without stopping it, so startAnimClip can resume it by
                // restoring the speed.
                state.speed = 0f;
            }
        }
    }


    /// <summary>
    /// Unlike start and pause there is no null check, so animClip must be assigned before calling
    /// this or setAnimClipSpeed.
    /// </summary>
    public void multiplyAnimClipSpeed(float multiplier){
        
        foreach(AnimationState state in animClip){
            state.speed = state.speed * multiplier;
        }
        
    }

    public void setAnimClipSpeed(float speed){
        foreach(AnimationState state in animClip){
            state.speed = speed;
        }
    }

    public void setAnimToRandomPos(){
        int randPos = 0;
        // The int overload excludes the maximum, so randPos is 0 or 1 with equal odds.
        randPos = Random.Range(0,2);

        if(randPos == 0){
            setAnimToRandLeftPos();
        }
        if(randPos != 0){
            setAnimToRandRightPos();
        }
    }

    public void setAnimToRandLeftPos(){
        // Holds the clip still (speed 0) at a random time between 0.1 and 0.25 seconds into it;
        // the right-hand variant below uses 0.75 to 0.9.
        float randTime = Random.Range(0.1f, 0.25f);
        foreach(AnimationState state in animClip){
            state.time = randTime;
            state.speed = 0;
        }
        animClip.Play();
    }

    public void setAnimToRandRightPos(){
        float randTime = Random.Range(0.75f, 0.9f);
        foreach(AnimationState state in animClip){
            state.time = randTime;
            state.speed = 0;
        }
        animClip.Play();
    }

    /// <summary>
    /// All enemies share a fixed phase (randOffset 2). The offset is added per call rather than
    /// scaled by deltaTime, so how far it moves depends on how often it is called.
    /// </summary>
    public void addHoverMotion(){
        float speedY = 5f;
        float speedX = 5f;
        float xPower = 8f;
        float yPower = 8f;

        float randOffset = 2f;
        mainTransCtrl.transform.position = new Vector3(mainTransCtrl.transform.position.x + Mathf.Cos(randOffset + Time.time * speedX) * xPower,
                                                       mainTransCtrl.transform.position.y + Mathf.Cos(randOffset + Time.time * speedY) * yPower,
                                                       mainTransCtrl.transform.position.z);
    }

    public virtual void animateAlongPath(){
        currentParam = getParam(0f, 1f);

        // In reverse mode, reaching 0 while reversed switches the direction back to forward.
        if(currentParam <= 0 && mainCurve.isReversed){
            mainCurve.isReversed = false;
            currentParam = 0;
        }
        if ( currentParam >= 1 ){

            // In reverse mode, reaching the end flips isReversed, so the next getParam calls
            // subtract from passedTime.
            if(mainCurve.currentPathMode == SplineExtension.pathMode.reverse){
                mainCurve.isReversed = true;
                currentParam = 0;
            }
            setToSplinePosition();

        }else{
            setToSplinePosition();
        }
    }

    public void addPosOffset(){
        transform.position = new Vector3(transform.position.x + offsetDirection.x, transform.position.y + offsetDirection.y , transform.position.z + offsetDirection.z);
    }

    public float getParam(float start, float end) {
        // modes
        switch(mainCurve.currentPathMode)
        {
            case SplineExtension.pathMode.clamp:
                return calcClampValue(start, end);

            case SplineExtension.pathMode.loop :
                // Example: passedTime 1.3 on a 0–1 range wraps to 0.3, so the enemy restarts from
                // the curve's start.
                passedTime += Time.deltaTime * currentSpeed;
                return Mathf.Repeat(passedTime, end - start) + start;

            case SplineExtension.pathMode.reverse :
                if(mainCurve.isReversed){
                    passedTime -= Time.deltaTime * currentSpeed;
                }else{
                    passedTime += Time.deltaTime * currentSpeed;
                }
                // The returned value stays within [start, end], but passedTime itself is not
                // clamped.
                return Mathf.Clamp(passedTime, start, end);

            default:
                return passedTime;
        }

    }

    public void calculateCurveSpeed() {
        // This reduces to speed / mainCurve.Length. Example: a Length of 1000 and a speed of 500
        // give 0.5 per second, so the whole curve takes 2 s.
        currentSpeed = 500f/mainCurve.Length * (speed/500f);
    }

    public void setToSplinePosition() {
       transform.position = new Vector3(mainCurve.GetPositionOnSpline(currentParam).x, mainCurve.GetPositionOnSpline(currentParam).y , mainCurve.GetPositionOnSpline(currentParam).z);
    }

    public Vector3 getPosAtSplineParam(float param = 0){
        return mainCurve.GetPositionOnSpline(param);
    }

    private float calcClampValue(float start, float end) {
        if(mainCurve.allEnemiesOnCurve.Count > 0){
            // A sentinel far above any 0–1 parameter; it ends up holding the smallest parameter
            // found ahead of this enemy.
            float currentMaxParam = 100000000f;
            EnemyMain_Settings_Base nextEnemy = null;
            foreach (EnemyMain_Settings_Base otherEnemy in mainCurve.allEnemiesOnCurve){
                // The strict greater-than test excludes this enemy itself and any enemy level with
                // it.
                if(otherEnemy.moveScript.currentParam > currentParam && otherEnemy.moveScript.currentParam < currentMaxParam ){
                    currentMaxParam = otherEnemy.moveScript.currentParam;
                    nextEnemy = otherEnemy;
                }
            }
            if(nextEnemy != null){
                // Example: if the next enemy is at 0.6 and clampDistance is 0.1, this enemy
                // advances only while passedTime is below 0.5. The result is capped at 0.5, so it
                // waits behind the next one.
                if(passedTime < currentMaxParam - mainCurve.clampDistance ){
                    passedTime += Time.deltaTime * currentSpeed;
                }
                return Mathf.Clamp(passedTime,start, currentMaxParam - mainCurve.clampDistance);
            }else{
                passedTime += Time.deltaTime * currentSpeed;
                return Mathf.Clamp(passedTime, start, end);
            }
        }else{
            passedTime += Time.deltaTime * currentSpeed;
            return Mathf.Clamp(passedTime, start, end);

        }
        
    }

    /// <summary>
    /// Here currentSpeed is set to the distance to the curve start divided by speed, for example
    /// 300 / 1.5 = 200. This is a different unit from the per-second rate that calculateCurveSpeed
    /// stores in the same field.
    /// </summary>
    public virtual void goToSpline() {
        targetPos = getPosAtSplineParam(0);
        currentDist = (targetPos - transform.position).magnitude;
        currentSpeed = currentDist / speed;
    }
}
