/*
 * Shows HARD on the ready menu when the current difficulty is hard, and MEDIUM for every other
 * difficulty.
 */
using UnityEngine;

public class EndlessReadyMenuDifficultyText : MonoBehaviour 
{
    public TextMesh difficultyText;
    
    void OnEnable()
    {
		 if(GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.hard)
		 {
		 	difficultyText.text = "HARD";
		 }
		 else
		 {
		 	difficultyText.text = "MEDIUM";
		 }
    }
}
