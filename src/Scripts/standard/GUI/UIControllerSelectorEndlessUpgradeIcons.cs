/*
 * When selected, also opens the info box of this object's UpgradeIconEndless.
 */
using UnityEngine;

public class UIControllerSelectorEndlessUpgradeIcons : UIControllerSelector {
	
	public override void activate() {
		base.activate();
		
		UpgradeIconEndless selScript = GetComponent<UpgradeIconEndless>();
		selScript.showInfoBox();
	}
}
