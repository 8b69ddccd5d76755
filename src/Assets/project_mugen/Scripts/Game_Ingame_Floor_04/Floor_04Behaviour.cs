/*
 * Runs an endless background loop that alternates between the right and left lava tanks. Each pass
 * waits showBgLavaEvery seconds, plays one tank's animation, lights that side 0.7 s later, turns
 * both lights off 1.5 s after that, then swaps sides and starts the next pass.
 */
using UnityEngine;
using System.Collections;

public class Floor_04Behaviour : MonoBehaviour {
	public tk2dSpriteAnimator leftLighting, rightLighting, lavaTankAnimLeft, lavaTankAnimRight;
	/// <summary>
	/// 1 selects the right-hand tank and light; any other value selects the left.
	/// </summary>
	private int activeSide = 1;
	public float showBgLavaEvery = 2f;
	
	void Start(){
		StartCoroutine(showBGLava());
	}
	
	IEnumerator showBGLava(){
		yield return new WaitForSeconds(showBgLavaEvery);
		
		if(activeSide == 1){
			lavaTankAnimRight.gameObject.SetActive(true);
			lavaTankAnimRight.Play();
			// Hides the tank when its clip ends, then detaches itself so the handler runs only
			// once per play.
			lavaTankAnimRight.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
				lavaTankAnimRight.gameObject.SetActive(false);
				lavaTankAnimRight.AnimationCompleted = null;
			};
		}else{
			lavaTankAnimLeft.gameObject.SetActive(true);
			lavaTankAnimLeft.Play();
			lavaTankAnimLeft.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
				lavaTankAnimLeft.gameObject.SetActive(false);
				lavaTankAnimLeft.AnimationCompleted = null;
			};
		}
		yield return new WaitForSeconds(0.7f);
		if(activeSide == 1){
			rightLighting.gameObject.SetActive(true);
		}else{
			leftLighting.gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(1.5f);
		leftLighting.gameObject.SetActive(false);
		rightLighting.gameObject.SetActive(false);
		
		if(activeSide == 1){
			activeSide = -1;
		}else{
			activeSide = 1;
		}
		// With the default 2 s wait, one pass takes 4.2 s, so each side lights up every 8.4 s.
		StartCoroutine(showBGLava());
	}

}
