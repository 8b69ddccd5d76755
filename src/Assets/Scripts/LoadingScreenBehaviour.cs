/*
 * Singleton behind the loading screen. It holds the portal halves, the tip panel and the labels,
 * shows load progress on the close button, and lets the async scene load activate once the player
 * dismisses the tip. The child FSM_StateManager runs State_loadingUI_showEntrancePortal and
 * State_loadingUI_showInfoPanel, which call back into Instance for tweens and loading. The
 * info-panel state opens a random tip and starts loadLevelIntoMemory. OnGUI shows the percentage
 * until progress reaches 0.9, and Update then closes the panel on input. hideInfoPanel hides the
 * tips, returns the FSM to the portal state and calls startLevel.
 */
using UnityEngine;

using InControl;

public class LoadingScreenBehaviour : MonoBehaviour
{

    #region monobehavior functions

    //Open Portal
    public GameObject portalTopObj;
    public GameObject portalBottomObj;

    //Loadingstext

    public tk2dTextMesh loadingText;
    public tk2dTextMesh loadingPercentageText;

    // Pro tip popup
    public GameObject proTipInfoMenuObj;
    

    public tk2dUIItem proTipCloseBtn;
    public tk2dTextMesh proTipCloseBtnText;

   	//All proTips
    public System.Collections.Generic.List<GameObject> allProTipTextObjs;


    //Vignette Half Transparent
    public GameObject vignetteHalfTransparentObj;

    //Close Button
    public GameObject proTipCloseBtnObject;

    #endregion

    /// <summary>
    /// Found among the children in Awake and enabled in Start.
    /// </summary>
    [HideInInspector]
    public FSM_StateManager fsmScript;

    #region private and hidden veriables
    //Instance

    public static LoadingScreenBehaviour Instance { get; private set; }

    #endregion
    /// <summary>
    /// Refreshed from InControl's active device on each frame that the panel can be closed.
    /// </summary>
    InputDevice inputDevice;

    /// <summary>
    /// Set by OnGUI once progress reaches 0.9, and cleared when the panel is closed or a new panel
    /// finishes opening.
    /// </summary>
    [HideInInspector]
    public bool isLoaded = false;
    /// <summary>
    /// Set once the tip panel has finished scaling in; together with isLoaded it gates input in
    /// Update.
    /// </summary>
    [HideInInspector]
    public bool proTipIsVisible = false;

    #region monobehavior functions


    /// <summary>
    /// A second copy destroys its own GameObject and returns before touching Instance, so the first
    /// loading screen stays the singleton.
    /// </summary>
    void Awake()
    {
        // First we check if there are any other instances conflicting
        if (Instance != null && Instance != this)
        {
            // If that is the case, we destroy other instances
            Destroy(gameObject);
            return;
        }

        // Here we save our singleton instance
        Instance = this;

        // GetComponentInChildren also searches this GameObject itself.
        fsmScript = GetComponentInChildren<FSM_StateManager>();
    }

    void Start()
    {
        // The FSM is enabled in Start, after Awake has set Instance, so states that read
        // LoadingScreenBehaviour.Instance find it set.
        fsmScript.enabled = true;
        proTipCloseBtn.enabled = true;
    }

    /// <summary>
    /// Refreshes the close-button label, for example progress 0.5 shows 50%. Unity reports 0.9
    /// while a load waits for allowSceneActivation, so 0.9 or more counts as loaded and the label
    /// changes to OK.
    /// </summary>
    void OnGUI()
    {
        if (GameManager.Instance.asyncLevelLoading != null
            && proTipInfoMenuObj.activeInHierarchy)
        {
            proTipCloseBtnText.text = ((int)(GameManager.Instance.asyncLevelLoading.progress * 100)).ToString() + "%";

            if (GameManager.Instance.asyncLevelLoading.progress >= 0.9f)
            {
                isLoaded = true;
                proTipCloseBtnText.text = "OK";
            }
        }
    }

