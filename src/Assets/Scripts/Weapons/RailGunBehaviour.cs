/*
 * Keeps a rail gun beam attached to its owner's weapon. initialize sets the owner, offset, damage
 * and hue, then starts the beam clip and a camera shake. Update puts the beam back on the muzzle
 * every frame after the base update. Its collision overrides are empty, so contact neither
 * explodes nor ends the beam.
 */
using UnityEngine;

public class RailGunBehaviour : BulletBehaviour {

	[HideInInspector]
	public Vector3 offset;

	public void initialize(HarryController inputHarryCtrlScript, Vector3 inputOffset, float inputDamagePower, float inputChargeAmount, float inputShockRate, float inputHueShift){
		harryCtrlScript = inputHarryCtrlScript;
		offset = inputOffset;
		damagePower = inputDamagePower;

		gameObject.GetComponent<Renderer>().material.SetFloat("_HueShift", inputHueShift);

		playCorrectClip("RailGun_Beam");
		followMuzzle();

		CameraShake.Instance.startShake(new Vector3(SettingsManager.Instance.railGunShakePower.x, SettingsManager.Instance.railGunShakePower.y, 0f), SettingsManager.Instance.railGunShakeDuration);
	}

	public override void Update(){
		base.Update();

		followMuzzle();
	}

	// sticks to Harry's weapon and turns with her
	private void followMuzzle(){
		Transform triggerTrans = harryCtrlScript.triggerScript.transform;
		float spriteDir = harryCtrlScript.currentMainAnimator.Sprite.scale.x;

		// The offset's x size takes the sign of the sprite's x scale. With offset.x 30 and a scale
		// of 1 or -1, the beam sits 30 units right when facing right and 30 left when facing left.
		transform.position = new Vector3(triggerTrans.position.x + spriteDir * Mathf.Abs(offset.x), triggerTrans.position.y + offset.y, triggerTrans.position.z + offset.z);
	}

	public override void OnTriggerEnter(Collider hitObject){
		// the beam goes through everything, no roof or wall explosions
	}

	public override void hitHead(GameObject hitEnemy = null){

	}

	public override void playRoofExplosion(Collider coll, Vector3 rotation){

	}

	public void destroyRail(){
		destroyBullet();
	}
}
