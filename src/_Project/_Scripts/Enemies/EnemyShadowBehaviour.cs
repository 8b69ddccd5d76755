/*
 * Projects a shadow sprite under an enemy. Each late update it casts a ray straight down from the
 * enemy's animator against objects tagged for the bottom, moves the shadow to the hit point while
 * keeping its own z, fades it with distance and scales it to the enemy sprite's half-width. With
 * no hit, or when the hit object's name contains "Acid", the renderer is switched off. initialize
 * runs from both Start and OnSpawned, so a pooled instance gets its scale and material reset each
 * time it is reused.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class EnemyShadowBehaviour:MonoBehaviour{  
	
	public Material materialToAssign;
	public tk2dSpriteAnimator enemyAnimator;
	public tk2dSpriteAnimator thisAnimator;
	public float maxVisDist = 100f;
	public string[] collTagsForBottom = {
		"platform",
		"floor"
	};

	public float origAlphaValue = 0.5f;
	
	void OnSpawned()
	{
		initialize();
	}

	void initialize()
	{
		thisAnimator.transform.localScale = Vector3.one;
		GetComponent<Renderer>().material = materialToAssign;
		thisAnimator.Sprite.color = new Color(thisAnimator.Sprite.color.r, thisAnimator.Sprite.color.g, thisAnimator.Sprite.color.b, thisAnimator.Sprite.color.a); //init color from editor value to code variable
	}

	void Start()
	{
		initialize();
	}

	/// <summary>
	/// Runs after the frame's Update calls, so the ray starts from the enemy's position after it
	/// has moved this frame.
	/// </summary>
	void LateUpdate()
	{
        //down
        RaycastHit hit = RayHelper.getClosestRayHit(new Vector3(enemyAnimator.transform.position.x, enemyAnimator.transform.position.y, enemyAnimator.transform.position.z), Vector3.down, collTagsForBottom);
		
		if(hit.collider != null && !hit.collider.gameObject.name.Contains("Acid"))
		{
			GetComponent<Renderer>().enabled = true;
			transform.position = new Vector3(hit.point.x, hit.point.y, transform.position.z);
			//change alpha on dist
			float dist = (enemyAnimator.transform.position - hit.point).magnitude;
			// Alpha falls linearly with height and is capped at origAlphaValue. With maxVisDist
			// 100, a distance of 30 gives 0.7, capped to 0.5, while 80 gives 0.2. From 100 upwards
			// the alpha is 0 even though the renderer stays enabled.
			float newAlpha = Mathf.Clamp(1f - dist/maxVisDist, 0f, origAlphaValue);
			thisAnimator.Sprite.color = new Color(thisAnimator.Sprite.color.r, thisAnimator.Sprite.color.g, thisAnimator.Sprite.color.b, newAlpha);
			//calc scale factor --> use x --> is on all cases the smallest side
			float bouncingBlobSize = enemyAnimator.Sprite.GetBounds().extents.x;
            float shadowSize = thisAnimator.Sprite.GetBounds().extents.x;
			// With an enemy half-width of 40 and a shadow half-width of 20, the factor is 2, so
			// the shadow matches the blob's width.
			float scaleFactor = bouncingBlobSize / shadowSize;
			thisAnimator.transform.localScale = new Vector3(scaleFactor,
			                                                scaleFactor,
			                                                scaleFactor);
			
		}
		else
		{
			GetComponent<Renderer>().enabled = false;
			//did not touch ground - hide shadow
		}
	}
} //shadow per blob
