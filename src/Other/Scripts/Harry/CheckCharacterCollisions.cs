/*
 * Keeps a character on the ground and out of walls using tagged raycasts. These run in LateUpdate,
 * after the frame's movement. Each pass checks below, then above, then left and right, snapping
 * the position and recording the contact in currentCollState; the bottom and side checks never
 * replace a touchedTop state. In single-player the character is released from its parent when
 * standing on the floor or when no ground is in range. canMoveToSide and isGrounded are queries
 * for movement code, and isGrounded also snaps the position.
 */
using UnityEngine;
using PathologicalGames;

public class CheckCharacterCollisions : MonoBehaviour {

	public enum charCollStates {touchedLeft, touchedRight, touchedTop, touchedBottom, touchedNone};

	public charCollStates currentCollState;
	/// <summary>
	/// Distance under which a hit counts as contact; side pushes use it too, and canMoveToSide uses
	/// twice this value.
	/// </summary>
	public float collisionTolerance = 60;
	public string[] collTagsForTop = {"platform", "roof"};
	public string[] collTagsForBottom = {"platform", "floor"};
	public string[] collTagsForSides = {"platform", "wall"};
    /// <summary>
    /// Height from the pivot to the head point, used by the top ray and the upper side rays.
    /// </summary>
    public float charHeight = 70;
    
	void Start() {
		currentCollState = charCollStates.touchedNone;
	}

	void LateUpdate() {
		checkForCollisions();
	}

	private void checkForCollisions() {

		checkCollisionsAtBottom();
		checkCollisionsAtTop();
		// Side rays point diagonally up and out; left takes a positive push and right a negative
		// one, so the character lands on the open side of the wall.
		checkCollisionsAtSides(new Vector3(-1,0.5f,0), collisionTolerance);
		checkCollisionsAtSides(new Vector3(1,0.5f,0), -collisionTolerance);

	}

	private void checkCollisionsAtBottom() {
		// The cast starts 200 units above the pivot so that ground slightly above the feet is
		// still found.
		RaycastHit hit = RayHelper.getClosestRayHit( new Vector3(transform.position.x, transform.position.y+200, transform.position.z), 			    Vector3.down, collTagsForBottom);
		if(hit.transform != null) {

			// The distance is the full 3D length from the pivot, not just the vertical gap.
			if( (transform.position - hit.point).magnitude < collisionTolerance) {
				
				if(currentCollState != charCollStates.touchedTop) {
					currentCollState = charCollStates.touchedBottom;
				}


                if( hit.transform.tag == "floor" && GameManager.Instance.currentPlayers == GameManager.players.singlePlayer )
                {
                    transform.parent = null;
                }

                // Parenting to the platform makes the character move with it; this branch runs in
                // every mode, while unparenting happens only in single-player.
                if( hit.transform.tag == "platform") {
					transform.parent = hit.transform;
				}

				// Feet are snapped 15 units above the hit point, so a floor hit at y 100 puts the
				// character at 115.
				transform.position = new Vector3(transform.position.x,hit.point.y+15, transform.position.z);
			}
			else 
			{
                if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
                {
                    transform.parent = null;
                }
			}
		}	
	}

	private void checkCollisionsAtTop() {
		RaycastHit hit = RayHelper.getClosestRayHit( new Vector3(transform.position.x, transform.position.y , transform.position.z), 
			    Vector3.up, collTagsForTop);
		if(hit.transform != null) {

			// Gap between the head point and the ceiling hit: a ceiling at y 75 over feet at y 0
			// gives 75 - 70 = 5, which is under 10, so touchedTop is set. A negative gap also
			// counts.
			Vector3 diff =  hit.point - (new Vector3(transform.position.x, transform.position.y+charHeight, transform.position.z));

			if(diff.y < 10) {
				currentCollState = charCollStates.touchedTop;
			}

		}
	}

