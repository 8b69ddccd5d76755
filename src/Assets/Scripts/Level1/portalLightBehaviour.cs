/*
 * Fades a tk2d sprite's alpha to show and hide a portal light. Awake makes the sprite fully
 * transparent. fadeInLight and fadeOutLight step alpha once per rendered frame, and fadeOutLight
 * then deactivates the given door. AnimateLight runs fade-in, hold and fade-out in one timed pass
 * and then deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class portalLightBehaviour : MonoBehaviour
{
	public float fadeInDuration = 0.25f;
	public float holdDuration = 0.75f;
	public float fadeOutDuration = 0.25f;
	
	private tk2dSprite sprite;
	private float elapsedTime;
	private Color spriteColor;
	private float totalDuration;
	
	void Awake()
	{
		sprite = GetComponent <tk2dSprite>();
		setAlpha(spriteColor, sprite, 0);
		totalDuration = fadeInDuration + holdDuration + fadeOutDuration;
	}

	public IEnumerator fadeInLight()
	{
		sprite = GetComponent <tk2dSprite>();
		
		// calculate steps
		int stepSize = (int)((fadeInDuration) / Time.fixedDeltaTime);  
		int counter = 0;
		
		while (counter <= stepSize)
		{
			//dynamically change alpha of materials
			setAlpha(spriteColor, sprite, Mathf.Clamp01(sprite.color.a + Time.fixedDeltaTime / fadeInDuration));
			counter++;
			yield return new WaitForEndOfFrame();
		}
	}
	
		public IEnumerator fadeOutLight(GameObject portalDoor)
	{
		sprite = GetComponent <tk2dSprite>();
		
		// calculate steps
		int stepSize = (int)((fadeOutDuration) / Time.fixedDeltaTime);  
		int counter = 0;
		
		while (counter <= stepSize)
		{
			//dynamically change alpha of materials
			setAlpha(spriteColor, sprite, Mathf.Clamp01(sprite.color.a - Time.fixedDeltaTime / fadeOutDuration));
			counter++;
			yield return new WaitForEndOfFrame();
		}
		
		portalDoor.SetActive(false);
	}
	
	
	/// <summary>
	/// Reads the sprite's colour, changes only alpha and writes the whole colour back, because the
	/// property returns a copy of the struct.
	/// </summary>
	private void setAlpha(Color spriteColor, tk2dSprite sprite, float value)
	{
			spriteColor = sprite.color;
			spriteColor.a = value;
			sprite.color = spriteColor;
	} 
	
	IEnumerator AnimateLight() 
	{
		elapsedTime = 0.0F;
		while(elapsedTime < totalDuration) 
		{
			elapsedTime += Time.deltaTime;
			
			// During the first phase alpha rises linearly from 0 to 1 across fadeInDuration.
			if(elapsedTime < fadeInDuration) 
			{
				spriteColor.a = Mathf.Clamp(elapsedTime / fadeInDuration, 0.0F, 1.0f);
				sprite.color = spriteColor;
			}
			
			if(elapsedTime >= fadeInDuration && elapsedTime < fadeInDuration + holdDuration) 
			{
				spriteColor.a = 1.0f;
				sprite.color = spriteColor;
			}
			
			if(elapsedTime > holdDuration && elapsedTime <= totalDuration) 
			{
				float fadingElapsedTime = elapsedTime - holdDuration - fadeInDuration;
				spriteColor.a = 1.0f - Mathf.Clamp(fadingElapsedTime / fadeOutDuration, 0.0F, 1.0F);
				sprite.color = spriteColor;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		gameObject.SetActive(false);
	}
}
