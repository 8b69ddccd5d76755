/*
 * Every time the object is enabled, it starts the "FrozenSparkle" clip on each child UI sprite
 * animator at a random time between 0 and 0.75. This keeps the sparkles out of step.
 */
using UnityEngine;

public class FreezeSparkelsBehaviour : MonoBehaviour {

	private tk2dUISpriteAnimator[] allSparkleAnimators;

	public float speed = 500;

	void OnEnable(){
		// The child list is gathered again on each enable, so children added while the object was
		// disabled are included.
		allSparkleAnimators = GetComponentsInChildren<tk2dUISpriteAnimator>();

		foreach(tk2dUISpriteAnimator sparkelAnimator in allSparkleAnimators){
			sparkelAnimator.PlayFrom("FrozenSparkle", UnityEngine.Random.Range(0.0f, 0.75f));
		}
	}

}
