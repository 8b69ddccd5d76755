using UnityEngine;

// Sits on a tutorial text mesh of a TextMessageLayout and writes the keys the player has assigned (GameManager.customCtrls: 0 left, 1 right, 2 fire, 3 powerup, 4 punish, 5 dash).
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
