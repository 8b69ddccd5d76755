/*
 * Lays out a row of text meshes side by side and centres the row on this object each time it is
 * enabled. Key-name texts are refreshed first, so widths match the current bindings.
 */
using UnityEngine;

public class TextMessageLayout : MonoBehaviour {

	public tk2dTextMesh[] allTexts;
	public float spacing = 20f;
	
	void OnEnable(){

		foreach(tk2dTextMesh tmpText in allTexts){
			
			GetAssignedKeyText keyTextsScript = tmpText.GetComponent<GetAssignedKeyText>();

			if(keyTextsScript != null){
				keyTextsScript.updateKeys();
			}

			tmpText.transform.localPosition = Vector3.zero;
		}
		
		arrangeLayout();
	}


	void arrangeLayout(){

		// Widths 100 and 60 with spacing 20 place texts at 0 and 120 and end xPos at 200, so
		// centring shifts them to -100 and 20.
		float xPos = 0;
		
		foreach(tk2dTextMesh textMesh in allTexts){
			textMesh.transform.localPosition = new Vector3(xPos,textMesh.transform.localPosition.y,0);
			float width = textMesh.GetEstimatedMeshBoundsForString(textMesh.text).size.x;
			xPos += width + spacing;
		}
		
		foreach(tk2dTextMesh textMesh in allTexts){
			textMesh.transform.localPosition = new Vector3(textMesh.transform.localPosition.x - xPos/2,
			                                               textMesh.transform.localPosition.y,0);
		}	
		
	}
	
}
