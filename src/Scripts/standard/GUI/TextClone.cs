/*
 * Mirrors the other text mesh's text onto this one each GUI pass.
 */
using UnityEngine;

public class TextClone : MonoBehaviour {
	public tk2dTextMesh thisTextMesh;
	public tk2dTextMesh otherTextMesh;
	
	void OnGUI () {
		thisTextMesh.text = otherTextMesh.text;
	}
}
