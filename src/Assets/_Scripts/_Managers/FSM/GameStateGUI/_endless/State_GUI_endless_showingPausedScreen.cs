/*
 * Pauses the endless game and shows the pause screen with upgrade panels: one shared panel in
 * single-player, or one per player in two-player. onActivate builds the layout, sets
 * Time.timeScale to 0, pauses the pooled sound effects and subscribes to the message menu's yes/no
 * events. It also starts a coroutine that switches on controller navigation only once no
 * controller is holding its action button. The screen closes on Escape or, in two-player, once
 * both players' waiting containers are active. Both paths hide the menu and change to
 * State_GUI_endless_updateGUI, and onDeactivate undoes the setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class State_GUI_endless_showingPausedScreen : FSM_GameState {
 /// <summary>
 /// Parameterless signature for closeMenuEvent; this is a separate event from the identically named
 /// one on State_GUI_endless_showingUpgradeMenu.
 /// </summary>
 public delegate void EndlessUpgradeMenuEvents();

 /// <summary>
 /// Raised from onDeactivate, so every subscriber runs each time this pause screen closes.
 /// </summary>
 public static event EndlessUpgradeMenuEvents closeMenuEvent;

 /// <summary>
 /// Filled in onActivate so onDeactivate can unpause the same set of sources it paused.
 /// </summary>
 AudioSource[] allSFX;
 UIManager_endless uiScript;

 void Awake(){
	 uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
 }

 void Update(){
	 // Escape is ignored while a message menu is open, so it cannot close the pause screen behind
	 // a confirmation dialog.
	 if(Input.GetKeyUp(KeyCode.Escape)){
		 if(UIManager.Instance.activeMessageMenu != null){
			 return;
		 }
		 
		 
		 // Same close sequence as waitForBothPlayersUpgrades: touch controls come back before the
		 // menu is hidden and the state changes.
		 LevelManager.Instance.activateDialogueAdvancer(false);
		 LevelManager.Instance.activateTouchControls(true);
		 uiScript.callHidePauseMenu();
		 uiScript.fsmManager.changeState<State_GUI_endless_updateGUI>();
	 }
 }

 
 
 
 
 
 public override void onActivate(){
	 //grab the ui script//
	 uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();

	 //turn off base elements//
	 uiScript.pauseEndlessBaseElements.SetActive(false);
	 
	 uiScript.pauseEndlessStatsContainerSingle.gameObject.SetActive(false);
	 
	 
	 //update sound sfx buttons//
	 if(uiScript.volumeCTRL != null){
		 uiScript.volumeCTRL.gameObject.SetActive(true);
	 }
	 uiScript.musicButton.gameObject.SetActive(true);
	 uiScript.soundSFXButton.gameObject.SetActive(true);
	 
	 
	 
	 
	 
	 
	 //update upgrade icons and stats//
	 uiScript.pauseEndlessUpgradeElements.SetActive(true);
	 // In two-player, the waiting containers are reset to inactive so waitForBothPlayersUpgrades,
	 // which exits once both are active, starts from a not-ready state. The back button is hidden,
	 // so this path closes through both players being ready or Escape.
	 if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
		 uiScript.pauseEndlessUpgradeMenuSingle.gameObject.SetActive(false);
		 uiScript.pauseEndlessUpgradeMenuPlayer1.gameObject.SetActive(true);
		 uiScript.pauseEndlessUpgradeMenuPlayer2.gameObject.SetActive(true);		 
		 uiScript.pauseEndlessUpgradeMenuPlayer1.transform.parent.gameObject.SetActive(true);
		 
		 uiScript.pauseEndlessUpgradeMenuPlayer1.updateAllUpgradeIcons();
		 uiScript.pauseEndlessUpgradeMenuPlayer2.updateAllUpgradeIcons();
		 
		 uiScript.pauseEndlessUpgradeMenuPlayer1.doneButton.gameObject.SetActive(true);
		 uiScript.pauseEndlessUpgradeMenuPlayer2.doneButton.gameObject.SetActive(true);
		 
		 uiScript.pauseEndlessUpgradeMenuPlayer1.waitingContainerObj.SetActive(false);
		 uiScript.pauseEndlessUpgradeMenuPlayer2.waitingContainerObj.SetActive(false);
		 
		 uiScript.pauseBackButton.gameObject.SetActive(false);
	 }else{
		 // In single-player, the back button is shown and the panel's done button is hidden.
		 uiScript.pauseBackButton.gameObject.SetActive(true);
		 uiScript.pauseEndlessUpgradeMenuSingle.gameObject.SetActive(true);
		 uiScript.pauseEndlessUpgradeMenuSingle.transform.parent.gameObject.SetActive(true);
		 uiScript.pauseEndlessUpgradeMenuSingle.doneButton.gameObject.SetActive(false);
		 uiScript.pauseEndlessUpgradeMenuSingle.updateAllUpgradeIcons();
	 }
	 
	 

	 // With timeScale 0, time-scaled updates and WaitForSeconds stop, but the WaitForEndOfFrame
	 // loops in this class still advance every frame.
	 Time.timeScale = 0;//pause the game....................................
	 
	 //turn the pause elements on and shit//
	 uiScript.pauseEndlessPauseElements.SetActive(true);
	 
	 //shut off win element if needed//
	 uiScript.pauseEndlessWinElements.SetActive(false);
	 
	 //shut off all sounds//
	 GameObject sfx = GameObject.Find("poolSoundsSFX");
	 // Only runs if the pool object exists; Pause keeps each clip's position so UnPause in
	 // onDeactivate resumes it.
	 if(sfx != null){
		 allSFX = sfx.GetComponentsInChildren<AudioSource>();
		 foreach(AudioSource source in allSFX){
				 source.Pause();
		 }
	 }

	 //play the pause sound//
	 SoundManager.Instance.playSoundUI(uiScript.endlessUpgradeMenuPopupSFX, false, 0.0f, Vector3.zero);
	 SoundManager.Instance.playSoundUI(uiScript.menuSwipeSFX, false, 0.0f, Vector3.zero);
	 
	 //stop harry animations//
	 foreach(HarryController ctrlScript in LevelManager.Instance.allHarryCtrlScripts){
		 // Treats any held left/right input as released, so a Harry walking when the game paused
		 // stops.
		 ctrlScript.inputScript.callLeftOrRightReleased();
	 }

	 StartCoroutine(turnOnControllerAfter());
	 
	 //update music and sound sfx//
	 
	 updateSoundSFXToggles();
	 
	 //hide the dialogue advancer if showing and show the main touch controller layouts
	 LevelManager.Instance.activateDialogueAdvancer(false);
	 LevelManager.Instance.activateTouchControls(false);
	 
	 uiScript.showPauseMenu("none");
		 
	 
	 
	 // Each activation adds one handler pair, and onDeactivate removes it. Confirming the message
	 // reloads the level.
	 MessageMenu.yesPressed += messageConfirmed;
	 MessageMenu.noPressed += messageDeclined;
 }
 
 IEnumerator turnOnControllerAfter(){
	 // Polls every frame until neither player 0 nor player 1 holds Action1, so a held A button is
	 // not taken as a selection once the controller UI is on.
	 while(playerIsHoldingA(0) || playerIsHoldingA(1)){
		 print("waiting until a is released");
		 yield return new WaitForEndOfFrame();
	 }
	 
	 activateUIController();
	 yield break;
 }
 
 /// <summary>
 /// Returns false when asking for player 1 with fewer than two devices, when no device exists, or
 /// when the entry is null; otherwise returns Action1.IsPressed. Example: with one controller,
 /// pIndex 1 returns false without touching Devices[1].
 /// </summary>
 bool playerIsHoldingA(int pIndex){
	 if(pIndex == 1  &&  InControl.InputManager.Devices.Count < 2){
		 return false;
	 }
	 
	 if(InControl.InputManager.Devices.Count == 0){
		 return false;
	 }
	 
	 if(InControl.InputManager.Devices[pIndex] == null){
		 return false;
	 }
	 
	 if(InControl.InputManager.Devices[pIndex].Action1.IsPressed){
		 return true;
	 }
	 return false;
 }
 
 void activateUIController(){
	 
	 uiScript.uiControllerManager.gameObject.SetActive(true);
	 
	  
	 
	 // When currentPlayers is enum value 0, B maps to the back selector and Y/X to home and retry.
	 // Values other than 0 and twoPlayer set no container.
	 if((int)GameManager.Instance.currentPlayers == 0){
		UIControllerManager.Instance.setUIContainer(uiScript.pauseEndlessMenuSelectors);
		
		UIControllerManager.Instance.currentSelB = uiScript.winEndEndlessBackSelector;
		UIControllerManager.Instance.currentSelY = uiScript.winEndEndlessHomeSelector;
		UIControllerManager.Instance.currentSelX = uiScript.winEndEndlessRetrySelector;
	 }
	 
	 
	 if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
		// In two-player, B and B2 map to each player's done selector.
		UIControllerManager.Instance.setUIContainerMulti(uiScript.pauseEndlessMenuSelectorsPlayer1, uiScript.pauseEndlessMenuSelectorsPlayer2);
		
		print("now assigning " + uiScript.pauseEndlessPlayer2DoneSel);
		
		UIControllerManager.Instance.currentSelB = uiScript.pauseEndlessPlayer1DoneSel;
		UIControllerManager.Instance.currentSelB2 = uiScript.pauseEndlessPlayer2DoneSel;
		
		UIControllerManager.Instance.currentSelY = uiScript.winEndEndlessHomeSelector;
		UIControllerManager.Instance.currentSelX = uiScript.winEndEndlessRetrySelector;
		
		StartCoroutine(waitForBothPlayersUpgrades());
	 }
	 
 }
 
 /// <summary>
 /// The readiness check runs before the yield, so one more frame passes after both containers
 /// become active before the screen closes.
 /// </summary>
 IEnumerator waitForBothPlayersUpgrades(){
  bool isTrue = true;
  while(isTrue){
   if(uiScript.pauseEndlessUpgradeMenuPlayer1.waitingContainerObj.activeSelf  &&  uiScript.pauseEndlessUpgradeMenuPlayer2.waitingContainerObj.activeSelf){
    isTrue = false;
   }
	
	yield return new WaitForEndOfFrame();
  }
  
  LevelManager.Instance.activateDialogueAdvancer(false);
  LevelManager.Instance.activateTouchControls(true);
  uiScript.callHidePauseMenu();
  uiScript.fsmManager.changeState<State_GUI_endless_updateGUI>();
  
  yield break;
 }
 
 
 void updateSoundSFXToggles(){
	 tk2dUIToggleButton toggleScriptMusic = UIManager.Instance.musicButton.gameObject.GetComponent<tk2dUIToggleButton>();
	 tk2dUIToggleButton toggleScriptSoundSFX = UIManager.Instance.soundSFXButton.gameObject.GetComponent<tk2dUIToggleButton>();
	 
	 // A multiplier at or below 0.0001 counts as muted. Example: musicMultiplier 0.00005 shows the
	 // off state, while 0.5 shows the on state.
	 if(GameManager.Instance.musicMultiplier <= 0.0001f){
	  toggleScriptMusic.onStateGO.SetActive(false);
	  toggleScriptMusic.offStateGO.SetActive(true);
	 }else{
	  toggleScriptMusic.onStateGO.SetActive(true);
	  toggleScriptMusic.offStateGO.SetActive(false);
	 }
	 
	 if(GameManager.Instance.soundSFXMultiplier <= 0.0001f){
	  toggleScriptSoundSFX.onStateGO.SetActive(false);
	  toggleScriptSoundSFX.offStateGO.SetActive(true);
	 }else{
	  toggleScriptSoundSFX.onStateGO.SetActive(true);
	  toggleScriptSoundSFX.offStateGO.SetActive(false);
	 }
	 
 }
 
 
 
 public override void onDeactivate(){
	 //hide the notification//
	 uiScript.waveNotificationBar.SetActive(false);
	 uiScript.waveNotificationTextMesh.gameObject.SetActive(false);

	 
	 // Restores normal time, undoing the freeze from onActivate.
	 Time.timeScale = 1;
	 
	 SoundManager.Instance.playSoundUI(uiScript.menuSwipeSFX, false, 0.0f, Vector3.zero);
	 
	 
	 if(closeMenuEvent != null){
		 closeMenuEvent();
	 }
	 
	 // Stores the music and SFX choices made on this screen.
	 GameManager.Instance.saveSettings(1);
	 
	 uiScript.uiControllerManager.gameObject.SetActive(false);
	 // All four selectors are cleared so the next menu does not inherit this screen's B, B2, Y and
	 // X targets.
	 UIControllerManager.Instance.currentSelB = null;
	 UIControllerManager.Instance.currentSelB2 = null;
	 UIControllerManager.Instance.currentSelY = null;
	 UIControllerManager.Instance.currentSelX = null;
	 
	 
	 
	 foreach(AudioSource source in allSFX){
		 source.UnPause();
	 }
	 
	// Matches the subscription in onActivate, so handlers do not pile up across pauses.
	MessageMenu.yesPressed -= messageConfirmed;
	MessageMenu.noPressed -= messageDeclined;
 }
 
 
 void messageConfirmed(){
	 UIManager.Instance.callLevelReload();
 }
 
 /// <summary>
 /// Declining leaves the pause screen as it is.
 /// </summary>
 void messageDeclined(){
	
 }
 

}
