/*
 * Shows one star slot of the current level as lit or empty from the stored level achievements, and
 * plays a pop-in with a screen shake for a newly earned star.
 */
using UnityEngine;

public class StarAchievementsBehaviour : MonoBehaviour {
	public int starIndex;
	public GameObject fullStateObj;
	public GameObject emptyStateObj;

	// shows the star lit when the level's achievements have it
	public void updateStar() {
		LevelAchievements levelAchievements = GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber];
		bool isAchieved;

		// Slot 3 is the combo star. Slots 0 to 2 light when StarsAchieved exceeds the index, so 2
		// stars light slots 0 and 1.
		if (starIndex == 3) {
			isAchieved = levelAchievements.CombosAchieved > 0;
		} else {
			isAchieved = levelAchievements.StarsAchieved > starIndex;
		}

		fullStateObj.SetActive(isAchieved);
		emptyStateObj.SetActive(!isAchieved);
	}

	// the star has just been earned
	public void animateStar() {
		emptyStateObj.SetActive(false);
		UIManager.Instance.unhideAndScale(fullStateObj, new Vector3(3, 3, 3), Vector3.one, UIManager.Instance.tabletStarActivationTime / 2, iTween.EaseType.easeOutBack, "none", gameObject);
		UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
	}
}
