/*
 * Drives the hammer impact effects. startShake plays the impact sound, shakes the camera, shows
 * the glow disk at full opacity and turns the sparks on for two seconds. startFadingDisk later
 * fades that disk out, and the two switch methods swap the bottom sprite's clip.
 */
using UnityEngine;
using System.Collections;

public class HammerController : MonoBehaviour {
	public tk2dSpriteAnimator glowDiskBottom, bottomAnim;
	public Vector3 shakePower;
	public float shakeDuration = .25f;
	public float glowFadingSpeed = .5f;
	public ParticleSystem sparks;
	public AudioSource hammerImpactSFX;

	//call from hammer out anim
	public void startShake(){
		if(hammerImpactSFX != null){
			SoundManager.Instance.playSoundSFX(hammerImpactSFX, false, 0f, new Vector3(0f, 0f, 0f));
		}
		
		CameraShake.Instance.startShake(shakePower, shakeDuration);
		glowDiskBottom.gameObject.SetActive(true);
		glowDiskBottom.Sprite.color = new Color(1f, 1f, 1f, 1f);		//make sure the glowdisk ist visible
		sparks.gameObject.SetActive(true);
		// Each impact starts its own two-second timer that switches the sparks object off.
		StartCoroutine(turnoffParticlesAfter());
	}
	
	IEnumerator turnoffParticlesAfter(){
		yield return new WaitForSeconds(2f);
		
		sparks.gameObject.SetActive(false);
	}
	
	public void startFadingDisk(){
		tk2dSpriteAnimator[] allAnimators = new tk2dSpriteAnimator[]{glowDiskBottom};
		// Fades the disk's alpha from 1 to 0 at glowFadingSpeed; the next startShake sets full
		// alpha again.
		StartCoroutine(SpriteHelper.fadeAllAlphasTo(allAnimators, 1f, 0f, glowFadingSpeed));
	}
	
	public void switchBottomToUpState(){
		SpriteHelper.playClip(bottomAnim, "Hammer_Bottom_Up");
	}
	
	public void switchBottomToDownState(){
		SpriteHelper.playClip(bottomAnim, "Hammer_Bottom");
	}
}
