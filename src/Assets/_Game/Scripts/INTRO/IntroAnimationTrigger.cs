/*
 * Forwards each call to one of two scripts and adds no logic of its own. Logo, comic and BB-logo
 * calls go to the StartLevelStateManager found by object name in Awake. Spaceship calls go to the
 * SpaceShipBehaviour assigned in the inspector. Both references must be set before any forwarded
 * call arrives.
 */
using UnityEngine;

public class IntroAnimationTrigger : MonoBehaviour {

	public	SpaceShipBehaviour 		spaceShipScript;
	private	StartLevelStateManager 	baseScript;
	
	void Awake() {
		// Looked up by exact GameObject name in Awake. If no object has that name, Find returns
		// null and GetComponent throws, so every later base-script call depends on this lookup
		// succeeding.
		baseScript = GameObject.Find("startLevelStateManager").GetComponent<StartLevelStateManager>();
	}
	
	// ************* BIG ANS LOGO *************
	public void callFadeInLogo(){
		baseScript.callFadeInLogo();
	}
	
	public void callFadeOutLogo() {
		baseScript.callFadeOutLogo();
	}
	
	public void callComicAnimation() {
		baseScript.callComicAnim();
	}
	
	
	
	// ************* SPACE SHIP *************
	public void callLandingGear() {
		// Needs spaceShipScript assigned in the inspector; unlike baseScript, it is not looked up
		// at runtime.
		spaceShipScript.callLandingGear();
	}
	
	public void callTurnEngineOff() {
		spaceShipScript.callTurnEngineOff();
	}
	
	public void callLandedClip() {
		spaceShipScript.callLandedClip();
	}
	
	public void callLandedShake() {
		spaceShipScript.callLandedShake();
	}
	
	public void callLandingSmoke() {
		spaceShipScript.callLandingSmoke();
	}
	
	public void callWind() {
		spaceShipScript.callWind();
	}
	
	
	
	// ************* BIG BB LOGO *************
	public void callBBFadeIn() {
		baseScript.callBBFadeIn();
	}
	
	public void callBBFadeOut() {
		baseScript.callBBFadeOut();
	}
	
	
}
