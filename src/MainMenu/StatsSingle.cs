/*
 * Shows one stat pip in one of four states by toggling its full, empty, active and glow objects,
 * and records the state in currentState. setToEmpty, setToActive and setToFull switch at once.
 * animateToFull runs animateGlow, which shows the full object under a glow sprite. The glow
 * shrinks from 3.2 times size to 1 while fading out, then the pip settles into full.
 */
using UnityEngine;
using System.Collections;

public class StatsSingle : MonoBehaviour 
{
	public GameObject fullStateObj;
	public GameObject emptyStateObj;
	public GameObject activeStateObj;
	public tk2dSpriteAnimator glowStateAnim;

	public enum statStates
	{
		empty = 0,
		full = 1,
		hightlighted = 2,
		glowing = 3
	}
	public statStates currentState;


	public void setToEmpty()
	{
		fullStateObj.SetActive(false);
		emptyStateObj.SetActive(true);
		activeStateObj.SetActive(false);
		glowStateAnim.gameObject.SetActive(false);

		currentState = statStates.empty;
	}

	public void setToActive()
	{
		fullStateObj.SetActive(false);
		emptyStateObj.SetActive(false);
		activeStateObj.SetActive(true);
		glowStateAnim.gameObject.SetActive(false);

		currentState = statStates.hightlighted;
	}

	public void setToFull()
	{
		fullStateObj.SetActive(true);
		emptyStateObj.SetActive(false);
		activeStateObj.SetActive(false);
		glowStateAnim.gameObject.SetActive(false);

		currentState = statStates.full;
	}

	public void animateToFull()
	{
		StartCoroutine(animateGlow() );
	}

	//![DevHack] - flying star effect - requires adding the sprite "images_ui_star_glow_02" to the star obj in hierarchy/sprite
	public IEnumerator animateGlow()
    {
		// Marking the pip glowing first stops StatsBehaviour.playGlowAnim from starting it again,
		// since that method animates only highlighted pips.
		currentState = statStates.glowing;
		float fadingSpeed = 5.0f;

		glowStateAnim.Sprite.color = new Color(1, 1, 1, 1);
		glowStateAnim.gameObject.SetActive(true);
		fullStateObj.SetActive(true);
		float scaleValue = 3.2f;

		glowStateAnim.gameObject.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
		float lerpValue = 0;
		while(lerpValue <= 1)
		{
			// Unscaled time at speed 5 takes about 0.2 s and still runs while the game is paused.
			// The loop ends once lerpValue passes 1.
			lerpValue += Time.unscaledDeltaTime * fadingSpeed;
			glowStateAnim.gameObject.transform.localScale = new Vector3(Mathf.Lerp(scaleValue, 1, lerpValue), Mathf.Lerp(scaleValue, 1, lerpValue), Mathf.Lerp(scaleValue, 1, lerpValue));
			glowStateAnim.Sprite.color = new Color(glowStateAnim.Sprite.color.r, glowStateAnim.Sprite.color.g, glowStateAnim.Sprite.color.b, Mathf.Lerp(1, 0, lerpValue));
			yield return new WaitForEndOfFrame();
		}

		setToFull();
	}

}
