/*
 * Hides both intro skip buttons and the logo, then starts the engine sound, the camera shake, the
 * space ship animation and the camera animation together. The state does nothing per frame and
 * nothing on leaving.
 */
using UnityEngine;

public class State_StartLevel_isAnimatingSpaceShip : FSM_GameState  {
	
	StartLevelStateManager baseScript;

	void Awake() {
		baseScript	= transform.parent.parent.GetComponent<StartLevelStateManager>();
	}
	
	//the space ship lands, its animation events call harry
	public override void onActivate(){

		baseScript.skipIntroWideBtn.gameObject.SetActive(false);
		baseScript.skipIntroCloseBtn.gameObject.SetActive(false);
		baseScript.ansLogo.gameObject.SetActive(false);

		SoundManager.Instance.playSoundSFX(baseScript.spaceShipEngineSFX, false, 0f, Vector3.zero);

		baseScript.camShakeAnim.enabled		= true;
		baseScript.camShakeAnim.Play();

		baseScript.spaceShipAnim.Play();
		baseScript.cameraAnim.Play();

	}
	
	public override void onDeactivate(){

	}
	
}
