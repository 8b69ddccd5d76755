/*
 * Second loading-screen state: it scales the tip panel in, shows one random tip and the vignette,
 * resets the close label to 0%, and starts the async load when the scale-in ends.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_loadingUI_showInfoPanel : FSM_GameState
{

    #region Overrides

    public override void onActivate()
	{

		// Enable popup rules panel
		var randomProTipIndex = Random.Range(0, LoadingScreenBehaviour.Instance.allProTipTextObjs.Count);

        // iTween sends callLoadLevelIntoMemory to this GameObject when the panel reaches 0.75
        // scale, so loading starts only after the panel is shown.
        LoadingScreenBehaviour.Instance.unhideAndScale(LoadingScreenBehaviour.Instance.proTipInfoMenuObj,
                                                       Vector3.zero,
                                                       new Vector3(0.75f, 0.75f, 0.75f),
                                                       0.2f,
                                                       iTween.EaseType.easeOutBack,
                                                       "callLoadLevelIntoMemory",
                                                       gameObject);

        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count - 1.
        LoadingScreenBehaviour.Instance.allProTipTextObjs[randomProTipIndex].SetActive(true);
        LoadingScreenBehaviour.Instance.vignetteHalfTransparentObj.SetActive(true);
        LoadingScreenBehaviour.Instance.proTipCloseBtnText.text = "0%";
    }

    void callLoadLevelIntoMemory()
    {
        // Clears isLoaded before setting proTipIsVisible, so Update cannot close the panel on a
        // loaded flag left from an earlier load.
        LoadingScreenBehaviour.Instance.isLoaded = false;
        LoadingScreenBehaviour.Instance.proTipIsVisible = true;
        LoadingScreenBehaviour.Instance.loadLevelIntoMemory();
    }

    public override void onDeactivate()
	{
	}

	#endregion
}
