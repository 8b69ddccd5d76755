/*
 * Knocks the parent transform up by maxPush when a bullet hits, then eases it back to zero in 0.1
 * seconds and replays the clip saved at the hit. While a rail gun bullet stays in the trigger, the
 * knock repeats, limited by a shock rate that a weapon speed powerup scales. The player controller
 * is looked up once from the first bullet collider and then cached.
 */
using UnityEngine;

public class MushRoomBulletHit : MonoBehaviour {
	public Animation animCtrl;
	Transform moveCtrl;
	public float maxPush = 30;
	float shockStartTime;

	HarryController harryCtrlScript;



	void Start () {
		moveCtrl = transform.parent;
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == "bullet")
		{
			bulletHit(coll);
			
			if(harryCtrlScript == null)
			{
				harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			}
			
			if(harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun)
			{


				shockStartTime = Time.time;
			}
						
		}
	}
	
	public virtual void OnTriggerStay(Collider coll)
	{
		if(coll.tag == "bullet")
		{
			if(harryCtrlScript == null)
			{
				harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			}
			
			if(harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun)
			{
				if(Time.time > shockStartTime + getShockRate())
				{
					bulletHit(coll);
					// The next allowed time is set one rate past now, and the check above adds the
					// rate again, so repeats come every two rates. For example, rate 0.1 at time 5
					// allows the next knock only after 5.2.
					shockStartTime = Time.time + getShockRate();
									
				}
			}			
		}
	}

	float getShockRate()
	{
		if(LevelManager.Instance.harryCtrlScript.triggerScript.weaponSpeedPowerupIsOn)
		{
			return SettingsManager.Instance.railGunShockRateTotal * SettingsManager.Instance.railGunShockRateBoostMultiplier;
		}
		return SettingsManager.Instance.railGunShockRateTotal;
	}

	string origClip;
	public void bulletHit(Collider coll)
	{
		// This reads the Animation's default clip, not whichever state happens to be playing, and
		// continueAnim replays it by name once the tween completes.
		origClip = animCtrl.clip.name;
		print("origClip is "+origClip);
		animCtrl.Stop();
		moveCtrl.transform.localPosition = new Vector3(0,maxPush,0);
		iTween.MoveTo(moveCtrl.gameObject, iTween.Hash("position",Vector3.zero,"islocal",true, "time", 0.1f, "easeType",iTween.EaseType.easeInCirc, "ignoretimescale",true, "oncomplete", "continueAnim", "onCompleteTarget", gameObject));

	}

	void continueAnim()
	{
		print("now playing origClip "+origClip);

		animCtrl.Play(origClip);
	}
}
