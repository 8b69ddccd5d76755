/*
 * Pooled freeze grenade that runs from launch to explosion to freeze. initialize stores the
 * controller, plays the explosion sound and launches the grenade. The launch is an iTween rise
 * that ignores time scale and calls callExplosion by name when it completes. callExplosion snaps
 * the grenade to mid-screen height and plays the explode clip. When that clip completes, it starts
 * the looping freeze sound, sets the level freeze flag and shows both freeze overlays. It then
 * ends speed-up on the controller, calls the powerup and returns the grenade to the "powerups"
 * pool.
 */
using UnityEngine;
using System;

public class FreezeGrenadeBehaviour : MonoBehaviour
{
    //ref
    public AudioSource audioFreezeGrenadeExplosion;
    public AudioSource audioFreezeIdle;
    /// <summary>
    /// Fetched in Awake, which runs before the spawner calls initialize.
    /// </summary>
    private tk2dUISpriteAnimator animator;
    /// <summary>
    /// The controller is set per launch in initialize and used by the explosion completion handler.
    /// </summary>
    private HarryController harryCtrlScript;

    //props
    public float grenadeSpeed = 600f;
    public float gravity = 30f;

    //=================================================================================================================
    /// <summary>
    /// specific initialize for this powerup
    /// </summary>
    public void initialize(HarryController inputHarry)
    {
        harryCtrlScript = inputHarry;
        resetValues();
        callFireFreezeGrenade();
        // The explosion sound plays at launch, not when the grenade explodes.
        SoundManager.Instance.playSoundSFX(audioFreezeGrenadeExplosion, false, 0f, new Vector3(0f, 0f, 0f));
    }

    //=================================================================================================================
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Awake()
    {
        animator = base.GetComponent<tk2dUISpriteAnimator>();
    }

    //=================================================================================================================
    private void callFireFreezeGrenade()
    {
        animator.Sprite.color = new Color(1f, 1f, 1f, 1f);
        SpriteHelper.playClip(animator, "FreezeGrenade");
        // The rise is 400 units up over 0.25 seconds and ignores Time.timeScale, so the slowed
        // time set elsewhere does not stretch it. iTween calls callExplosion by its string name on
        // onCompleteTarget, so renaming the method breaks the chain without a compile error.
        iTween.MoveBy(this.gameObject, iTween.Hash(
            "amount", new Vector3(0, 400f, 0),
            "islocal", true,
            "time", 0.25f,
            "easeType", iTween.EaseType.linear,
            "ignoretimescale", true,
            "oncomplete", "callExplosion",
            "onCompleteTarget", this.gameObject
        ));
    }

    //=================================================================================================================
    private void callExplosion()
    {
        // y becomes half the screen height in pixels, for example 540 on a 1080-pixel-tall screen.
        // x and z are kept.
        base.transform.position = new Vector3(base.transform.position.x, Screen.height / 2f, base.transform.position.z);
        SpriteHelper.playClip(animator, "FreezeGrenadeExplode");
                Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onComplete = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
        {
            // The previous freeze loop is deleted before a new one starts, so the controller holds
            // only one looping freeze sound.
            harryCtrlScript.deleteFreezeIdleSound();
            harryCtrlScript.currentFreezeIdleAudio = SoundManager.Instance.playSoundSFX(audioFreezeIdle, true, 0f, new Vector3(0f, 0f, 0f));
            LevelManager.Instance.freezeIsOn = true;
            UIManager.Instance.freezeScreenLeft.SetActive(true);
            UIManager.Instance.freezeScreenRight.SetActive(true);
            // Speed-up is turned off before callPowerup applies the freeze.
            harryCtrlScript.turnSpeedUpOFF();
            harryCtrlScript.callPowerup();
            // The handler is cleared after despawning, so the pooled grenade does not rerun the
            // freeze when a later clip finishes.
            PathologicalGames.PoolManager.Pools["powerups"].Despawn(base.transform);
            animator.AnimationCompleted = null;
        };
        animator.AnimationCompleted = onComplete;
    }

    //=================================================================================================================
    private void resetValues()
    {
        // Hides the sprite by setting its alpha to 0.
        animator.Sprite.color = new Color(1f, 1f, 1f, 0f);
    }

    public delegate void freezeEvent();
}
