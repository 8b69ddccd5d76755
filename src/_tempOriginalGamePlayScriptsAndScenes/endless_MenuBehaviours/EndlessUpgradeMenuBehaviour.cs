/*
 * Runs one player's endless upgrade menu. updateAllUpgradeIcons sets the name and coin text and
 * lets each UpgradeIconEndless set its own locked state. It then unlocks a category's bonus icon
 * once every other entry of that category is unlocked for this player. Icons call back into
 * hideAllInfoBoxes and fadeOutNoMoneyMessage. Pressing done shows the waiting screen and removes
 * this menu's icons from its player's controller selection list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndlessUpgradeMenuBehaviour : MonoBehaviour 
{
	/// <summary>
	/// 1-based. It indexes allHarryCtrlScripts as playerNumber-1, while the unlock level arrays are
	/// indexed by playerNumber itself.
	/// </summary>
	public int playerNumber = 1;
	
	public tk2dUIItem doneButton;
	public UpgradeIconEndless[] allUpgradeIcons;
	
	public tk2dTextMesh totalCoinsText;

	private UIManager_endless uiScript;
	
	public GameObject weaponsBlueLine;
	public GameObject weaponsRedLine;
	public GameObject powerupsBlueLine;
	public GameObject powerupsRedLine;
	public GameObject perksBlueLine;
	public GameObject perksRedLine;
	
	public TextMesh noMoneyWarningText;
	public tk2dSprite noMoneyWarningBar;
	public TextMesh userNameText;
	
	public GameObject waitingContainerObj;
	
	void Awake ()
	{
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}
	
	void OnEnable()
	{
		doneButton.OnRelease += showWaitingScreen;
	}
	
	void OnDisable()
	{
		doneButton.OnRelease -= showWaitingScreen;
	}

	List<UIControllerSelector> allplayer1Selectors = new List<UIControllerSelector>();
	List<UIControllerSelector> allplayer2Selectors = new List<UIControllerSelector>();

	/// <summary>
	/// Both selector lists are copied into new lists and installed in UIControllerManager before
	/// anything is removed, so the removals below change only the copies and leave the earlier
	/// lists intact.
	/// </summary>
	void showWaitingScreen()
	{
		allplayer1Selectors = new List<UIControllerSelector>();
		allplayer2Selectors = new List<UIControllerSelector>();

		foreach (UIControllerSelector currentSelector in UIControllerManager.Instance.currentUIContainer)
		{
			allplayer1Selectors.Add(currentSelector);		
		}

		foreach (UIControllerSelector currentSelector in UIControllerManager.Instance.currentUIContainerPlayer2)
		{
			allplayer2Selectors.Add(currentSelector);
		}


		UIControllerManager.Instance.currentUIContainer = allplayer1Selectors;
		UIControllerManager.Instance.currentUIContainerPlayer2 = allplayer2Selectors;

		if(waitingContainerObj != null)
		{
			waitingContainerObj.SetActive(true);
		}
		
		// Only the list for this menu's player loses its icons, so that player's controller can no
		// longer move onto them while waiting. A playerNumber other than 1 or 2 removes nothing.
		foreach(UpgradeIconEndless currentIcon in allUpgradeIcons)
		{
			UIControllerSelector currentIconButton = currentIcon.GetComponent<UIControllerSelector>();
			
			if(playerNumber == 1)
			{
				if(UIControllerManager.Instance.currentUIContainer.Contains(currentIconButton))
				{
					UIControllerManager.Instance.currentUIContainer.Remove(currentIconButton);
				}
			}
			if(playerNumber == 2)
			{
				if(UIControllerManager.Instance.currentUIContainerPlayer2.Contains(currentIconButton))
				{
					UIControllerManager.Instance.currentUIContainerPlayer2.Remove(currentIconButton);
				}
			}
		}
	}
	
	/// <summary>
	/// Needs playerNumber to be set first; the coin text shows that player's currentLevelMoney.
	/// </summary>
	public void updateAllUpgradeIcons()
	{
		
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			userNameText.text = _GameCenterManager.Instance.getPlayerUsername();
		}
		
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			if(playerNumber == 1)
			{
				userNameText.text = "PLAYER 1";
			}
			
			if(playerNumber == 2)
			{
				userNameText.text = "PLAYER 2";
			}
		}
		
		totalCoinsText.text = LevelManager.Instance.allHarryCtrlScripts[playerNumber-1].currentLevelMoney.ToString();

		// Non-bonus icons update themselves first. The bonus icons are set further down, because
		// updateIcon leaves bonus types untouched.
		foreach(UpgradeIconEndless currentIcon in allUpgradeIcons)
		{
			currentIcon.updateIcon(playerNumber, this);
		}
		
		//weapon bonus-----------------------------------------
		bool allWeaponIconsUnlocked = true;
		// A category counts as complete only if no entry, other than none and bonus, has level 0
		// for this player. The first 0 found ends the scan.
		foreach(EndlessWeaponUnlocks currentWeapon in EndlessManager.Instance.allWeaponUnlocks)
		{
			if(currentWeapon.weaponType != HarryController.weaponTypes.none && currentWeapon.weaponType != HarryController.weaponTypes.bonus)
			{
				if(currentWeapon.currentLevel[playerNumber] == 0)
				{
					allWeaponIconsUnlocked = false;
					break;
				}
			}
		}
		
		//powerup bonus-----------------------------------------
		bool allPowerupIconsUnlocked = true;
		// Unlike the weapon check, this one skips only bonus entries.
		foreach(EndlessPowerupUnlocks currentPowerup in EndlessManager.Instance.allPowerupUnlocks)
		{
			if(currentPowerup.powerupType != HarryController.powerupTypes.bonus)
			{
				if(currentPowerup.currentLevel[playerNumber] == 0)
				{
					allPowerupIconsUnlocked = false;
					break;
				}
			}
		}
		
		//perk bonus--------------------------------------------
		bool allPerkIconsUnlocked = true;
		foreach(EndlessPerkUnlocks currentPerk in EndlessManager.Instance.allPerkUnlocks)
		{
			if(currentPerk.perkType != HarryController.perkTypes.bonus)
			{
				if(currentPerk.currentLevel[playerNumber] == 0)
				{
					allPerkIconsUnlocked = false;
					break;
				}
			}
		}
		
		
		// A complete category swaps its blue line for the red one and writes level 1 to its bonus
		// entry through unlockUpgrade. An incomplete category shows the blue line and locks the
		// bonus icon.
		foreach(UpgradeIconEndless currentIcon in allUpgradeIcons)
		{
			//weapon bonus
			if(currentIcon.weaponType == HarryController.weaponTypes.bonus)
			{
				if(allWeaponIconsUnlocked)
				{
					weaponsBlueLine.SetActive(false);
					weaponsRedLine.SetActive(true);
					currentIcon.setToUnlocked();
					currentIcon.unlockUpgrade();
				}
				else
				{
					weaponsBlueLine.SetActive(true);
					weaponsRedLine.SetActive(false);
					currentIcon.setToLocked();
				}
			}
			
			//powerup bonus
			if(currentIcon.powerupType == HarryController.powerupTypes.bonus)
			{
				if(allPowerupIconsUnlocked)
				{
					powerupsBlueLine.SetActive(false);
					powerupsRedLine.SetActive(true);
					currentIcon.setToUnlocked();
					currentIcon.unlockUpgrade();
				}
				else
				{
					powerupsBlueLine.SetActive(true);
					powerupsRedLine.SetActive(false);
					currentIcon.setToLocked();
				}
			}
			
			//perk bonus
			if(currentIcon.perkType == HarryController.perkTypes.bonus)
			{
				if(allPerkIconsUnlocked)
				{
					perksBlueLine.SetActive(false);
					perksRedLine.SetActive(true);
					currentIcon.setToUnlocked();
					currentIcon.unlockUpgrade();
				}
				else
				{
					perksBlueLine.SetActive(true);
					perksRedLine.SetActive(false);
					currentIcon.setToLocked();
				}
			}
		}
	}
	
	public void hideAllInfoBoxes()
	{
		// Passing true also finds inactive boxes, so every box under the menu gets hidden.
		EndlessUpgradeMenuInfoBox[] allInfoBoxes = GetComponentsInChildren<EndlessUpgradeMenuInfoBox>(true);
		foreach(EndlessUpgradeMenuInfoBox currentInfoBox in allInfoBoxes)
		{
			currentInfoBox.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the warning with the bar at 0.65 alpha and the text opaque yellow, holds it for one
	/// second, then fades both. The fade counts unscaled time and lasts about one second.
	/// </summary>
	public IEnumerator fadeOutNoMoneyMessage()
	{
		noMoneyWarningText.transform.parent.gameObject.SetActive(true);
		noMoneyWarningText.gameObject.SetActive(true);
		noMoneyWarningBar.gameObject.SetActive(true);
		
		noMoneyWarningBar.color = new Color(0f, 0f, 0f, 0.65f);
		noMoneyWarningText.gameObject.GetComponent<Renderer>().material.color = new Color(1f, 1f, 0f, 1f);
		
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
		
		//do lerp
		float currentLerpValue = 0f;
		while(currentLerpValue < 1f)
		{
			currentLerpValue += Time.unscaledDeltaTime;
		
			// The bar lerps from its own current alpha with a rising t, keeping alpha*(1-t) each
			// frame, so it fades faster than the text. The text fades linearly, for example to
			// alpha 0.5 when t reaches 0.5.
			noMoneyWarningBar.color = new Color(0f, 0f, 0f, Mathf.Lerp(noMoneyWarningBar.color.a, 0f, currentLerpValue));
			noMoneyWarningText.gameObject.GetComponent<Renderer>().material.color = new Color(1f, 1f, 0f, Mathf.Lerp(1f, 0f, currentLerpValue));
			yield return new WaitForEndOfFrame();
		}
		
		// Deactivating the parent hides text and bar together; the next call reactivates all
		// three.
		noMoneyWarningText.transform.parent.gameObject.SetActive(false);
	}
}
