/*
 * Forwards floor trigger hits of this collider to the WeaponCrate two levels up, which plays its
 * smoke animation.
 */
using UnityEngine;

public class WeaponCrateCollider : MonoBehaviour {

	[HideInInspector]
	public WeaponCrate crateScript;


	void Awake(){
		crateScript = transform.parent.parent.GetComponent<WeaponCrate>();
	}

	void OnTriggerEnter(Collider coll){
		if(coll.tag == "floor"){
			crateScript.playSmokeAnim();
		}

		if(coll.tag == "weaponCrate"){
		}
	}
}
