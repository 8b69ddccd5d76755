/*
 * Handles one upgrade icon in the endless upgrade menu, identified by whichever of weaponType,
 * powerupType and perkType is set. updateIcon, called by the menu, binds the icon to a player and
 * shows it locked or unlocked from EndlessManager's level arrays. A first press selects the icon
 * and opens its info box. Pressing the selected icon, or the info box's purchase button, tries to
 * buy it. A purchase spends the player's money, writes level 1 through unlockUpgrade, applies perk
 * effects and has the menu refresh every icon.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UpgradeIconEndless : MonoBehaviour 
{
	public HarryController.weaponTypes weaponType;
	public HarryController.powerupTypes powerupType;
	public HarryController.perkTypes perkType;
	
	[HideInInspector]
	public int playerNumber;
	
	[HideInInspector]
	public EndlessUpgradeMenuBehaviour endlessMenuScript;
	/// <summary>
	/// Set in updateIcon. Purchases and perk effects need it, so updateIcon must run before either.
	/// </summary>
	HarryController harryCtrlScript;
	
	public tk2dUISpriteAnimator purchaseffect;
	
	public GameObject lockedObj;
	public GameObject unlockedObj;
	
	public tk2dUIItem button;
	
	UIManager_endless uiScript;
	
	public EndlessUpgradeMenuInfoBox infoBox;
	public EndlessUpgradeMenuInfoBox bonusBoxLocked;
	public EndlessUpgradeMenuInfoBox bonusBoxUnlocked;
	
	void Awake ()
	{
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}
	
	void OnEnable()
	{
		button.OnRelease += buttonSelected;
		infoBox.purchaseButton.OnRelease += purchaseButtonPressed;
	}
	
	void OnDisable()
	{
		button.OnRelease -= buttonSelected;
		infoBox.purchaseButton.OnRelease -= purchaseButtonPressed;
	}
	
	/// <summary>
	/// For each category whose type is not none, the matching non-bonus entry decides the state: a
	/// level above 0 at index playerNumber unlocks the icon, otherwise it is locked. If more than
	/// one type is set, perks are checked last and their result stands.
	/// </summary>
	public void updateIcon(int inputPlayerNumber, EndlessUpgradeMenuBehaviour inputEndlessMenuScript)
	{
		playerNumber = inputPlayerNumber;
		endlessMenuScript = inputEndlessMenuScript;
		harryCtrlScript = LevelManager.Instance.allHarryCtrlScripts[inputPlayerNumber - 1];
		
		if(weaponType != HarryController.weaponTypes.none)
		{
			foreach(EndlessWeaponUnlocks currentWeaponIcon in EndlessManager.Instance.allWeaponUnlocks)
			{
				if(weaponType != HarryController.weaponTypes.bonus && currentWeaponIcon.weaponType == weaponType)
				{
					if(currentWeaponIcon.currentLevel[playerNumber] > 0)
					{
						setToUnlocked();
					}
					else
					{
						setToLocked();
					}
				}
			}
		}

		if(powerupType != HarryController.powerupTypes.none)
		{
			foreach(EndlessPowerupUnlocks currentPowerupIcon in EndlessManager.Instance.allPowerupUnlocks)
			{
				if(powerupType != HarryController.powerupTypes.bonus && currentPowerupIcon.powerupType == powerupType)
				{
					if(currentPowerupIcon.currentLevel[playerNumber] > 0)
					{
						setToUnlocked();
					}
					else
					{
						setToLocked();
					}
				}
			}
		}
		
		if(perkType != HarryController.perkTypes.none)
		{
			foreach(EndlessPerkUnlocks currentPerkIcon in EndlessManager.Instance.allPerkUnlocks)
			{
				if(perkType != HarryController.perkTypes.bonus && currentPerkIcon.perkType == perkType)
				{
					if(currentPerkIcon.currentLevel[playerNumber] > 0)
					{
						setToUnlocked();
					}
					else
					{
						setToLocked();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Locked icons show the purchase box in their info box; unlocked ones hide it.
	/// </summary>
	public void setToLocked()
	{
		infoBox.purchaseBox.SetActive(true);
		lockedObj.SetActive(true);
		unlockedObj.SetActive(false);
	}
	
	public void setToUnlocked()
	{
		infoBox.purchaseBox.SetActive(false);
		lockedObj.SetActive(false);
		unlockedObj.SetActive(true);
	}
	
	/// <summary>
	/// Closes every info box in the menu first, so only this one ends up open. Bonus icons never
	/// show the purchase box and show the locked or unlocked bonus box instead. Other icons open
	/// the info box and show the price only while still locked.
	/// </summary>
	public void showInfoBox()
	{
		SoundManager.Instance.playSoundUI(UIManager.Instance.clickSFX, false, 0f, Vector3.zero);
		
		endlessMenuScript.hideAllInfoBoxes();
		
		if(weaponType == HarryController.weaponTypes.bonus ||
			powerupType == HarryController.powerupTypes.bonus ||
			perkType == HarryController.perkTypes.bonus)
		{
			infoBox.purchaseBox.SetActive(false);
			
			if(EndlessManager.Instance.isUnlocked(playerNumber, weaponType, powerupType, perkType))
			{
				bonusBoxUnlocked.gameObject.SetActive(true);
				bonusBoxLocked.gameObject.SetActive(false);
			}
			else
			{
				bonusBoxUnlocked.gameObject.SetActive(false);
				bonusBoxLocked.gameObject.SetActive(true);
			}
		}
		else
		{
			infoBox.gameObject.SetActive(true);
			
			if(!EndlessManager.Instance.isUnlocked(playerNumber, weaponType, powerupType, perkType))
			{
				infoBox.purchaseBox.SetActive(true);
				if(infoBox.priceTextMesh != null)
				{
					infoBox.priceTextMesh.text = EndlessManager.Instance.getUnlockPrice(1, weaponType, powerupType, perkType).ToString();
				}
			}
			else
			{
				infoBox.purchaseBox.SetActive(false);
			}
		}
	}
	
	public void hideInfoBox()
	{
		infoBox.gameObject.SetActive(false);
	}

	void purchaseButtonPressed()
	{
		tryPurchase();
	}

	/// <summary>
	/// Selection takes two steps. The first press shows the info box and moves the player's
	/// selector here; a press while already selected tries to buy. A playerNumber below 2 uses
	/// player 1's selector, and setSelectorTo takes the 0-based player index.
	/// </summary>
	void buttonSelected()
	{
		UIControllerSelectorEndlessUpgradeIcons uiSelectorContainer = gameObject.GetComponent<UIControllerSelectorEndlessUpgradeIcons>();
		print("playerNumber is " + playerNumber);
		if(playerNumber <2 )
		{
			if(UIControllerManager.Instance.currentSelScript == uiSelectorContainer)
			{
				tryPurchase();
			}
			else
			{
				showInfoBox();
				UIControllerManager.Instance.setSelectorTo(uiSelectorContainer,playerNumber-1);
			}
		}
		if(playerNumber == 2)
		{
			if(UIControllerManager.Instance.currentSelScriptPlayer2 == uiSelectorContainer)
			{
				tryPurchase();
			}
			else
			{
				showInfoBox();
				UIControllerManager.Instance.setSelectorTo(uiSelectorContainer,playerNumber-1);
			}
		}
	}
	
	/// <summary>
	/// The shake plays on every press. Bonus icons are never bought here; they unlock through
	/// updateAllUpgradeIcons once their category is complete.
	/// </summary>
	void tryPurchase()
	{
		UIManager.Instance.startShake(new Vector3(40f, 40f, 0f), 0.2f);
		
		if(weaponType != HarryController.weaponTypes.bonus &&
			powerupType != HarryController.powerupTypes.bonus &&
			perkType != HarryController.perkTypes.bonus)
		{
			//only purchase if the upgrade  is NOT already unlocked
			if(EndlessManager.Instance.isUnlocked(playerNumber, weaponType, powerupType, perkType))
			{
				SoundManager.Instance.playSoundUI(uiScript.endlessUpgradeMenuBackSFX, false, 0f, Vector3.zero);
				print("upgrade already unlocked");
			}
			else
			{
				SoundManager.Instance.playSoundUI(UIManager.Instance.scoreRevealedSFX, false, 0f, Vector3.zero);
				purchaseUpgrade();
			}
		}		
	}
	
	/// <summary>
	/// Money equal to the price is enough. With 500 coins and a price of 300, the coin text counts
	/// down from 500 to 200 over 2 seconds while updateMoneyText applies -300. The refresh after
	/// unlocking can also unlock a bonus icon if this purchase completed its category.
	/// </summary>
	void purchaseUpgrade()
	{
		int currentUpgradePrice = EndlessManager.Instance.getUnlockPrice(playerNumber - 1, weaponType, powerupType, perkType);

		if(harryCtrlScript.currentLevelMoney >= currentUpgradePrice)
		{
			//update the money based on upgrade price-----------------
			int oldScore = harryCtrlScript.currentLevelMoney;
			int newScore = oldScore - currentUpgradePrice;
			StartCoroutine(uiScript.countDownScore(oldScore, newScore, endlessMenuScript.totalCoinsText, 2f));
			uiScript.updateMoneyText(harryCtrlScript, -currentUpgradePrice);
			
			//unlock upgrade---------
			unlockUpgrade();
			
			//update icons---------------
			endlessMenuScript.updateAllUpgradeIcons();			
			
			playPurchaseEffect();
		}
		else
		{
			SoundManager.Instance.playSoundUI(uiScript.endlessUpgradeMenuBackSFX, false, 0f, Vector3.zero);
			StartCoroutine(endlessMenuScript.fadeOutNoMoneyMessage());
		}
	}
	
	/// <summary>
	/// The completion callback hides the effect and clears itself, so the next purchase installs a
	/// fresh one.
	/// </summary>
	void playPurchaseEffect()
	{
		purchaseffect.gameObject.SetActive(true);
		purchaseffect.Play("Upgrades_Menu_Purchase_Effect");
		purchaseffect.AnimationCompleted = (_sprite, _clip) =>
		{
			purchaseffect.gameObject.SetActive(false);
			
			purchaseffect.AnimationCompleted = null;
		};
	}
	
	/// <summary>
	/// Writes level 1 at index playerNumber into every entry, in all three categories, whose type
	/// equals this icon's type for that category. Perk entries also apply their effect at once.
	/// </summary>
	public void unlockUpgrade()
	{
		foreach(EndlessWeaponUnlocks currentWeapon in EndlessManager.Instance.allWeaponUnlocks)
		{
			if(currentWeapon.weaponType == weaponType)
			{
				currentWeapon.currentLevel[playerNumber] = 1;
			}
		}
		
		foreach(EndlessPowerupUnlocks currentPowerup in EndlessManager.Instance.allPowerupUnlocks)
		{
			if(currentPowerup.powerupType == powerupType)
			{
				currentPowerup.currentLevel[playerNumber] = 1;
			}
		}
		
		foreach(EndlessPerkUnlocks currentPerk in EndlessManager.Instance.allPerkUnlocks)
		{
			if(currentPerk.perkType == perkType)
			{
				currentPerk.currentLevel[playerNumber] = 1;
				
				//special cases-----------------
				//extra life
				if(perkType == HarryController.perkTypes.health)
				{
					// Easy and medium give 4 lives and hard gives 2. The value goes to
					// EndlessManager, the HarryController, GameManager's health tanks and the
					// health display.
					if(GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.medium ||
						GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.easy)
					{
						//one player, medium
						EndlessManager.Instance.livesTotal = 4;
						
						harryCtrlScript.harryHealthLevel = EndlessManager.Instance.livesTotal;
			
						GameManager.Instance.totalHealthTanks = (ObscuredInt)EndlessManager.Instance.livesTotal;
			
						UIManager.Instance.setHarryHealth(harryCtrlScript, 4f);
					}
					if(GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.hard)
					{
						//one player, hard
						EndlessManager.Instance.livesTotal = 2;
						
						harryCtrlScript.harryHealthLevel = EndlessManager.Instance.livesTotal;
			
						GameManager.Instance.totalHealthTanks = (ObscuredInt)EndlessManager.Instance.livesTotal;
			
						UIManager.Instance.setHarryHealth(harryCtrlScript, 2f);
					}
				}
				
				//bubble shield
				if(perkType == HarryController.perkTypes.shield)
				{
					harryCtrlScript.shieldAnim.gameObject.SetActive(true);
				}
				
				//longer combo step
				if(perkType == HarryController.perkTypes.combo)
				{
					// The combo window becomes the base time plus the extra time, with both
					// converted to float.
					GameManager.Instance.currentComboTime = (float)GameManager.Instance.comboTime + (float)GameManager.Instance.extraComboTime;
				}
				
				//faster super walk speed
				if(perkType == HarryController.perkTypes.faster)
				{
					// Switches the HarryController to endless speed and sets the global walking
					// speed to the super walk speed.
					harryCtrlScript.activatedEndlessSpeed = true;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harrySuperWalkSpeed;
				}
			}
		}
	}
}
