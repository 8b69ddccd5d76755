/*
 * Forwards boss trigger contacts to Enemy_Boss_Main. Bullets count on entry, and on every stay
 * callback while the rail gun is the current weapon. Floor and wall entries are reported
 * separately.
 */
using UnityEngine;
using UnityEngine.Events;

public class Enemy_Boss_BulletCollider:MonoBehaviour{public Enemy_Boss_Main bossScript;
void OnTriggerEnter(Collider coll){if(coll.tag == "bullet"){bossScript.touchedBullet(coll);}}void OnTriggerStay(Collider coll){if(coll.tag == "bullet" && SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun){bossScript.touchedBullet(coll);}}} //bulletcoll
public class Enemy_Boss_GenCollider:MonoBehaviour{public Enemy_Boss_Main bossScript;void OnTriggerEnter(Collider coll){if(coll.tag == "floor"){bossScript.touchedGround(coll);}if(coll.tag == "wall"){bossScript.touchedWall(coll);}} } //Gen Col
