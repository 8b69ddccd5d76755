/*
 * Plays one burst of side steam when turnOn is called. With freeze on, it shows only the freeze
 * animation and hides it when the clip ends. Otherwise it widens the trigger collider to x scale
 * 3.15 over 0.2 s and plays the steam animation. When that clip ends, it resets the collider scale
 * and hides the animation. getDistToCollider gives the horizontal distance to scaleRefBox's edge
 * on the side the parent faces.
 */
using UnityEngine;

public class ElevatorSideSteamers : MonoBehaviour 
{
	public tk2dSpriteAnimator steamAnim;
	public tk2dSpriteAnimator steamAnimFreeze;
	
	public ElevatorSideSteamActivator steamActivatorScript;
	public BoxCollider triggerColl;
	
	public BoxCollider scaleRefBox;
	
	
	public void turnOn()
	{
		if(LevelManager.Instance.freezeIsOn)
		{
			//do sth different when freeze is on
			steamAnimFreeze.gameObject.SetActive(true);
			steamAnimFreeze.Play();
			
			steamAnimFreeze.AnimationCompleted = delegate(tk2dSpriteAnimator A1, tk2dSpriteAnimationClip A2) 
			{
				steamAnimFreeze.gameObject.SetActive(false);
				steamAnimFreeze.AnimationCompleted = null;
			};
		}
		else
		{
			iTween.ScaleTo(triggerColl.gameObject, iTween.Hash("x", 3.15f, "time", 0.2f, "easeType", iTween.EaseType.linear ));
			
			steamAnim.gameObject.SetActive(true);
			steamAnim.Play();
			
			steamAnim.AnimationCompleted = delegate(tk2dSpriteAnimator A1, tk2dSpriteAnimationClip A2) 
			{
				// Restores the collider widened by the tween so the next burst starts from unit
				// scale.
				triggerColl.transform.localScale = Vector3.one;
				steamAnim.gameObject.SetActive(false);
				steamAnim.AnimationCompleted = null;	
			};
		}
	}
	
	public float getDistToCollider()
	{
		float val = 0;
		//when the parent object is mirrored on negative X
		if(transform.parent.localScale.x < 0)
		{
			val = Mathf.Abs(transform.position.x - scaleRefBox.bounds.min.x);
		}
		//when the parent object has regular sign
		if(transform.parent.localScale.x > 0)
		{
			val = Mathf.Abs(transform.position.x - scaleRefBox.bounds.max.x);
		}
		// A parent x scale of exactly 0 matches neither branch and returns 0.
		return val;
	}

}
