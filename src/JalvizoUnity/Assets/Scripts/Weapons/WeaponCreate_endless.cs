/*
 * Crate variant whose flow is spawn, bounce, idle and destroy. initialize starts the base
 * self-destruct timer and the idle clip. The empty Update and setWeaponIcons overrides replace the
 * base per-frame and icon behaviour. OnTriggerEnter counts floor hits until the crate settles.
 * destroyCrate halts the timer, plays the destroy clip and returns the object to the "scientists"
 * pool once that clip finishes.
 */
using UnityEngine;

public class WeaponCreate_endless : WeaponCrate
{
    //=================================================================================================================
    public override void initialize(HarryController.weaponTypes inputWeaponType)
    {
        setInitialHiddenObjects();
        // The timer coroutine runs on this component, so the StopAllCoroutines call in
        // destroyCrate cancels it.
        StartCoroutine(startSelfDestructTimer());

        currentWeaponType = inputWeaponType;
        SpriteHelper.playClip(this.crateAnimator, "WeaponCrate_Idle");
        // Resets the scale because destroyCrate overwrites it with the player's sprite scale, and
        // the crate object is reused from the pool.
        crateAnimator.Sprite.scale = Vector3.one;
    }

    //=================================================================================================================
    public override void Update()
    {
    }

    //=================================================================================================================
    public override void setWeaponIcons()
    {
    }

    //=================================================================================================================
    public override void destroyCrate()
    {
        //stop everything
        StopAllCoroutines();
        // The collider is disabled first so the crate raises no further trigger events while the
        // destroy clip plays.
        this.GetComponent<Collider>().enabled = false;

        crateDustObj.SetActive(false);
        weaponCircleObj.SetActive(false);
        weaponSymbolObj.SetActive(false);
        // Copies the player's current sprite scale, including the sign of its x component, so the
        // destroy clip is scaled and mirrored the same way as the player.
        crateAnimator.Sprite.scale = harryCtrlScript.currentMainAnimator.Sprite.scale;
        
        //set color
        SpriteHelper.playClip(this.crateAnimator, "WeaponCrate_Destroy");
        crateAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
        //kill it after clip is done
        crateAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
		{
			// The handler clears itself after despawning, so a clip finishing on the reused crate
			// later does not despawn it again.
			PathologicalGames.PoolManager.Pools["scientists"].Despawn(base.transform);
            crateAnimator.AnimationCompleted = null;
		};
    }

    //=================================================================================================================
	public override void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "floor" && !isGrounded)
        {
            hitGroundCounter++;

            playSmokeAnim();
            // The first floor hit (counter 1) restores the upward speed for one more bounce. The
            // second hit (counter 2) marks the crate grounded, and the isGrounded check above then
            // ignores any later floor contacts.
            if (hitGroundCounter < 2) //multiple bounces
            {
                currentYSpeed = ySpeed;
            }
            else
            {
                isGrounded = true;
                SpriteHelper.playClip(this.crateAnimator, "WeaponCrate_Idle");
            }
        }	
	}

}
