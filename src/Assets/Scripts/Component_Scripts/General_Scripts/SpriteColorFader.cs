/*
 * Makes a tk2d sprite pulse between baseColor and targetColor. OnEnable resets the sprite to
 * baseColor and starts a loop that writes the color at the end of every frame. Unscaled time keeps
 * the pulse moving even when the game's time scale changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteColorFader : MonoBehaviour {

	public tk2dSprite sprite;
	public bool takeGlobalSettings;
	public float fadingSpeed = 2f;
	public Color baseColor;
	public Color targetColor;

	private float rColor;
	private float gColor;
	private float bColor;
	private float aColor;
	private UIControllerManager uiController;

	private void OnEnable()
	{
		rColor = baseColor.r;
		gColor = baseColor.g;
		bColor = baseColor.b;
		aColor = baseColor.a; 
		sprite.color = new Color(rColor, gColor, bColor, aColor);
		StartCoroutine(updateColors());

	}

	private IEnumerator updateColors()
	{
		while(true)
		{
			// With takeGlobalSettings set, the channels aren't recomputed, so the stored values
			// are simply written again each frame.
			if(!takeGlobalSettings)
			{
				// PingPong turns unscaled time into a 0-to-1-to-0 ramp taking fadingSpeed seconds
				// each way, and SmoothStep eases each channel along it. With fadingSpeed 2: at t=0
				// the color is base, at t=2 target, at t=4 base again.
				rColor = Mathf.SmoothStep(baseColor.r, targetColor.r, Mathf.PingPong(Time.unscaledTime/fadingSpeed, 1));
				gColor = Mathf.SmoothStep(baseColor.g, targetColor.g, Mathf.PingPong(Time.unscaledTime/fadingSpeed, 1));
				bColor = Mathf.SmoothStep(baseColor.b, targetColor.b, Mathf.PingPong(Time.unscaledTime/fadingSpeed, 1));
				aColor = Mathf.SmoothStep(baseColor.a, targetColor.a, Mathf.PingPong(Time.unscaledTime/fadingSpeed, 1));
			}
			sprite.color = new Color(rColor, gColor, bColor, aColor);
			yield return new WaitForEndOfFrame();
		}
	}
}
