/*
 * Shows one star of a level's rating as full or empty and writes that star's target into the
 * matching text mesh. updateStar re-reads the current level number and picks the state from the
 * stars achieved. Star 4 is the exception: it shows the combo target and is decided by combos
 * achieved.
 */
using UnityEngine;

public class StarSettings : MonoBehaviour {
	public int currentStar;
	public GameObject fullStateObj;	
	public GameObject emptyStateObj;							
	public tk2dTextMesh emptyScoreText;							
	public tk2dTextMesh fullScoreText;							

	private int currentLevelNumber;
	
	
	// Use this for initialization
	void Start () {
		currentLevelNumber = GameManager.Instance.currentLevelNumber;
	}
		
	public void setToFull() {
		emptyStateObj.SetActive(false);
		fullStateObj.SetActive(true);		
		setScoreText(fullScoreText);
	}
	
	public void setToEmpty() {
		emptyStateObj.SetActive(true);
		fullStateObj.SetActive(false);
		setScoreText(emptyScoreText);
	}
	
	private void setScoreText(tk2dTextMesh inputTextMesh) {
		if (currentStar == 4) {
			inputTextMesh.text = GameManager.Instance.getComboTarget(currentLevelNumber).ToString();			
		}
		else {		
			// currentStar is 1-based, so star 1 reads index 0 of the level's score targets.
			int currentStarTargetValue = (int) GameManager.Instance.getStarScoreTargets(currentLevelNumber)[currentStar-1];

			if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.bossFight) {		
				inputTextMesh.text = currentStarTargetValue.ToString();
			}
			else {				
				// In boss fights the target is a time value, so it is shown as a formatted timer.
				inputTextMesh.text = UIManager.Instance.getFormatedTimer(currentStarTargetValue);
			}
		}
	}
	
	public void updateStar() {
		currentLevelNumber = GameManager.Instance.currentLevelNumber;
		if (currentStar <= GameManager.Instance.getCurrentLevelStarsAchieved(currentLevelNumber)) {
			
			setToFull();
		}
		else {
			setToEmpty();
		}

		// For star 4 the state set above is overridden, since it depends on combos achieved rather
		// than stars achieved.
		if (currentStar == 4) {
			int currentLevelCombosAchievedInt = GameManager.Instance.getCurrentLevelCombosAchieved(currentLevelNumber);
			if (currentLevelCombosAchievedInt > 0) {
				setToFull();
				fullScoreText.text = GameManager.Instance.getComboTarget(currentLevelNumber).ToString();
			}
			else {
				setToEmpty();
				emptyScoreText.text = GameManager.Instance.getComboTarget(currentLevelNumber).ToString();
			}
		}
	}
}
