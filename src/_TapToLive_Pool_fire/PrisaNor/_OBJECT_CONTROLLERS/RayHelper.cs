using UnityEngine;

using System.Collections.Generic; //need to create an object of type list e.g. "new List<GameObject>()"
using System.Linq;

/// <summary>
/// Static raycast helpers. RaycastAll returns hits in no guaranteed order.
/// </summary>
public class RayHelper : MonoBehaviour {

	/// <summary>
	/// casts a ray from given position in the Input direction, 
	/// checks each object the ray passes and returns the position of given tag
	/// </summary>
	/// <returns>the point where the ray hit.</returns>
	/// <param name="tagName">'Tag name' to look for during raycast.</param>
	public static Vector3 getRayHitPos(Vector3 sourcePos, Vector3 direction, string tagName){
		RaycastHit[] allRayHits;
		Vector3 raycastHitPoint = new Vector3();

		allRayHits = Physics.RaycastAll(sourcePos, direction, 20000f); //Raycast on given direction

		// Keeps the last matching hit in array order, not necessarily the nearest. With no match
		// it returns Vector3.zero.
		foreach (RaycastHit rayHit in allRayHits) { 
			if(rayHit.transform.gameObject.tag == tagName){
				raycastHitPoint = rayHit.point;
			}
		}
		return raycastHitPoint;
	} 


	/// <summary>
	/// casts a ray from given position in the Input direction, 
	/// checks each object the ray passes and returns the position of given tag
	/// </summary>
	/// <returns>returns the raycastHit itself, for access to collider, etc.</returns>
	/// <param name="tagName">'Tag name' to look for during raycast.</param>
	public static RaycastHit getRayHit(Vector3 sourcePos, Vector3 direction, string tagName){
		RaycastHit[] allRayHits;
		RaycastHit raycastHitFound = new RaycastHit();

		allRayHits = Physics.RaycastAll(sourcePos, direction, 20000f); //Raycast on given direction

		// With no match it returns a default RaycastHit, whose transform is null.
		foreach (RaycastHit rayHit in allRayHits) { 
			if(rayHit.transform.gameObject.tag == tagName){
				raycastHitFound = rayHit;
			}
		}
		return raycastHitFound;
	} 
	
	/// <summary>
	/// same as getRayHit but returns only the first hit
	/// </summary>
    public static RaycastHit getRayHitSingle(Vector3 sourcePos, Vector3 direction, string tagName){
        RaycastHit raycastHitResult = new RaycastHit();
        
        RaycastHit raycastHit;
        // Only the first blocking hit is checked. If that hit has another tag, the default is
        // returned even when a match lies beyond it.
        if (Physics.Raycast(sourcePos, direction, out raycastHit) && raycastHit.transform.gameObject.tag == tagName){
            raycastHitResult = raycastHit;
        }
        return raycastHitResult;
    }
    
    
    
	/// <summary>
	/// Gets a list of objects in the specified direction starting from the source position.
	/// </summary>
	/// <returns>The object in direction.</returns>
	/// <param name="sourcePos">Source position.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="tagName">Tag name.</param>
	public static List<GameObject> getAllObjectsInDirection(Vector3 sourcePos, Vector3 direction, string tagName){
        RaycastHit[] allRaycastHits;
        var raycastHits = new List<GameObject>();

		// Longer range than the other helpers: 2,000,000 instead of 20,000.
		allRaycastHits = Physics.RaycastAll(sourcePos, direction, 2000000f); //Raycast on given direction
		
		foreach (RaycastHit rayHit in allRaycastHits) {
			if(rayHit.transform.gameObject.tag == tagName){
				raycastHits.Add(rayHit.transform.gameObject);
			}
		}
		
		// Reversed only when the direction's x is above 0.9. Otherwise the list keeps RaycastAll's
		// order.
		if(direction.x > 0.9f) {
			raycastHits.Reverse();
		}
		
		return raycastHits;
	}
    

    /// <summary>
    /// Gets a the closest object in the specified direction starting from the source position.
    /// </summary>
    /// <returns>The closest object to source position in direction.</returns>
    /// <param name="sourcePos">Source position.</param>
    /// <param name="direction">Direction to check.</param>
    /// <param name="tagName">Tag name(s) to search in direction.</param>
    public static RaycastHit getClosestRayHit(Vector3 sourcePos, Vector3 direction, string[] tagNames) {
        RaycastHit[] allRaycastHits;
        RaycastHit closestRaycastHit = new RaycastHit();

        allRaycastHits = Physics.RaycastAll(sourcePos, direction, 20000f); //Raycast on given direction
        // No hits, or no hit with a listed tag, gives a default RaycastHit with point (0,0,0).
        if(allRaycastHits.Length != 0) {
            // Starting bound 1E+11 is above any hit distance within the 20,000-unit ray.
            float closestDistanceSqr = 1E+11f;

            foreach(RaycastHit rayHit in allRaycastHits) {
                if(tagNames.Contains(rayHit.transform.gameObject.tag)) {
                    var distance = (rayHit.point - sourcePos).magnitude;

                    if(distance < closestDistanceSqr) {
                        closestDistanceSqr = distance;
                        closestRaycastHit = rayHit;
                    }
                }
            }
        } else {
			closestRaycastHit = new RaycastHit();
		}
        return closestRaycastHit;
    }
}
