/*
 * Base for one entry in the upgrade menu, serving weapons, powerups and armor. currentSliderType
 * selects which GameManager lists are read, and currentIndex indexes into them. Level, price, max
 * level and unlock level come from switch-based getters, with armor using fixed values of 1. A
 * purchase runs purchaseButtonPressed, which checks coins, opens the yes/no question and previews
 * the stats. It is followed by yesButtonPressed, which spends coins, calls setUnlockData, plays
 * effects and refreshes, or by noButtonPressed, which restores the entry. While the question is
 * open, boxMoverScript.canMove is false.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class SliderBehaviour : MonoBehaviour
{
    #region public veriables
    // Type of settins
    public enum sliderType { weapon, powerup, armor };


    //public veriables
    public sliderType currentSliderType;

    // Currenty upgrading
    public GameManager.upgradeables currentUpgradeType;
    // selected index
    public int currentIndex;

    //containers for locked and unlockedstate
    public GameObject lockedStateObj;
    /// <summary>
    /// Shown in the unlocked look and hidden in both the locked and full looks.
    /// </summary>
    public GameObject unlockedStateObj;

    //Info labels
    public tk2dTextMesh currentLevelText;
    /// <summary>
    /// Shows the current level plus one, with the current level clamped to at least 1.
    /// </summary>
    public tk2dTextMesh nextLevelText;
    public tk2dTextMesh unlockLevelAtText;
    public tk2dTextMesh priceText;

    /// <summary>
    /// Only written for powerup sliders, by updatePowerupLengthInfo.
    /// </summary>
    public tk2dTextMesh powerupLengthText;

    /// <summary>
    /// Any of the four rows may be left null, and every use checks for null.
    /// </summary>
    public StatsBehaviour statsRow_01_Script;
    public StatsBehaviour statsRow_02_Script;
    public StatsBehaviour statsRow_03_Script;
    public StatsBehaviour statsRow_04_Script;

    //Buttons
    public tk2dUIItem purchaseButton;
    public tk2dUIItem armorSelectButton;
    public tk2dUIItem yesButton;
    public tk2dUIItem noButton;

    //GameObejcts
    public GameObject purchaseQuestionObj;
    /// <summary>
    /// Its parent is the purchase container that the state setters show and hide; the object itself
    /// alternates with purchaseQuestionObj.
    /// </summary>
    public GameObject purchaseStateObj;

    //FX
    public tk2dUISpriteAnimator unlockEffectAnim;

    //LevelProgress
    public ProgressUpgradeBoxBehaviour progressScript;

    //Controller Script Selector
    public UIControllerSelector infoSel;
    /// <summary>
    /// Cursor targets: the purchase icon after a purchase or a cancel, yes while the question is
    /// open, and info once level 3 is reached.
    /// </summary>
    public UIControllerSelector purchaseIconSel;
    public UIControllerSelector yesSel;
    public UIControllerSelector noSel;

    //Box Mover Script
    public SlideBoxMover boxMoverScript;



    #endregion

    #region monobehavior public callbacks

    /// <summary>
    /// Paired with OnDisable so that a disable and enable cycle does not add the handlers twice.
    /// </summary>
    public virtual void OnEnable()
    {
        purchaseButton.OnRelease += purchaseButtonPressed;
        yesButton.OnRelease += yesButtonPressed;
        noButton.OnRelease += noButtonPressed;
    }

    public virtual void OnDisable()
    {
        purchaseButton.OnRelease -= purchaseButtonPressed;
        yesButton.OnRelease -= yesButtonPressed;
        noButton.OnRelease -= noButtonPressed;
    }

    /// <summary>
    /// Stats start from this entry's stored level; for armor the getter returns 1.
    /// </summary>
    public virtual void Start()
    {
        progressScript.updateStats(getCurrentLevel(currentIndex));
        updateInformation(currentIndex);
    }

    #endregion

    #region public functions

    /// <summary>
    /// Checks coins again, then spends them, glows the stats rows, raises the level through
    /// setUnlockData and refreshes the labels and stats. setUnlockData runs before
    /// updateInformation and updateStats so both read the new level.
    /// </summary>
    public virtual void yesButtonPressed()
    {
        int purchasePrice = getPurchasePrice();

        if (GameManager.Instance.totalCoinsCollected < purchasePrice)
        {
            MainMenuBehaviour.Instance.showMessageMenu(I2.Loc.LocalizationManager.GetTermTranslation("MessageMenu/OutOfCoins"),
                                                       I2.Loc.LocalizationManager.GetTermTranslation("MessageMenu/TryCollect"),
                                                       MessageMenu.messageType.infoMessage);
        }
        else
        {
            SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.purchaseUnlockSFX);

            GameManager.Instance.updateTotalCoins(-purchasePrice);
            MainMenuBehaviour.Instance.totalCoinsCollectedText.text = GameManager.Instance.totalCoinsCollected.ToString("N0");
            

            if (statsRow_01_Script != null)
                statsRow_01_Script.playGlowAnim();

            if (statsRow_02_Script != null)
                statsRow_02_Script.playGlowAnim();

            if (statsRow_03_Script != null)
                statsRow_03_Script.playGlowAnim();

            if (statsRow_04_Script != null)
                statsRow_04_Script.playGlowAnim();

            setUnlockData();
            playUnlockEffect();

            updateInformation(currentIndex);
            progressScript.updateStats(getCurrentLevel(currentIndex));
            UIControllerManager.Instance.currentSelScript = purchaseIconSel;

            // At level 3 the purchase container is hidden, and the cursor moves to the info
            // selector instead of the purchase icon set just above.
            if (getCurrentLevel(currentIndex) == 3)
            {
                purchaseStateObj.transform.parent.gameObject.SetActive(false);
                UIControllerManager.Instance.currentSelScript = infoSel;
            }

            // Restores the purchase state and re-enables box sliding and controller input, both of
            // which purchaseButtonPressed switched off.
            purchaseStateObj.SetActive(true);
            purchaseQuestionObj.SetActive(false);

            boxMoverScript.canMove = true;
            UIControllerManager.Instance.activate();
        }
    }

    // Animate fx
    public virtual void playUnlockEffect()
    {
        // Pops the level label from 4x to normal size over 0.2 seconds while the upgrade menu
        // shakes 30 units on x and y for 0.25 seconds.
        MainMenuBehaviour.Instance.unhideAndScale(currentLevelText.gameObject, new Vector3(4f, 4f, 4f), Vector3.one, 0.2f, iTween.EaseType.linear, "none", this.gameObject);
        MainMenuBehaviour.Instance.startShake(MainMenuBehaviour.Instance.upgradeMenuObj, new Vector3(30f, 30f, 0f), 0.25f);

        unlockEffectAnim.gameObject.SetActive(true);
        unlockEffectAnim.Play();
        // Assigned rather than added; the handler clears itself after hiding the effect.
        unlockEffectAnim.AnimationCompleted = (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) =>
        {
            unlockEffectAnim.gameObject.SetActive(false);
            unlockEffectAnim.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Cancels the question. It restores the purchase state, redraws the stats without the
    /// next-level preview, and hands input back to the purchase icon and the box mover.
    /// </summary>
    public void noButtonPressed()
    {
        SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX);

        purchaseStateObj.SetActive(true);
        purchaseQuestionObj.SetActive(false);

        updateStatsBoxes(getCurrentLevel(currentIndex), getMaxUpgradeLevel(currentIndex), "fullOnly");
        updateInformation(currentIndex);

        UIControllerManager.Instance.currentSelScript = purchaseIconSel;
        UIControllerManager.Instance.activate();
        boxMoverScript.canMove = true;
    }

    /// <summary>
    /// With too few coins, only a message appears. Otherwise the question opens, the stats show the
    /// next-level preview and the cursor moves to yes. Both paths activate controller input and
    /// stop the box from sliding.
    /// </summary>
    public virtual void purchaseButtonPressed()
    {
        SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.purchaseClickSFX);

        int purchasePrice = getPurchasePrice();

        if (GameManager.Instance.totalCoinsCollected < purchasePrice)
        {
            MainMenuBehaviour.Instance.showMessageMenu(I2.Loc.LocalizationManager.GetTermTranslation("MessageMenu/OutOfCoins"),
                                                       I2.Loc.LocalizationManager.GetTermTranslation("MessageMenu/TryCollect"),
                                                       MessageMenu.messageType.infoMessage);
        }
        else
        {
            purchaseQuestionObj.SetActive(true);
            purchaseStateObj.SetActive(false);

            updateStatsBoxes(getCurrentLevel(currentIndex), getMaxUpgradeLevel(currentIndex), "fullActive");

            UIControllerManager.Instance.currentSelScript = yesSel;
        }

        UIControllerManager.Instance.activate();

        // The powerup label previews the duration or count one level ahead.
        if(currentSliderType == sliderType.powerup)
        updatePowerupLengthInfo(getCurrentLevel(currentIndex) + 1);

        boxMoverScript.canMove = false;
    }

    #endregion

    #region private functions
    // Set relative info about unlocks for each type
    public void setUnlockData()
    {
        // Weapon and powerup raise the stored level by one and refresh the SettingsManager totals.
        // Armor marks this suit unlocked and as the only selected one, and adds two health tanks.
        switch (currentSliderType)
        {
            case sliderType.weapon:
                GameManager.Instance.allWeaponUnlocks[currentIndex].currentLevel += 1;
                SettingsManager.Instance.updateUpgradeTotals(currentUpgradeType);
                break;

            case sliderType.powerup:
                GameManager.Instance.allPowerupUnlocks[currentIndex].currentLevel += 1;
                SettingsManager.Instance.updateUpgradeTotals(currentUpgradeType);
                break;

            case sliderType.armor:
                GameManager.Instance.allArmorUnlocks[currentIndex].isUnlocked = true;

                foreach (var allUnlocks in GameManager.Instance.allArmorUnlocks)
                {
                    allUnlocks.isSelected = false;
                }

                GameManager.Instance.allArmorUnlocks[currentIndex].isSelected = true;
                GameManager.Instance.totalHealthTanks += 2;
                break;
        }
    }

    //Get the puchase purchase from the
    public int getPurchasePrice()
    {
        int purchasePrice = 0;

        switch (currentSliderType)
        {
            case sliderType.weapon:
                // The price index is the level clamped to 0..2: level 0 pays prices[0], level 1
                // pays prices[1], and level 2 or above pays prices[2].
                purchasePrice = GameManager.Instance.allWeaponSettings[currentIndex].prices[Mathf.Clamp(getCurrentLevel(currentIndex), 0, 2)];
                break;

            case sliderType.powerup:
                purchasePrice = GameManager.Instance.allPowerupSettings[currentIndex].prices[Mathf.Clamp(getCurrentLevel(currentIndex), 0, 2)];
                break;

            case sliderType.armor:
                purchasePrice = GameManager.Instance.allArmorSettings[currentIndex].price;
                break;
        }

        return purchasePrice;
    }

    #endregion
    #region overrides

    /// <summary>
    /// Levels from 1 up to the max show the price and the unlocked look. Level 0 shows the locked
    /// look with its unlock level. A level above the max changes neither look.
    /// </summary>
    public virtual  void updateInformation(int index)
    {
        int currentLevel = getCurrentLevel(index);

        //set the labels
        currentLevelText.text = Mathf.Clamp(currentLevel, 1, 1000).ToString("00");
        // Level 0 reads 01 and 02, and level 2 reads 02 and 03.
        nextLevelText.text = (Mathf.Clamp(currentLevel, 1, 1000) + 1).ToString("00");

        int maxLevel = getMaxUpgradeLevel(index);

        // Set UI Stuff
        if (currentLevel > 0 && currentLevel <= maxLevel)
        {
            priceText.text = getPurchasePrice().ToString("N0");
            setToUnLocked(currentLevel, getMaxUpgradeLevel(index));
        }
        else if (currentLevel == 0)
        {
            // The locked label shows this entry's unlocksAtLevel from settings.
            int offset = getUnlockAtLevel(index);
            setToLocked(offset.ToString("N0"));
        }

        if (currentSliderType == sliderType.powerup)
        {
            //Get current level offset
            updatePowerupLengthInfo(getCurrentLevel(currentIndex));
        }
    }

    /// <summary>
    /// The value is a base setting plus its matching APL value times inputLevel, chosen by
    /// currentIndex: 0 is speed-up duration, 1 is freeze hold, and 2 is rocket count. Other indices
    /// leave the label unchanged. Example: a base of 5 with 1.5 at level 2 gives 8.
    /// </summary>
    void updatePowerupLengthInfo(int inputLevel)
    {
        float calulatedDur = 0;

        switch (currentIndex)
        {
            case 0:
                calulatedDur = SettingsManager.Instance.speedUpDuration + (SettingsManager.Instance.speedUpDurationAPL * inputLevel);
                powerupLengthText.text = "(" + calulatedDur.ToString() + " SECONDS)";
                break;
            case 1:
                calulatedDur = SettingsManager.Instance.freezeHoldFor + (SettingsManager.Instance.freezeHoldForAPL * inputLevel);
                powerupLengthText.text = "(" + calulatedDur.ToString() + " SECONDS)";
                break;
            case 2:
                calulatedDur = SettingsManager.Instance.rocketsNomberOfRockets + (SettingsManager.Instance.rocketsNumberOfRocketsAPL * inputLevel);
                powerupLengthText.text = "(" + calulatedDur.ToString() + " ROCKETS)";
                break;
        }
    }

    /// <summary>
    /// Hides the purchase container and the unlocked container and shows the lock; the unlock text
    /// is written only when that label exists.
    /// </summary>
    public virtual void setToLocked(string lockedText = "none")
    {
        purchaseStateObj.transform.parent.gameObject.SetActive(false);
        lockedStateObj.SetActive(true);
        unlockedStateObj.SetActive(false);

        if (unlockLevelAtText != null)
        {
            unlockLevelAtText.text = lockedText;
        }
    }

    /// <summary>
    /// Set state and update information
    /// </summary>
    /// 
    public virtual void setToUnLocked(int currentLevel = 1, int maxLevels = 3)
    {
        // At the max level there is nothing left to buy, so the purchase container is hidden, for
        // example at level 3 of 3; below the max it is shown.
        if (currentLevel == maxLevels)
        {
            purchaseStateObj.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            purchaseStateObj.transform.parent.gameObject.SetActive(true);
        }

        lockedStateObj.SetActive(false);
        unlockedStateObj.SetActive(true);

        updateStatsBoxes(currentLevel, maxLevels, "fullOnly");
    }

    /// <summary>
    /// The base version hides both the locked and the unlocked containers.
    /// </summary>
    public virtual void setToFull()
    {
        lockedStateObj.SetActive(false);
        unlockedStateObj.SetActive(false);
    }

    /// <summary>
    /// Armor skips this entirely. The fill fractions are getCurrentLevel over maxLevels and one
    /// more than that over maxLevels, so level 1 of 3 gives 0.33 old and 0.67 new. fullOnly shows
    /// the old fill, fullActive adds the next-level preview, and any other mode changes nothing.
    /// </summary>
    public void updateStatsBoxes(int currentLevel = 1, int maxLevels = 3, string mode = "none")
    {
        // Update percentages
        if (currentSliderType != sliderType.armor)
        {
            float progress_all_old = (float)getCurrentLevel(currentIndex) / (float)maxLevels;
            float progress_all_new = (float)(getCurrentLevel(currentIndex) + 1) / (float)maxLevels;

            if (mode == "fullOnly")
            {
                if (statsRow_01_Script != null)
                    statsRow_01_Script.setStats(progress_all_old, 0);

                if (statsRow_02_Script != null)
                    statsRow_02_Script.setStats(progress_all_old, 0);

                if (statsRow_03_Script != null)
                    statsRow_03_Script.setStats(progress_all_old, 0);

                if (statsRow_04_Script != null)
                    statsRow_04_Script.setStats(progress_all_old, 0);
            }

            if (mode == "fullActive")
            {
                if (statsRow_01_Script != null)
                    statsRow_01_Script.setStats(progress_all_old, progress_all_new);

                if (statsRow_02_Script != null)
                    statsRow_02_Script.setStats(progress_all_old, progress_all_new);

                if (statsRow_03_Script != null)
                    statsRow_03_Script.setStats(progress_all_old, progress_all_new);

                if (statsRow_04_Script != null)
                    statsRow_04_Script.setStats(progress_all_old, progress_all_new);
            }
        }
    }

    //Getters

    public int getCurrentLevel(int index){
        // Armor reports level 1 whether or not the suit is unlocked.
        int currentLevel = 0;

        switch (currentSliderType)
        {
            case sliderType.weapon:
                currentLevel = GameManager.Instance.allWeaponUnlocks[index].currentLevel;
                break;

            case sliderType.powerup:
                currentLevel = GameManager.Instance.allPowerupUnlocks[index].currentLevel;
                break;

            case sliderType.armor:
                currentLevel = 1;
                break;
        }

        return currentLevel;
    }

    // This is a bit confusing. But is the amount needed to fill a box up-
    int getMaxUpgradeLevel(int index)
    {
        // Armor has a single level, so level 1 of 1 counts as the max.
        int maxUpgradeLevel = 0;

        switch (currentSliderType)
        {
            case sliderType.weapon:
                maxUpgradeLevel = GameManager.Instance.allWeaponSettings[index].maxLevels;
                break;

            case sliderType.powerup:
                maxUpgradeLevel = GameManager.Instance.allPowerupSettings[index].maxLevels;
                break;

            case sliderType.armor:
                maxUpgradeLevel = 1;
                break;
        }

        return maxUpgradeLevel;
    }

    int getUnlockAtLevel(int index)
    {
        // Enviroment Values
        int unlockAtLevel = 0;

        // Weapons and powerups read unlocksAtLevel from settings; armor returns 1.
        switch (currentSliderType)
        {
            case sliderType.weapon:
                unlockAtLevel = GameManager.Instance.allWeaponSettings[index].unlocksAtLevel;
                break;

            case sliderType.powerup:
                unlockAtLevel = GameManager.Instance.allPowerupSettings[index].unlocksAtLevel;
                break;

            case sliderType.armor:
                unlockAtLevel = 1;
                break;
        }

        return unlockAtLevel;
    }

    #endregion
}
