/*
 * Adds a cosine wobble to the position each frame on top of other movement. Its amplitudes start
 * at zero and begin ramping up 2.5 s after Start or OnSpawned. The ramp continues until both
 * amplitudes reach xPower and yPower. OnSpawned also zeroes the amplitudes so a reused object
 * starts still. Both the ramp and the wobble pause while LevelManager's freeze flag is set.
 */
using UnityEngine;
using System.Collections;

public class EnemyMain_Move_GenHover : MonoBehaviour {
 
    public float hoverSpeedY = 5f;
    public float hoverSpeedX = 5f;
    public float xPower = 150f;
    public float yPower = 100f;

    [HideInInspector]
    public float currentXPower;
    [HideInInspector]
    public float currentYPower;
    float randOffset;

    bool isIncreasingPower;

    void Awake(){
        
    }

	// Use this for initialization
	void Start () {
        isIncreasingPower = false;
        StartCoroutine(increasePowerAfter(2.5f));

        randOffset = Random.Range(0,30);
	}

    void OnSpawned(){
        currentXPower = 0;
        currentYPower = 0;
        isIncreasingPower = false;
        StartCoroutine(increasePowerAfter(2.5f));
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the wobble is applied after other scripts have
    /// positioned the object.
    /// </summary>
    void LateUpdate(){

        if(!LevelManager.Instance.freezeIsOn){

        if(isIncreasingPower){
            if(Mathf.Abs(currentXPower) < xPower){
                // Each amplitude grows by 1 per second, so at the default 150 the ramp takes about
                // 150 s.
                currentXPower += Time.deltaTime * 1f;
            }

            if(Mathf.Abs(currentYPower) < yPower){
                currentYPower +=  Time.deltaTime * 1f;
            }

            // The ramp only stops once both amplitudes have reached their targets.
            if(currentXPower >= xPower && currentYPower >= yPower){
                isIncreasingPower = false;
            }
        }


        // The amplitudes are added as a position offset each frame, not scaled by deltaTime.
        transform.position = new Vector3(transform.position.x + Mathf.Cos(randOffset + Time.time * hoverSpeedX) * currentXPower,
                                         transform.position.y + Mathf.Cos(randOffset + Time.time * hoverSpeedY) * currentYPower,
                                         transform.position.z);
         }
    }


    public IEnumerator increasePowerAfter(float waitingTime){
        isIncreasingPower = false;
        yield return new WaitForSeconds(waitingTime);
        isIncreasingPower = true;
    }

   
}
