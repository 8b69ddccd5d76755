/*
 * Drives a shadow or reflection sprite under Harry. Each frame it fades the sprite by the distance
 * down to the nearest platform or floor hit. The reflection type also copies the main animator's
 * clip and scale, and turns itself off once level time is over or Harry's health is zero or less.
 */
using UnityEngine;

public class HarryShadowReflBehaviour : MonoBehaviour {
	public HarryController harryCtrlScript;
	public Material materialToAssign;
	public tk2dUISpriteAnimator mainAnimator;
	public tk2dUISpriteAnimator deathAnimator;
	public tk2dUISpriteAnimator thisAnimator;
	public shadowType currentShadowType;
	public float maxVisDist = 100f;
	public string[] collTagsForBottom = {"platform", "floor"};

	private float origAlphaValue;

	void Start(){
		this.GetComponent<Renderer> ().material = materialToAssign;
		// The sprite's starting alpha becomes the upper limit for the distance fade in Update.
		this.origAlphaValue = thisAnimator.Sprite.color.a;

		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel) {
						if (currentShadowType == shadowType.refl) {
								// Reflections are switched off for tutorial levels.
								this.thisAnimator.gameObject.SetActive (false);
						}
				}
	}

	void Update(){

		if (thisAnimator != null && mainAnimator != null && mainAnimator.CurrentClip != null) {
			if (currentShadowType == shadowType.refl) {
				if (UIManager.Instance.levelTimeHasFinished) {
						gameObject.SetActive (false);
				}

				if (harryCtrlScript.harryHealthLevel <= 0) {
						gameObject.SetActive (false);
				} else {
						thisAnimator.Play (mainAnimator.CurrentClip.name);
						thisAnimator.Sprite.scale = mainAnimator.Sprite.scale;
				}
			}

			
			// The ray starts 10 units above this object, so a surface level with it is still hit.
			RaycastHit checkPointHit = RayHelper.getClosestRayHit (new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), Vector3.down, collTagsForBottom);
			float distance = (transform.position - checkPointHit.point).magnitude;
			// Alpha falls linearly with distance and is capped by the starting alpha. With
			// maxVisDist 100 and a hit 40 units below, 1 - 0.4 gives 0.6, which is then held
			// between 0 and origAlphaValue.
			float curveValue = Mathf.Clamp (1 - (distance / maxVisDist), 0, origAlphaValue);
			thisAnimator.Sprite.color = new Color (thisAnimator.Sprite.color.r, thisAnimator.Sprite.color.g, thisAnimator.Sprite.color.b, curveValue);
		}
	}

	public enum shadowType {
		shadow,
		refl
		
	};
}
