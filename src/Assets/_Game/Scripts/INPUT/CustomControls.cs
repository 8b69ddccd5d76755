/*
 * Serializable record holding a named key binding with one shared key and one key for each of two
 * players.
 */
using UnityEngine;

[System.Serializable]
public class CustomControls {

	public	string  keyName;
	public	KeyCode key;
	public 	KeyCode KeyPlayerOne;
	public  KeyCode keyPlayerTwo;
}
