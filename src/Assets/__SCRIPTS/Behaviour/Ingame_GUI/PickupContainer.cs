using UnityEngine;

public class PickupContainer : MonoBehaviour {

    public enum pickupStates { isSinglePistol, isDualPistol, isLaserGun, isRailGun, isSlowMo, isFreeze, isRocket }
	public GameObject groundExplo;
	
	public pickupStates currentPickupItem;

    public GameObject currentWeapon;
	
	// Use this for initialization
	void Start () {
		// Enabled at Start whatever state the prefab's collider was saved in.
		GetComponent<Collider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
