/*
 * Drives one armor entry in the upgrade menu. It buys the suit for coins, marks it as the selected
 * suit in GameManager.allArmorUnlocks, and switches the entry between three looks: locked,
 * unlocked but not equipped, and equipped. Button releases arrive through handlers wired in
 * OnEnable. purchaseButtonPressed opens a yes/no question, and yesButtonPressed spends coins and
 * calls playUnlockEffect. That in turn runs unlockSuit, which records the unlock through the base
 * class's setUnlockData and refreshes the display. Equipping clears selection on every armor
 * unlock and every equip toggle listed by MainMenuBehaviour before selecting this one, and
 * currentHarrySuit is derived as currentIndex + 1.
 */
using UnityEngine;

/// <summary>
/// Armor variant of SliderBehaviour. It overrides the purchase flow and the state setters, and
/// takes price lookup and setUnlockData from the base class, whose armor branches apply only when
/// currentSliderType is armor.
/// </summary>
public class ArmorSliderBehaviour : SliderBehaviour
{

    #region componets

    /// <summary>
    /// Toggle that equips this suit. Its uiItem release goes to toggleButtonPressed, and its
    /// collider is switched off while the suit is locked.
    /// </summary>
    public tk2dUIToggleButton equipButton;
    /// <summary>
    /// Shown by setToLocked and hidden by setToFull; setToUnLocked leaves it as it is.
    /// </summary>
    public GameObject smallLockDecalObj;
    public tk2dTextMesh advantageText;
    public tk2dTextMesh suitNameText;
    /// <summary>
    /// Played on each equip, and its completion callback hides it again.
    /// </summary>
    public tk2dUISpriteAnimator equipUnlockEffectAnim;

    #endregion

    #region monohabior functions

    /// <summary>
    /// Replaces the base subscriptions and adds the equip toggle; OnDisable removes the same four
    /// handlers, so a disable and enable cycle does not subscribe twice.
    /// </summary>
    public override void OnEnable()
    {
        purchaseButton.OnRelease += purchaseButtonPressed;
        yesButton.OnRelease += yesButtonPressed;
        noButton.OnRelease += noButtonPressed;
        equipButton.uiItem.OnRelease += toggleButtonPressed;
    }

    public override void OnDisable()
    {
        purchaseButton.OnRelease -= purchaseButtonPressed;
        yesButton.OnRelease -= yesButtonPressed;
        noButton.OnRelease -= noButtonPressed;
        equipButton.uiItem.OnRelease -= toggleButtonPressed;
    }

    public override void Start()
    {

        // Stats are only filled for unlocked suits, and the progress box gets currentIndex + 1,
        // the same offset used for currentHarrySuit.
        if (GameManager.Instance.allArmorUnlocks[currentIndex].isUnlocked == true)
        {
            progressScript.updateStats(currentIndex + 1);
        }

        updateInformation(currentIndex);
    }

    #endregion

    #region public functions

    /// <summary>
    /// Equips this suit. Selection is cleared on every armor unlock and every equip toggle first
    /// and then set on this one, so pressing a toggle that was already on still leaves it on.
    /// Example: currentIndex 2 sets currentHarrySuit to (harrySuits)3.
    /// </summary>
    void toggleButtonPressed()
    {
        foreach (var allUnlocks in GameManager.Instance.allArmorUnlocks)
        {
            allUnlocks.isSelected = false;
        }

        GameManager.Instance.allArmorUnlocks[currentIndex].isSelected = false;
        GameManager.Instance.currentHarrySuit = GameManager.harrySuits.none;

        foreach (var armorToggle in MainMenuBehaviour.Instance.allArmorEquipButtons){
            armorToggle.IsOn = false;
        }

        SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.purchaseClickSFX);
        equipButton.IsOn = true;

        GameManager.Instance.allArmorUnlocks[currentIndex].isSelected = true;
        GameManager.Instance.currentHarrySuit = (GameManager.harrySuits)(currentIndex + 1);

        // Pops the toggle from double size back to normal size over 0.075 seconds.
        MainMenuBehaviour.Instance.unhideAndScale(equipButton.gameObject, 
                                                  new Vector3(2f, 2f, 2f),
                                                  Vector3.one,
                                                  0.075f,
                                                  iTween.EaseType.linear,
                                                  string.Empty,
                                                  gameObject);

        equipUnlockEffectAnim.gameObject.SetActive(true);
        equipUnlockEffectAnim.Play();
        // The handler is assigned rather than added, and it clears itself after hiding the effect,
        // so repeated presses leave at most one callback attached.
        equipUnlockEffectAnim.AnimationCompleted = (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) =>
        {
            equipUnlockEffectAnim.gameObject.SetActive(false);
            equipUnlockEffectAnim.AnimationCompleted = null;
        };

