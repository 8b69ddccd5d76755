/*
 * Keeps the score and money totals stored on a HarryController in step with two text meshes. Each
 * update adds to the controller's running total, rewrites the text and pops it with a short tween
 * from scale 1.2 back to 1. spawnScoreFrame shows the frame by scaling it in from zero and fills
 * both texts from the current totals.
 */
using UnityEngine;

public class ScoreFrameBehaviour : MonoBehaviour {
	public HarryController harryCtrlScript;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh moneyText;

	public void spawnScoreFrame() {
		UIManager.Instance.unhideAndScale(gameObject, Vector3.zero, Vector3.one, 0.2f, iTween.EaseType.easeOutBack, "none", gameObject);
		scoreText.text = UIManager.Instance.getFormattedScoreText(harryCtrlScript.currentLevelScore);
		moneyText.text = harryCtrlScript.currentLevelMoney.ToString("N0");
	}

	public void updateScoreText(int amount, bool multiplyWithCombo) {
		int points = amount;
		// the combo counter is the multiplier (shown as "2x", "3x" ... on the combo button)
		if (multiplyWithCombo && harryCtrlScript.currentCombo > 1) {
			points = amount * harryCtrlScript.currentCombo;
		}
		harryCtrlScript.currentLevelScore += points;
		scoreText.text = UIManager.Instance.getFormattedScoreText(harryCtrlScript.currentLevelScore);
		UIManager.Instance.unhideAndScale(scoreText.gameObject, new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, 0.1f, iTween.EaseType.easeOutBack, "none", gameObject);
	}

	public void updateMoneyText(int amount) {
		harryCtrlScript.currentLevelMoney += amount;
		moneyText.text = harryCtrlScript.currentLevelMoney.ToString("N0");
		UIManager.Instance.unhideAndScale(moneyText.gameObject, new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, 0.1f, iTween.EaseType.easeOutBack, "none", gameObject);
	}
}
