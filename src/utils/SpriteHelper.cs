using UnityEngine;
using System.Collections;

// tk2d sprite helpers: play a clip by name, blink and fade sprites.
public static class SpriteHelper
{

	public static void playClip(this tk2dSpriteAnimator anim, string clipName)
	{
		anim.Play(clipName);
	}

	// blinks the alpha off/on; the blinks get faster from minRate to maxRate (seconds per blink). Ends visible.
	public static IEnumerator blinkSpriteAlpha(tk2dSpriteAnimator anim, float duration, float minRate, float maxRate)
	{
		float elapsedTime = 0;
		bool isVisible = false;

		while (elapsedTime < duration)
		{
			setAlpha(anim, isVisible ? 1f : 0f);
			isVisible = !isVisible;

			float rate = Mathf.Lerp(minRate, maxRate, elapsedTime / duration);
			yield return new WaitForSeconds(rate);
			elapsedTime += rate;
		}

		setAlpha(anim, 1f);
	}

	// alternates the sprite color between colA and colB; the blinks get faster from minRate to maxRate. Ends with colA.
	public static IEnumerator blinkSpriteValue(tk2dSpriteAnimator anim, float duration, float minRate, float maxRate, Color colA, Color colB)
	{
		float elapsedTime = 0;
		bool useColB = true;

		while (elapsedTime < duration)
		{
			anim.Sprite.color = useColB ? colB : colA;
			useColB = !useColB;

			float rate = Mathf.Lerp(minRate, maxRate, elapsedTime / duration);
			yield return new WaitForSeconds(rate);
			elapsedTime += rate;
		}

		anim.Sprite.color = colA;
	}

	public static IEnumerator fadeAllAlphasTo(tk2dSpriteAnimator[] anims, float fromAlpha, float toAlpha, float time)
	{
		float elapsedTime = 0;

		while (elapsedTime < time)
		{
			elapsedTime += Time.deltaTime;
			foreach (tk2dSpriteAnimator anim in anims)
			{
				setAlpha(anim, Mathf.Lerp(fromAlpha, toAlpha, elapsedTime / time));
			}
			yield return null;
		}

		foreach (tk2dSpriteAnimator anim in anims)
		{
			setAlpha(anim, toAlpha);
		}
	}

	public static void turnOffAlphasOfSprites(tk2dSpriteAnimator[] anims)
	{
		foreach (tk2dSpriteAnimator anim in anims)
		{
			setAlpha(anim, 0f);
		}
	}

	static void setAlpha(tk2dSpriteAnimator anim, float alpha)
	{
		Color col = anim.Sprite.color;
		anim.Sprite.color = new Color(col.r, col.g, col.b, alpha);
	}
}
