/*
 * On start, writes the static ScoreManager.gameScore into the text mesh after a Your Score: label.
 */
using UnityEngine;

public class showScoreAtTheEnd : MonoBehaviour {

	public tk2dTextMesh scoreText;

	void Start () {
		scoreText.text = "Your Score: " + ScoreManager.gameScore.ToString();
	}
}