    void Update()
    {
        // Input only counts once the level is loaded and the tip is shown. isLoaded is cleared
        // after starting the close.
        if (isLoaded && proTipIsVisible)
        {
            inputDevice = InputManager.ActiveDevice;

            // Input.anyKey covers keyboard and mouse buttons, and the InControl checks cover
            // controller face buttons and the menu button.
            if (Input.anyKey
                || inputDevice.Action1.WasPressed
                || inputDevice.Action2.WasPressed
                || inputDevice.Action3.WasPressed
                || inputDevice.MenuWasPressed)
            {
                closeInfoPanel();
                isLoaded = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Shrinks the panel to zero over 0.2 seconds, ignoring time scale, and iTween then sends
    /// hideInfoPanel to this GameObject.
    /// </summary>
    public void closeInfoPanel()
    {
        Instance.scaleMenu(Instance.proTipInfoMenuObj, Vector3.zero, 0.2f, iTween.EaseType.easeInBack, "hideInfoPanel", gameObject);
    }
    /// <summary>
    /// Runs as the iTween completion target. It hides the panel and every tip, switches the FSM
    /// back to the entrance-portal state, removes the vignette and then lets the scene activate.
    /// </summary>
    public void hideInfoPanel()
    {
        Instance.proTipInfoMenuObj.SetActive(false);

        foreach (var proTipTextObj in Instance.allProTipTextObjs)
        {
            proTipTextObj.SetActive(false);
        }

        Instance.fsmScript.changeState<State_loadingUI_showEntrancePortal>();
        Instance.vignetteHalfTransparentObj.SetActive(false);
        startLevel();
    }

    #region Unity async loads

    /// <summary>
    /// Does nothing unless a load exists and has reached 0.9. The reference is cleared after
    /// activation is allowed, so a second call does nothing.
    /// </summary>
    public void startLevel()
    {
        // Allow the scene to be activated
        if (GameManager.Instance.asyncLevelLoading != null
            && GameManager.Instance.asyncLevelLoading.progress >= 0.9f)
        {
            GameManager.Instance.asyncLevelLoading.allowSceneActivation = true;

            GameManager.Instance.asyncLevelLoading = null;
        }
    }


    /// <summary>
    /// Load Level or Map into memory
    /// </summary>
    public void loadLevelIntoMemory()
    {
        if (GameManager.Instance == null) { return; } //for testing only

        // Arcade loads level_NN and endless loads map_NN with two-digit padding, so level 7
        // becomes level_07; other modes load nothing.
        if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
        {
            GameManager.Instance.loadLevel("level_" + GameManager.Instance.currentLevelNumber.ToString("00"), true);
        }


        if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
        {
            GameManager.Instance.loadLevel("map_" + GameManager.Instance.currentMapNumber.ToString("00"), true);
        }
    }
    #endregion

    #region Animate Loadingscreen functions

    /// <summary>
    /// All three tween helpers use local values and ignore time scale, so they still run when
    /// Time.timeScale is 0. onCompleteCall is sent by name to objectCaller.
    /// </summary>
    public void scaleMenu(GameObject menuToScale, Vector3 scaleAmount, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
    {
        iTween.ScaleTo(menuToScale, iTween.Hash("scale", scaleAmount,
                                                "islocal", true,
                                                "time", scaleTime,
                                                "easeType", inputEasyType,
                                                "ignoretimescale", true,
                                                "oncomplete", onCompleteCall,
                                                "onCompleteTarget", objectCaller
                                                ));
    }

    public void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
    {
        iTween.MoveTo(menuToMove, iTween.Hash("position", position,
                                                "islocal", true,
                                                "time", moveTime,
                                                "easeType", inputEasyType,
                                                "ignoretimescale", true,
                                                "oncomplete", onCompleteCall,
                                                "onCompleteTarget", objectCaller
                                                ));
    }

    /// <summary>
    /// Activates the object and snaps it to scaleFrom before tweening to scaleTo, so the animation
    /// always starts from the given size.
    /// </summary>
    public void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
    {
        inputObj.SetActive(true);

        inputObj.transform.localScale = scaleFrom;

        iTween.ScaleTo(inputObj, iTween.Hash("scale", scaleTo,
                                            "islocal", true,
                                            "time", scaleTime,
                                            "easeType", inputEasyType,
                                            "ignoretimescale", true,
                                                "oncomplete", onCompleteCall,
                                            "onCompleteTarget", objectCaller
                                            ));
    }

    #endregion
}
