/*
 * Shows, fills and hides a player's ammo bar. showAmmoBar plays a spawn clip and then switches to
 * the meter clip. hideAmmoBar hides the fill parts and deactivates the bar once the despawn clip
 * ends. ammoBarIsOut guards both, so repeated calls do nothing, and updateAmmoBarBullets rescales
 * only while the bar is out.
 */
using UnityEngine;

public class AmmoBarBehaviourMultiplayer : MonoBehaviour 
{
	public HarryController harryCtrlScript;
	
	public tk2dSpriteAnimator ammoBar;
	public GameObject ammoBarFull;
	public GameObject ammoBarEmpty;
	
	bool ammoBarIsOut;
	
	public void updateAmmoBarBullets(int currentAmmo, int totalAmmo)
	{
		if(ammoBarIsOut)
		{
			// The fill is scaled on y by current over total: 6 of 12 gives 0.5, half height.
			float currentRation = (float)currentAmmo / (float)totalAmmo; 
			ammoBarFull.transform.localScale = new Vector3(1, currentRation,1);
		}
	}
	
	public void showAmmoBar()
	{
		// The fill is reset to full scale even when the bar is already out.
		ammoBarFull.gameObject.transform.localScale = new Vector3(1,1,1);
		if(!ammoBarIsOut)
		{
			ammoBarIsOut = true;
			ammoBar.gameObject.SetActive(true);
			SpriteHelper.playClip(ammoBar,"AmmoMeter_Spawn");
			ammoBarEmpty.gameObject.SetActive(true);
			ammoBarFull.gameObject.SetActive(true);
			
			ammoBar.AnimationCompleted = delegate(tk2dSpriteAnimator A1, tk2dSpriteAnimationClip A2) 
			{
				SpriteHelper.playClip(ammoBar,"AmmoMeter");
				ammoBar.AnimationCompleted = null;
			};
		}
	}
	
	public void hideAmmoBar()
	{
		if(ammoBarIsOut)
		{
			ammoBarIsOut = false;
			ammoBarEmpty.gameObject.SetActive(false);
			ammoBarFull.gameObject.SetActive(false);
			
			SpriteHelper.playClip(ammoBar,"AmmoMeter_Despawn");
			
			ammoBar.AnimationCompleted = delegate(tk2dSpriteAnimator A1, tk2dSpriteAnimationClip A2) 
			{
				ammoBar.gameObject.SetActive(false);
				ammoBar.AnimationCompleted = null;
			};
		}
	}
}
