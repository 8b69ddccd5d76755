/*
 * Writes the keys bound to the listed control slots into this object's text mesh, joined by the
 * separator, for example "A / LeftArrow". An empty index list gives an empty text.
 */
using UnityEngine;

public class GetAssignedKeyText : MonoBehaviour {

	public int[] allKeyIndexes = new int[0];
	public string separator = " / ";

	public void updateKeys(){

		tk2dTextMesh keyText = GetComponent<tk2dTextMesh>();
		string allKeysText = string.Empty;

		for(int i = 0; i < allKeyIndexes.Length; i++){
			if(i > 0){
				allKeysText += separator;
			}
			allKeysText += GameManager.Instance.customCtrls[allKeyIndexes[i]].key.ToString();
		}

		keyText.text = allKeysText;
	}
}
