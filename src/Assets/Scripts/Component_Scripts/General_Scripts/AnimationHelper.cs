/*
 * Starts the object's Animation after timeOffset seconds. From then on, every frame it pauses or
 * resumes every animation state by following LevelManager's freezeIsOn flag.
 */
using UnityEngine;
using System.Collections;

public class AnimationHelper : MonoBehaviour {

	public float timeOffset = 2f;
	
	private Animation currentAnimation;
	private bool animationStarted;
	
	private void Awake()
	{
		currentAnimation = GetComponent<Animation>();
	}
	
	private void Start()
	{
		StartCoroutine(startAnimAfter(timeOffset));
	}
	
	private void Update()
	{
		// Before playback starts, the states are left alone, so a freeze during the delay has no
		// effect here.
		if(animationStarted)
		{
			if(LevelManager.Instance.freezeIsOn)
			{
				foreach(AnimationState currentState in currentAnimation)
				{
					currentState.speed = 0;
				}
			}
			else
			{
				foreach(AnimationState currentState in currentAnimation){
					currentState.speed = 1;
				}
			}
		}
	}
	
	private IEnumerator startAnimAfter(float waitingtime)
	{
		animationStarted = false;
		yield return new WaitForSeconds(waitingtime);
		animationStarted = true;
		currentAnimation.Play();
	}
}
