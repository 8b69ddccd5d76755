/*
 * Draws a red editor gizmo ray 500 units long along this object's local forward direction,
 * converted to world space.
 */
using UnityEngine;

public class DrawUpVector : MonoBehaviour {

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Vector3 temp = this.transform.TransformDirection(Vector3.forward);

		Vector3 to = temp * 500;
		Gizmos.DrawRay(transform.position, to);
	}
	

}
