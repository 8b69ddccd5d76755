/*
 * First loading-screen state. On activation it writes the LEVEL or FLOOR caption with two-digit
 * padding, or a fixed title when there is no GameManager, and tweens both portal halves to the
 * local origin over 0.3 seconds. Only on the first activation does it wait one second and then
 * switch the FSM to State_loadingUI_showInfoPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using InControl;

public class State_loadingUI_showEntrancePortal : FSM_GameState
{
    bool portalIsClosed = false;

    #region Overrides

    public override void onActivate()
    {
		// Handle sub titles for level and maps
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
            {
                LoadingScreenBehaviour.Instance.loadingText.text = "LEVEL " + GameManager.Instance.currentLevelNumber.ToString("00");
            }
            if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
            {
                LoadingScreenBehaviour.Instance.loadingText.text = "FLOOR " + GameManager.Instance.currentMapNumber.ToString("00");
            }
        }
        else
        {
            LoadingScreenBehaviour.Instance.loadingText.text = "BUG BUTCHER";
        }

        closeMainPortal();
    }

    public override void onDeactivate()
    {
    }
    #endregion

    public void closeMainPortal()
    {
        LoadingScreenBehaviour.Instance.moveMenu(LoadingScreenBehaviour.Instance.portalTopObj, Vector3.zero, 0.3f, iTween.EaseType.easeOutBounce, "none", gameObject);
        LoadingScreenBehaviour.Instance.moveMenu(LoadingScreenBehaviour.Instance.portalBottomObj, Vector3.zero, 0.3f, iTween.EaseType.easeOutBounce, "none", gameObject);


        // portalIsClosed stops the reactivation from hideInfoPanel from opening the tip panel a
        // second time.
        if(portalIsClosed == false)
            StartCoroutine(showInfoPanelAfter());

        portalIsClosed = true;
    }

    IEnumerator showInfoPanelAfter()
    {
        yield return new WaitForSeconds(1f);
        LoadingScreenBehaviour.Instance.fsmScript.changeState<State_loadingUI_showInfoPanel>();
    }
}
