/*
 * Moves a pooled laser bullet in a straight line along moveDirection at bulletSpeed, which is
 * restored on every spawn. It stops on level geometry or a player.
 */
using UnityEngine;

public class EnemyBullet_Move_LaserBullet : MonoBehaviour {

	#region global
	[HideInInspector] public Vector3 moveDirection; //set by trail script
	
		
	[HideInInspector] public float currentSpeed =0; 
	public float bulletSpeed = 1200;
	#endregion
	
	void Awake () {
  
  	}

    //called by PoolManager
    void OnSpawned(){
        currentSpeed = bulletSpeed;
    }

    //translate position by delta/custom speed
    void Update () {
    	
    	transform.position = 
    		new Vector3(transform.position.x + moveDirection.x * Time.deltaTime * currentSpeed,
    					transform.position.y + moveDirection.y * Time.deltaTime * currentSpeed,
    					transform.position.z + moveDirection.z * Time.deltaTime * currentSpeed);
		
		// Points the sprite's up axis along the travel direction, then zeroes the Y Euler angle so
		// only X and Z rotation remain.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, moveDirection.normalized);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x , 0f, transform.eulerAngles.z);
    }

    //hits something
    private void OnTriggerEnter(Collider coll) {
        if (coll.tag == "floor" || coll.tag == "wall" || coll.tag == "Player" || coll.tag == "roof" || coll.tag == "platform") {
            // Only the speed is cleared; the bullet stays where it hit.
            currentSpeed = 0;
		}
       
    }
}
