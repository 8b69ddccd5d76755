/*
 * Each OnGUI call cuts the TextMesh text to additionalCharacters plus
 * GameManager.maxUserNameCharacter characters and appends an ellipsis.
 */
using UnityEngine;

public class UserNameCap : MonoBehaviour {

	public int additionalCharacters;

	TextMesh text;
	void Awake () {
		text = gameObject.GetComponent<TextMesh> ();
	}

	void OnGUI() {
		string inputString = text.text;
		// Uses >=, so text exactly at the limit also gets the ellipsis. With a limit of 10, a
		// 10-character name shows as those 10 characters plus ..., and later calls keep producing
		// the same result.
		if (inputString.Length >= additionalCharacters + GameManager.Instance.maxUserNameCharacter) {
			text.text = inputString.Substring(0, additionalCharacters + GameManager.Instance.maxUserNameCharacter) + "...";
		}
	}
}
