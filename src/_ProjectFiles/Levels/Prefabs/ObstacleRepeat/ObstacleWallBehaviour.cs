/*
 * Shows or hides the parts of one obstacle wall: its anticipation object, its enemy collider
 * object, and its up or down sprite. Each up or down switch leaves exactly one of the two sprites
 * active.
 */
using UnityEngine;

public class ObstacleWallBehaviour : MonoBehaviour {
	public GameObject enemyCollider;
	public GameObject spriteDown;
	public GameObject spriteUp;
	public GameObject anticipationObj;
	

	
	public void showAnticipation()
	{
		anticipationObj.SetActive(true);
	}

	public void hideAnticipation()
	{
		anticipationObj.SetActive(false);
	}

	public void turnOffEnemyCollider()
	{
		enemyCollider.SetActive(false);	
	}


	public void turnOnEnemyCollider()
	{
		enemyCollider.SetActive(true);	
	}


	public void switchToUpState()
	{
		spriteDown.SetActive(false);
		spriteUp.SetActive(true);
	}

	public void switchToDownState()
	{
		spriteDown.SetActive(true);
		spriteUp.SetActive(false);
	}
}
