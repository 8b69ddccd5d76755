/*
 * Highlights a tab and passes controller focus to its first selector, which is made the manager's
 * current selector before it is activated. deActivate only hides the highlight.
 */
using UnityEngine;

public class UIControllerTabSelector : MonoBehaviour {
	public GameObject highlightObj;
	public UIControllerTabSelector oldTabSelScript;
	public UIControllerTabSelector nextTabSelScript;
	public UIControllerSelector firstSelScript;
	
	public void activate() {
		if (highlightObj != null) {
			highlightObj.SetActive(true);
		}
		
		if (firstSelScript != null ) {
			print ("\tnow calling activate on firstSelScript " + firstSelScript.gameObject.name);
			UIControllerManager.Instance.currentSelScript = firstSelScript;
			firstSelScript.activate();
		}
	}
	
	public void deActivate() {
		if (highlightObj != null) {
			highlightObj.SetActive(false);
		}
	}
}
