/*
 * Drives a tk2d sprite's alpha over a white tint, in one of two modes: a looping smooth pulse
 * between fadingMinValue and fadingMaxValue, or a single fade from max to min that deactivates the
 * object once the alpha reaches zero.
 */
using UnityEngine;

public class DeathScreenFader : MonoBehaviour {
	public enum fadingTypes {
		loop,
		single
	}
	public tk2dSprite sprite;
	public float fadingSpeed = 2.0f;
	public float fadingMaxValue = 1.0f;
	public float fadingMinValue;
	public fadingTypes currentFadingType = fadingTypes.loop;
	float alphaValue;
	float currentTimeValue;

	void OnEnable() {
		// Re-enabling the object restarts a single fade from the beginning.
		alphaValue = 1.0f;
		currentTimeValue = 0.0f;
	}

	void Update() {
		if (currentFadingType == fadingTypes.loop) {
			// Each sweep between min and max takes fadingSpeed seconds; the default of 2 means 2
			// seconds up and 2 seconds down.
			alphaValue = Mathf.SmoothStep(fadingMinValue, fadingMaxValue, Mathf.PingPong(Time.time/fadingSpeed, 1));
			sprite.color = new Color(1,1,1,alphaValue);
		}
		if (currentFadingType == fadingTypes.single) {
			// The lerp factor reaches 1 after half a second. The object turns itself off only if
			// fadingMinValue is 0 or below; otherwise it stays active at the minimum alpha.
			currentTimeValue += Time.deltaTime*2.0f;
			alphaValue = Mathf.Lerp(fadingMaxValue, fadingMinValue, currentTimeValue);
			sprite.color = new Color(1,1,1,alphaValue);
			if (alphaValue <= 0) {
				gameObject.SetActive(false);
			}
		}
	}
}
