/*
 * Runs a floating platform that recoils when hit: the sprite mover jumps up by maxPush and tweens
 * back to its rest position over 0.1 s, ignoring time scale. Destructible platforms also lose
 * energy on each hit and shatter at zero, playing a sound, spawning two effects from the "effects"
 * pool, hiding the sprite, disabling the collider and lowering the acid wall, then optionally
 * respawning. Rail gun bullets that stay inside keep hitting at the shock rate.
 */
using UnityEngine;
using System.Collections;

public class FloatingPlatformBehaviour : MonoBehaviour
{
	public GameObject spriteMover;
	public tk2dSpriteAnimator spriteAnim;
	public Transform despawnEffect;
	public Transform despawnEffectSmoke;
	public float maxPush = 50;
	public float energyLevel = 5;
	public bool canRespawn = true;
	public float respawnAfter = 3;
	public float fadeInTime = 1;
	public bool isDestructible;
	public AudioSource shatterSFX;
	public Transform acidWall;
	


	private float currentEnergyLevel;
	private float shockStartTime;
	private HarryController harryCtrlScript;
	void OnEnable()
	{
		currentEnergyLevel = energyLevel;
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.tag == "bullet")
		{
			bulletHit(coll);
			// The player controller is looked up from the first bullet and reused for later ones.
			if (harryCtrlScript == null)
			{
				harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			}
			if (harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun)
			{
				// Starts the shock timer so OnTriggerStay waits one interval before its first
				// extra hit.
				shockStartTime = Time.time;
			}
		}
	}

	public virtual void OnTriggerStay (Collider coll)
	{
		if (coll.tag == "bullet")
		{
			if (harryCtrlScript == null)
			{
				harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			}
			if ((harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun) && (Time.time > shockStartTime + getShockRate()))
			{
				bulletHit(coll);
				// After this the next hit needs two intervals: rate 0.2 and a hit at 1.0 store
				// 1.2, so the following hit comes after 1.4.
				shockStartTime = Time.time + getShockRate();
			}
		}
	}

	float getShockRate()
	{
		if (LevelManager.Instance.harryCtrlScript.triggerScript.weaponSpeedPowerupIsOn == true)
		{
			// With total 0.3 and multiplier 0.5 the interval is 0.15.
			return SettingsManager.Instance.railGunShockRateTotal * SettingsManager.Instance.railGunShockRateBoostMultiplier;
		}
		return SettingsManager.Instance.railGunShockRateTotal;
	}

	public void bulletHit (Collider coll)
	{
		if (isDestructible == true)
		{
			updateEnergyLevel(coll);
			// Energy 5 hit by damage 5 reaches 0 and shatters the platform.
			if (currentEnergyLevel > 0)
			{
				
				spriteMover.transform.localPosition = new Vector3(0, maxPush, 0);
				iTween.MoveTo(spriteMover, iTween.Hash("position", Vector3.zero,
				                                       "islocal", true,
				                                       "time", .1f, 
				                                       "easeType", iTween.EaseType.easeInCirc,
				                                       "ignoretimescale", true));
			}
			else
			{
				destroyPlatform();
			}
		}
		else
		{
			spriteMover.transform.localPosition = new Vector3(0, maxPush, 0);
			iTween.MoveTo(spriteMover, iTween.Hash("position", Vector3.zero,
			                                       "islocal", true,
			                                       "time", .1f, 
			                                       "easeType", iTween.EaseType.easeInCirc,
			                                       "ignoretimescale", true));
		}
	}

	public void destroyPlatform()
	{
		if (shatterSFX != null)
		{
			SoundManager.Instance.playSoundSFX(shatterSFX, false, 0, transform.position);
		}
		PathologicalGames.PoolManager.Pools["effects"].Spawn(despawnEffect, transform.position, Quaternion.identity);
		PathologicalGames.PoolManager.Pools["effects"].Spawn(despawnEffectSmoke, transform.position, Quaternion.identity);
		spriteAnim.gameObject.SetActive(false);
		GetComponent<Collider>().enabled = false;
		if (acidWall != null)
		{
			acidWall.transform.localPosition = new Vector3(acidWall.transform.localPosition.x, -20, acidWall.transform.localPosition.z);
		}
		if (canRespawn == true)
		{
			StartCoroutine(respawnObjAfter());
		}
	}

	void updateEnergyLevel (Collider coll)
	{
		BulletBehaviour tempScript = coll.GetComponent<BulletBehaviour>();
		if (tempScript == null)
		{
			tempScript = coll.transform.parent.GetComponent<BulletBehaviour>();
		}
		if (tempScript == null)
		{
			// A collider with no BulletBehaviour on itself or its parent costs one energy point.
			currentEnergyLevel--;
		}
		else
		{
			currentEnergyLevel -= tempScript.damagePower;
		}
	}

	IEnumerator respawnObjAfter()
	{
		// Waiting respawnAfter minus fadeInTime makes the blink end at respawnAfter: 3 and 1 give
		// 2 s of waiting and 1 s of blinking.
		yield return new WaitForSeconds(respawnAfter - fadeInTime);
		spriteAnim.Sprite.color = new Color(1, 1, 1, 0);
		spriteAnim.gameObject.SetActive(true);
		yield return StartCoroutine(SpriteHelper.blinkSpriteAlpha(spriteAnim, fadeInTime, .15f, .03f));
		if (acidWall != null)
		{
			acidWall.transform.localPosition = new Vector3(acidWall.transform.localPosition.x, 144, acidWall.transform.localPosition.z);
		}
		// Energy and collider come back only after the blink, so the platform cannot be hit while
		// fading in.
		currentEnergyLevel = energyLevel;
		GetComponent<Collider>().enabled = true;
		spriteAnim.gameObject.SetActive(true);
	}
	
	
	
}
