/*
 * Adds or removes this object's select button in the main menu's game-type controller container
 * depending on the rotation index, and focuses it only when the index is 1.
 */
using UnityEngine;

public class GameTypeRotationBehaviour : MonoBehaviour
{
		public int currentIndex;

		public tk2dUIItem selectButton;

		public GameManager.gameMode currentGameType;

		public void updateUISelector ()
		{
				UIControllerSelector selector = selectButton.GetComponent<UIControllerSelector> ();

				if (currentIndex != 1) {
						MainMenuBehaviour.Instance.allGameTypeMenuUIContainer.Remove (selector);
				} else {
						MainMenuBehaviour.Instance.allGameTypeMenuUIContainer.Add (selector);
						UIControllerManager.Instance.setSelectorTo (selector, 0);
				}
		}


}
