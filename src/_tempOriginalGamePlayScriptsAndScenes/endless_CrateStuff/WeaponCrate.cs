/*
 * Drives a pooled weapon crate. It falls under gravity that keeps growing, bounces once on the
 * floor, lands on the second floor hit and then shows its weapon icon. initialize picks the weapon
 * and starts a timer that blinks the crate and then calls destroyCrate. destroyCrate also runs
 * when UIManager raises levelTimeIsUp. While the crate is off camera after landing, Update asks
 * UIManager for a left or right notifier carrying the weapon icon clip name, and hides it again
 * once the crate is in view. destroyCrate plays a Destroy clip and despawns the crate into the
 * scientists pool when the clip ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PathologicalGames;

public class WeaponCrate : MonoBehaviour {
	
	/// <summary>
	/// Seconds from initialize until the blink starts; destroyCrate follows 2 seconds later, so 7
	/// seconds in all with the defaults.
	/// </summary>
	public float selfDestructAfter = 5;
	public GameObject crateObj;
	public GameObject crateDustObj;
	public GameObject weaponSymbolObj;
	public GameObject weaponCircleObj;
	public Transform smokePrefabTrans;
	
	[HideInInspector]
	public tk2dSpriteAnimator crateAnimator;
	[HideInInspector]
	public tk2dSpriteAnimator crateDustAnimator;
	[HideInInspector]
	public tk2dSpriteAnimator weaponSymbolAnimator;
	[HideInInspector]
	public tk2dSpriteAnimator weaponCircleAnimator;
	[HideInInspector]
	public bool isGrounded;
	
	/// <summary>
	/// Start value of currentGravity. Each fixed step multiplies it by gravityMultiplier before
	/// subtracting it from the vertical speed, so the pull grows geometrically.
	/// </summary>
	public float gravity = 2;
	public float gravityMultiplier = 1.04f;
	/// <summary>
	/// Upward launch speed in units per second, restored on spawn and on the first floor bounce.
	/// </summary>
	public float ySpeed = 50;
	
	public HarryController.weaponTypes currentWeaponType;

	[HideInInspector]
	public HarryController harryCtrlScript;
	[HideInInspector]
	public int randDirection;
	[HideInInspector]
	public float currentYSpeed;
	[HideInInspector]
	public float currentGravity;
	/// <summary>
	/// Counts floor hits since spawn; the second hit grounds the crate.
	/// </summary>
	[HideInInspector]
	public int hitGroundCounter;
	
	public float bounceForce = 0.5f;
	
	/// <summary>
	/// Subscribing only while enabled keeps a despawned crate from reacting to the level timer.
	/// </summary>
	void OnEnable()
	 {
		UIManager.levelTimeIsUp += destroyCrate;
	 }
	 
	 void OnDisable()
	 {
		UIManager.levelTimeIsUp -= destroyCrate;
	 } 

	void Awake () 
	{
		crateAnimator = crateObj.GetComponent<tk2dSpriteAnimator>();
		crateDustAnimator = crateDustObj.GetComponent<tk2dSpriteAnimator>();
		weaponSymbolAnimator = weaponSymbolObj.GetComponent<tk2dSpriteAnimator>();
		weaponCircleAnimator = weaponCircleObj.GetComponent<tk2dSpriteAnimator>();
		
		setInitialHiddenObjects();
		
		currentYSpeed = ySpeed;
	}
	 
	void Start () 
	{
		harryCtrlScript = SettingsManager.Instance.harryTrans.GetComponent<HarryController>();
	}
	
	/// <summary>
	/// Resets falling state and visuals so a crate reused from the pool starts a fresh launch with
	/// its collider enabled again.
	/// </summary>
	void OnSpawned()
	{
		setInitialHiddenObjects();
		
		crateAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
		
		isGrounded = false;
		hitGroundCounter = 0;
		currentYSpeed = ySpeed;
		currentGravity = gravity;
		
		gameObject.GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Must be called after spawning; it sets currentWeaponType and starts the self-destruct timer.
	/// For random, an int is drawn from LevelManager's unlocked list and cast straight to
	/// weaponTypes, so that list must hold at least one entry.
	/// </summary>
	public virtual void initialize(HarryController.weaponTypes inputWeaponType)
	{
		setInitialHiddenObjects();
		
		StartCoroutine(startSelfDestructTimer());
		
		if(inputWeaponType == HarryController.weaponTypes.random)
		{
			List<int> allowedWeaponTypes = LevelManager.Instance.getAllUnlockedWeaponTypes();
			int randArrayPos = allowedWeaponTypes[UnityEngine.Random.Range(0, allowedWeaponTypes.Count)];
		    currentWeaponType = (HarryController.weaponTypes)randArrayPos;
		}
		else
		{
			// Any other value is taken as given: the loop assigns the enum member equal to
			// inputWeaponType.
			foreach (HarryController.weaponTypes currentWeapon in Enum.GetValues(typeof(HarryController.weaponTypes)))
			{	
				if(currentWeapon == inputWeaponType)
				{
					currentWeaponType = currentWeapon;
				}
			}
		}
		
		SpriteHelper.playClip(crateAnimator, "LightUp");	
	}
	
	public void setInitialHiddenObjects()
	{
		crateObj.SetActive(true);
		crateDustObj.SetActive(false);
		weaponSymbolObj.SetActive(false);
		weaponCircleObj.SetActive(false);
	}
	
	[HideInInspector]
	public Plane[] planes;
	public virtual void Update () 
	{
		// Planes are recomputed every frame so the test follows the main camera's current view.
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if(GeometryUtility.TestPlanesAABB(planes, crateAnimator.GetComponent<Renderer>().bounds))
		{
			if(crateAnimator.transform.position.x < Camera.main.transform.position.x)
			{
				UIManager.Instance.hideLeftCrateNotify();
			}
			else
			{
				UIManager.Instance.hideRightCrateNotify();
			}
		}
		else
		{
			// Off screen, a notifier is shown only once landing has activated the weapon symbol,
			// and it carries the symbol's current clip name.
			if(weaponSymbolObj.activeSelf)
			{
				if(crateAnimator.transform.position.x < Camera.main.transform.position.x)
				{
					UIManager.Instance.showLeftCrateNotify(weaponSymbolAnimator.CurrentClip.name);
				}
				else
				{
					UIManager.Instance.showRightCrateNotify(weaponSymbolAnimator.CurrentClip.name);
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		// The crate moves before gravity is applied, so the first step after launch travels the
		// full ySpeed times fixedDeltaTime.
		moveCrate();
		applyGravity();
	}
	
	/// <summary>
	/// Example with the defaults: gravity 2 becomes 2.08 and the speed drops from 50 to 47.92, then
	/// to 2.1632 and 45.7568 on the next step.
	/// </summary>
	void applyGravity()
	{
		if(!isGrounded)
		{
			currentGravity *= gravityMultiplier;
			currentYSpeed -= currentGravity;
		}
	}
	
	void moveCrate()
	{
		if(!isGrounded)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + (currentYSpeed * Time.fixedDeltaTime), transform.position.z);
		}
	}
	
	/// <summary>
	/// Only the four listed weapon types get an icon clip; any other type leaves the symbol
	/// animator unchanged.
	/// </summary>
	public virtual void setWeaponIcons()
	{
		switch (currentWeaponType)
		{
		    
			case HarryController.weaponTypes.gatlingGun:
				SpriteHelper.playClip(weaponSymbolAnimator, "WeaponIcon_GatlingGun");
				break;
		
			case HarryController.weaponTypes.railGun:
				SpriteHelper.playClip(weaponSymbolAnimator, "WeaponIcon_RailGun");
				break;
			
			case HarryController.weaponTypes.lightningGun:
				SpriteHelper.playClip(weaponSymbolAnimator, "WeaponIcon_ChainLightning");
				break;
			
			case HarryController.weaponTypes.rocketLauncher:
				SpriteHelper.playClip(weaponSymbolAnimator, "WeaponIcon_RocketLauncher");
				break;
		
		}
	}
	
	public void playSmokeAnim()
	{
		PoolManager.Pools["effects"].Spawn(smokePrefabTrans, transform.position, new Quaternion(0f,0f,0f,0f));
	}
	
	/// <summary>
	/// Only floor triggers while airborne count. The first hit relaunches at ySpeed while
	/// currentGravity keeps its grown value, so the bounce rises less high than the launch. The
	/// second hit stops motion and places the circle and symbol at the crate.
	/// </summary>
	public virtual void OnTriggerEnter(Collider coll)
	{
		//hit floor
		if(coll.gameObject.tag == "floor" && !isGrounded)
		{
			hitGroundCounter++;
			playSmokeAnim();
			
			if(hitGroundCounter < 2)
			{
				currentYSpeed = ySpeed;
			}
			else
			{
				isGrounded = true;
				
				SpriteHelper.playClip(crateAnimator, "Idle");

				weaponCircleObj.transform.position = crateObj.transform.position;
				weaponCircleObj.SetActive(true);
				SpriteHelper.playClip(weaponCircleAnimator, "WeaponIcon_Idle");

				weaponSymbolObj.transform.position = crateObj.transform.position;
				weaponSymbolObj.SetActive(true);
				setWeaponIcons();
			}
		}
	}

	/// <summary>
	/// Stopping coroutines first ends the self-destruct timer and its blink. Disabling the collider
	/// stops further floor triggers. The crate copies the scale of the HarryController's current
	/// sprite before playing Destroy.
	/// </summary>
	public virtual void destroyCrate()
	{	
		StopAllCoroutines();
		
		UIManager.Instance.hideLeftCrateNotify();
		UIManager.Instance.hideRightCrateNotify();
		
		gameObject.GetComponent<Collider>().enabled = false;
		crateDustObj.SetActive(false);
		weaponCircleObj.SetActive(false);
		weaponSymbolObj.SetActive(false);
		
		crateAnimator.Sprite.scale = harryCtrlScript.currentMainAnimator.Sprite.scale;
		
		SpriteHelper.playClip(crateAnimator, "Destroy");
		
		crateAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
		
		// The callback clears itself so a reused crate does not despawn again when a later clip
		// finishes.
		crateAnimator.AnimationCompleted = (_sprite, _clip) =>
		{
			PoolManager.Pools["scientists"].Despawn(transform);
		
			crateAnimator.AnimationCompleted = null;
		};	
	}	
	
	/// <summary>
	/// Waits selfDestructAfter seconds, blinks between two colors for 2 seconds, then destroys the
	/// crate. The StopAllCoroutines call in destroyCrate also ends this routine.
	/// </summary>
	public IEnumerator startSelfDestructTimer()
	{
		yield return new WaitForSeconds(selfDestructAfter);
		
		StartCoroutine(SpriteHelper.blinkSpriteValue(crateAnimator, 2f, 0.2f, 0.05f, new Color(0f, 0f, 0f, 1f), new Color(0.5f, 0.5f, 0.5f, 1f)));
		
		if(!gameObject.GetComponent<Collider>().enabled)
		{
			crateAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
		}
		
		yield return new WaitForSeconds(2f);

		destroyCrate();
	}
}