	/// <summary>
	/// The head ray is tested first, and the feet ray only if the head hit is out of range, so
	/// there is at most one push per side per frame.
	/// </summary>
	private void checkCollisionsAtSides(Vector3 direction, float collisionPush) {
		
		Vector3 topPos = new Vector3(transform.position.x, 
		                             transform.position.y + charHeight, 
		                             transform.position.z);
		Vector3 bottomPos = new Vector3(transform.position.x, 
		                                transform.position.y, 
		                                transform.position.z);
		RaycastHit hit = RayHelper.getClosestRayHit( topPos, direction, collTagsForSides);
		RaycastHit hitLower = RayHelper.getClosestRayHit( bottomPos, direction, collTagsForSides);
		if(hit.transform != null && isWithinTolerance(hit.point, topPos, collisionTolerance)) {

			pushToSide(direction, hit.point, topPos, collisionPush);

		} else if(hitLower.transform != null && isWithinTolerance(hitLower.point, bottomPos, collisionTolerance))  {

			pushToSide(direction, hitLower.point, bottomPos, collisionPush);

		}

	}

	private bool isWithinTolerance(Vector3 hitPos, Vector3 posToCheck, float tolerance) {
		if( (hitPos - posToCheck).magnitude < tolerance) {
			return true;
		} 
		return false;
	}

	private void pushToSide(Vector3 rayDir, Vector3 hitPos, Vector3 sourcePos, float collisionPush) {

		// Only x changes: a left wall hit at x 100 with push 60 puts the character at 160, and a
		// right wall at 500 with push -60 puts it at 440.
		Vector3 pushAway = new Vector3(hitPos.x+ collisionPush, transform.position.y, transform.position.z);
		transform.position = pushAway;

		if(currentCollState != charCollStates.touchedTop) {
			if(rayDir.x < 0) {
				currentCollState = charCollStates.touchedLeft;
			}
			if(rayDir.x > 0) {
				currentCollState = charCollStates.touchedRight;
			}
		} 

	}

	/// <summary>
	/// Movement is allowed when no side wall is hit, or when both head and feet hits are farther
	/// than twice the tolerance. With tolerance 60, hits at 130 and 90 block movement because 90 is
	/// not over 120.
	/// </summary>
	public bool canMoveToSide(Vector3 direction) {
		
		bool canMoveBool = false;

		Vector3 topPos = new Vector3(transform.position.x, 
		                             transform.position.y + charHeight, 
		                             transform.position.z);
		Vector3 bottomPos = new Vector3(transform.position.x, 
		                                transform.position.y, 
		                                transform.position.z);

		RaycastHit hit = RayHelper.getClosestRayHit( topPos, direction, collTagsForSides);
		RaycastHit hitLower = RayHelper.getClosestRayHit( bottomPos, direction, collTagsForSides);

		if(hit.transform == null && hitLower.transform == null) {

			canMoveBool = true;

		} else {

			// A ray that hits nothing counts as infinitely far, so a clear ray never blocks on its
			// own.
			float dist = hit.transform != null ? Mathf.Abs((hit.point - topPos).magnitude) : Mathf.Infinity;
			float distLower = hitLower.transform != null ? Mathf.Abs((hitLower.point - bottomPos).magnitude) : Mathf.Infinity;

            if ( dist > collisionTolerance*2 )
            {
                if (distLower > collisionTolerance*2)
                {
                    canMoveBool = true;
                    return canMoveBool;
                }
            }

			canMoveBool = false;

		} 

		return canMoveBool;
	}

	/// <summary>
	/// Unlike the bottom check, this snaps the feet 10 units above the hit whenever the pivot is
	/// less than the tolerance above it.
	/// </summary>
	public bool isGrounded() {

		Vector3 pos = new Vector3(transform.position.x, 
		                          transform.position.y, 
		                          transform.position.z);

		RaycastHit hit = RayHelper.getClosestRayHit( pos, Vector3.down, collTagsForBottom);
		float bottomDiff = pos.y - hit.point.y;

		if(bottomDiff < collisionTolerance) {
			transform.position = new Vector3(transform.position.x,hit.point.y+10, transform.position.z);
			return true;
		}

		return false;
	}

}
