/*
 * Draws an editor gizmo cube of the chosen colour at this object's world position, with edge
 * length cubeSize on all axes.
 */
using UnityEngine;

public class DrawCubeGizmo : MonoBehaviour {

    public Color gizmoColor;
    public float cubeSize;

	void OnDrawGizmos () {
        Gizmos.color = gizmoColor;
        Gizmos.DrawCube(transform.position, new Vector3(cubeSize, cubeSize, cubeSize));
	}
}
