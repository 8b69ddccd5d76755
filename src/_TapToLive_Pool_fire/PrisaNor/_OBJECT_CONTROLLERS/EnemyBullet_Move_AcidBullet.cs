/*
 * Flies a pooled acid drop along moveDirection under gravity that grows every physics step, then
 * stops it on the first floor, wall, roof, platform or player it touches. On side contacts it
 * raycasts back to the surface and turns 90 degrees to lie against it. On top or bottom contacts
 * it parents itself to the collider so it rides along. Floor contacts also snap it onto the floor
 * surface.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyBullet_Move_AcidBullet : MonoBehaviour {

    #region global

    [HideInInspector] public Vector3 moveDirection; //set by trail script
    [HideInInspector] public float currentSpeed; 
    [HideInInspector] public float currentGravity; //set by sensor script
    private float currentYSpeed;
    private bool hasHitGround;
	#endregion
    void Awake () {
  
  	}

    //called by PoolManager
    void OnSpawned(){
        // A previous life may have rotated, parented and rescaled the drop when it stuck to a
        // surface, so all three are restored before it flies again.
        transform.rotation = Quaternion.Euler(Vector3.zero); //set right rotation
        currentYSpeed = 0;
        hasHitGround = false;
        transform.parent = null; //deattatch from last parent container
		transform.localScale = new Vector3(1,1,1);
    }

    private void applyGravity(){
        // Gravity compounds by 1% per step and is not scaled by time: with currentGravity 10 the
        // vertical speed drops by 10.1, then 10.201, and so on.
        currentGravity *= 1.01f;
        currentYSpeed -= currentGravity;
    }

    //translate position by delta/custom speed
    void FixedUpdate () {
        if (!hasHitGround) {
            applyGravity();
            
            // X and Z follow moveDirection scaled by currentSpeed, while Y uses only
            // currentYSpeed, so moveDirection.y has no effect.
            transform.position =
                new Vector3(transform.position.x + moveDirection.x * Time.fixedDeltaTime * currentSpeed,
                            transform.position.y +                   Time.fixedDeltaTime * currentYSpeed,
                            transform.position.z + moveDirection.z * Time.fixedDeltaTime * currentSpeed);
        }

    }

    //hits something
    private void OnTriggerEnter(Collider coll) {
        if (coll.tag == "floor" || coll.tag == "wall" || coll.tag == "Player" || coll.tag == "roof" || coll.tag == "platform") {
            currentSpeed = 0;
            currentYSpeed = 0;
            hasHitGround = true;
            // A player contact only stops the drop; it is neither moved nor attached.
            if(coll.tag != "Player") {
                Vector3 closestHit = coll.ClosestPointOnBounds(transform.position);
                // The direction from the drop's centre to the nearest point of the collider's
                // bounds decides the side. For example, (0.8, 0.6, 0) counts as a wall on the
                // right. If the centre is already inside the bounds, the direction is zero and the
                // drop takes the attach branch.
                Vector3 dirFromCenterToSplashHit = (closestHit - transform.position).normalized;

                if(Mathf.Abs(dirFromCenterToSplashHit.x) > 0.5f){
                    if(dirFromCenterToSplashHit.x > 0.5f) {
                        // The ray starts at the drop's far left edge and points right, so the hit
                        // point lands on the face of the platform or wall; the drop is placed
                        // there, rotated 90 degrees about Z.
                        RaycastHit closestRayHit = RayHelper.getClosestRayHit(new Vector3(transform.position.x + -1 * GetComponent<Collider>().bounds.extents.x, transform.position.y, transform.position.z), Vector3.right, new string[] { "platform", "wall" });
                        transform.position = closestRayHit.point;
                        transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
                    } else {
                        RaycastHit closestRayHit = RayHelper.getClosestRayHit(new Vector3(transform.position.x + 1 * GetComponent<Collider>().bounds.extents.x, transform.position.y, transform.position.z), Vector3.left, new string[] { "platform", "wall" });
                        transform.position = closestRayHit.point;
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    }
                } else {
                    // Parenting keeps a drop that lands on top of or under a moving object
                    // attached to it.
                    transform.parent = coll.transform;
                    transform.rotation = Quaternion.identity;
                }
            }
        }

        if (coll.tag == "floor"){  
            // A ray cast down from 250 units above finds the floor surface under the drop and
            // moves it there.
            Vector3 closestHitPos = RayHelper.getRayHitPos(new Vector3(transform.position.x, transform.position.y + 250f, transform.position.z), Vector3.down, "floor");
            transform.position = new Vector3(closestHitPos.x, closestHitPos.y, closestHitPos.z);
		}
	}
}