        // Refreshes the menu's suit profile after the selection has changed.
        MainMenuBehaviour.Instance.updateSuitProfileInfo();     
    }

    /// <summary>
    /// Unlike the base version, this does not touch the stats boxes, the box mover or controller
    /// activation. With enough coins it swaps to the yes/no question; otherwise it shows a message.
    /// Example: 300 coins against a price of 500 shows the OutOfCoins message.
    /// </summary>
    public override void purchaseButtonPressed()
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


            // Places the controller cursor on the No button's selector.
            UIControllerSelector controllerSelector = noButton.gameObject.GetComponent<UIControllerSelector>();
            UIControllerManager.Instance.setSelectorTo(controllerSelector);
        }
    }

    /// <summary>
    /// The yesButton component is disabled at the start, whichever branch runs. Coins are checked
    /// again because the total may have changed while the question was open.
    /// </summary>
    public override void yesButtonPressed()
    {
        yesButton.enabled = false;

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

            // Coins are deducted through GameManager, then the total is redrawn in N0 format, so
            // 12500 reads as 12,500 in an English culture.
            GameManager.Instance.updateTotalCoins(-purchasePrice);
            MainMenuBehaviour.Instance.totalCoinsCollectedText.text = GameManager.Instance.totalCoinsCollected.ToString("N0");

            playUnlockEffect();
            // Hides the whole purchase container once bought and moves the cursor to the equip
            // toggle, which setToFull has made clickable.
            purchaseStateObj.transform.parent.gameObject.SetActive(false);

            UIControllerSelector controllerSelector = equipButton.gameObject.GetComponent<UIControllerSelector>();
            UIControllerManager.Instance.setSelectorTo(controllerSelector);

            // Resets the purchase and question objects inside the hidden container, so the box is
            // in its purchase state if it is shown again.
            purchaseStateObj.SetActive(true);
            purchaseQuestionObj.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the equipped look before unlockSuit records the unlock. unlockSuit then calls
    /// updateInformation, which for an unlocked, selected suit calls setToFull again.
    /// </summary>
    public override void playUnlockEffect()
    {
        setToFull();

        // Shakes the upgrade menu by 30 units on x and y for 0.25 seconds.
        MainMenuBehaviour.Instance.startShake(MainMenuBehaviour.Instance.upgradeMenuObj, new Vector3(30f, 30f, 0f), 0.25f);

        unlockSuit();


        unlockEffectAnim.gameObject.SetActive(true);
        unlockEffectAnim.Play();
        unlockEffectAnim.AnimationCompleted = (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) =>
        {
            unlockEffectAnim.gameObject.SetActive(false);
            unlockEffectAnim.AnimationCompleted = null;
        };
    }

    #endregion

    #region private functions

    /// <summary>
    /// Records the unlock through setUnlockData, which for the armor slider type also selects this
    /// suit and adds two health tanks. It then repeats the selection on the equip toggles and sets
    /// currentHarrySuit.
    /// </summary>
    void unlockSuit()
    {
        setUnlockData();
        updateInformation(currentIndex);

        foreach (var allUnlocks in GameManager.Instance.allArmorUnlocks)
        {
            allUnlocks.isSelected = false;
        }

        foreach (var armorToggle in MainMenuBehaviour.Instance.allArmorEquipButtons){
            armorToggle.IsOn = false;
        }
        equipButton.IsOn = true;

        GameManager.Instance.allArmorUnlocks[currentIndex].isSelected = true;
        GameManager.Instance.currentHarrySuit = (GameManager.harrySuits)(currentIndex + 1);
        MainMenuBehaviour.Instance.updateSuitProfileInfo();

        // isUnlocked has just been set by setUnlockData when currentSliderType is armor, so the
        // stats row is refreshed here.
        if (GameManager.Instance.allArmorUnlocks[currentIndex].isUnlocked == true)
        {
            progressScript.updateStats(currentIndex + 1);
        }
    }

    #endregion

    #region overrides
    /// <summary>
    /// Picks one of three looks. A suit that is not unlocked gets setToLocked, an unlocked suit
    /// that is not selected gets setToUnLocked, and an unlocked, selected suit gets setToFull. The
    /// price label is written in every case.
    /// </summary>
    public override void updateInformation(int index)
    {
        priceText.text = getPurchasePrice().ToString("N0");

        bool isUnlocked = GameManager.Instance.allArmorUnlocks[index].isUnlocked;

        if (isUnlocked == false)
        {
            setToLocked();
        }
        else if (GameManager.Instance.allArmorUnlocks[index].isSelected == false)
        {
            setToUnLocked(1, 3);
        }
        else
        {
            setToFull();
        }
    }

    /// <summary>
    /// Shows the purchase container, moved to local y -250, along with the lock overlay. It
    /// disables the equip toggle's collider so the toggle stops receiving presses.
    /// </summary>
    public override void setToLocked(string lockedText = "none")
    {
        purchaseStateObj.transform.parent.gameObject.SetActive(true);
        purchaseStateObj.transform.parent.localPosition = new Vector3(0, -250, 0);
        lockedStateObj.SetActive(true);
        equipButton.IsOn = false;
        equipButton.GetComponent<Collider>().enabled = false;
        smallLockDecalObj.SetActive(true);
    }

    /// <summary>
    /// Set state and update information
    /// </summary>
    /// 
    public override void setToUnLocked(int  currentLevel = 1, int maxLevels = 3)
    { 
        // Hides the purchase container and the lock overlay and makes the toggle clickable again,
        // shown off because this suit is not the selected one.
        purchaseStateObj.transform.parent.gameObject.SetActive(false);
        lockedStateObj.SetActive(false);
        equipButton.IsOn = false;
        equipButton.enabled = true;
        equipButton.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Equipped look: the toggle is on and clickable, and the purchase container and small lock are
    /// hidden.
    /// </summary>
    public override void setToFull()
    {
        purchaseStateObj.transform.parent.gameObject.SetActive(false);
        equipButton.enabled = true;
        equipButton.IsOn = true;
        equipButton.GetComponent<Collider>().enabled = true;
        smallLockDecalObj.SetActive(false);
    }

    #endregion
}
