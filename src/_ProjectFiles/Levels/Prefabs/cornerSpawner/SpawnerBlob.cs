using UnityEngine;
using System.Collections;

public class SpawnerBlob : EnemyMain_Settings_Base {
	public string _SPAWNERSETTINGS = "SPAWNERSETTINGS";
	public Animation anim;
	public EnemyBulletSpawner spawnCtrl;
	public Vector2 respawnAfter;
	
	public float spawnBlobsEveryNth = 5;
	public int spawnAmount = 5;
	public float spawnRate = 0.2f;
	
	public Transform deathPopTrans;
	
	public GameObject idleObj;
	public GameObject spawnObj;
	public GameObject respawnObj;
	public GameObject[] allSprites;
	public GameObject deadEmptySpriteObj;
	
	public tk2dSpriteAnimator respawnSpriteObj;

	public override void Awake()
	{
		// note: do not call baseclass awake, because it contains initial enemy setting stuff which should only 
		// be apparent at the start of the level. 
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(spawnBlobsAfter());
		// Health is reset here because the base Awake is skipped.
		currentEnergyLevel =energyLevel;
	}
	
	/// <summary>
	/// One attack cycle, which restarts itself at the end. StopAllCoroutines on death or
	/// destruction is what ends the cycle.
	/// </summary>
	IEnumerator spawnBlobsAfter()
	{
		yield return new WaitForSeconds(spawnBlobsEveryNth);
		anim.Play("cornerSpawner_ATTACKSTART");
		anim.PlayQueued("cornerSpawner_ATTACKIDLE");
		yield return new WaitForSeconds(0.8f);
		spawnCtrl.gameObject.SetActive(true);
		spawnCtrl.spawnRate = spawnRate;
		spawnCtrl.bulletsToSpawn = spawnAmount;
		spawnCtrl.initBulletShoot(false);
		// Holds the attack pose until the spawner reports spawnAmount bullets.
		while(spawnCtrl.bulletCounter < spawnAmount)
		{
			yield return new WaitForEndOfFrame();
		}
		spawnCtrl.canShootBullets = false;
		// Lingers four times the spawning time. With 5 bullets at 0.2 s, that is 4 s.
		yield return new WaitForSeconds(spawnAmount * spawnRate * 4);
		anim.Play("cornerSpawner_ATTACKEND");
		anim.PlayQueued("cornerSpawner_IDLE");
		StartCoroutine(spawnBlobsAfter());
		
	}
	
	// callback routine when a bullet hits the enemy
	public override void bulletHit(Collider coll)
	{
		updateEnergyLevel(coll);
		if(currentEnergyLevel <= 0)
		{
			callEnemyDestruction(true, true, LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll));
		}
		else
		{
			// Non-lethal hits only flash and play effects. Lethal hits go straight to destruction.
			StartCoroutine(flashEnemy(animator));
			playEffectsHit();
			playHitAnim();
		}
	}
	
	/// <summary>
	/// Flashes every sprite's material instead of the passed animator. The animator argument is
	/// ignored.
	/// </summary>
	public override IEnumerator flashEnemy(tk2dSpriteAnimator inputAnimator)
	{
		float flashAmount = 0.2f;
		foreach(GameObject obj in allSprites)
		{
			obj.GetComponent<Renderer>().material.SetFloat("_FlashAmount", flashAmount);
		}
		yield return new WaitForSeconds(0.06f);
		
		foreach(GameObject obj in allSprites)
		{
			obj.GetComponent<Renderer>().material.SetFloat("_FlashAmount", 0f);
		}	
	}
	
	public override void playHitAnim()
	{
		// The hit reaction plays only from idle, so it never interrupts the attack animations.
		if(anim.IsPlaying("cornerSpawner_IDLE"))
		{
			anim.Play("cornerSpawner_HIT");
			anim.PlayQueued("cornerSpawner_IDLE");
		}
	}
	
	public override void playDeathAnim() 
	{
		if(!LevelManager.Instance.freezeIsOn)
		{
			// The death pop is skipped while freeze is on.
			Transform effectTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(deathPopTrans, transform.position, Quaternion.identity);
		}
		
		destroyEnemy();
	}
	
	/// <summary>
	/// Hides the blob and starts its respawn instead of removing it.
	/// </summary>
	public override void destroyEnemy() 
	{
		anim.Stop();
		spawnCtrl.gameObject.SetActive(false);
		idleObj.SetActive(false);
		spawnObj.SetActive(false);
		respawnObj.SetActive(false);
		// This must run before the respawn coroutine starts, or it would stop that coroutine too.
		StopAllCoroutines();
		StartCoroutine(respawnBlobAfter());
	}
	
	IEnumerator respawnBlobAfter()
	{
		deadEmptySpriteObj.SetActive(true);
		// Respawn delay is picked between respawnAfter.x and respawnAfter.y.
		yield return new WaitForSeconds(Random.Range(respawnAfter[0], respawnAfter[1]));
		deadEmptySpriteObj.SetActive(false);
		respawnSpriteObj.gameObject.SetActive(true);
		respawnSpriteObj.Play();
		// This handler restores health, the collider and the attack cycle. It then clears itself,
		// so later completions of this animator do nothing here.
		respawnSpriteObj.AnimationCompleted = (spriteAnimator, clip) => 
		{
			respawnSpriteObj.gameObject.SetActive(false);
			anim.Play("cornerSpawner_IDLE");
			spawnCtrl.gameObject.SetActive(true);
			colliderObj.SetActive(true);
			currentEnergyLevel =energyLevel;
			StartCoroutine(spawnBlobsAfter());
			respawnSpriteObj.AnimationCompleted = null;
		};
	}
	
	public override void spawnMeatChunks()
	{
		if(meatCreatorPrefab != null && !LevelManager.Instance.freezeIsOn)
		{
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z + 20);
			Transform effectTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(meatCreatorPrefab.transform, pos, Quaternion.identity);
		}
	}
	
	public override void callEnemyDestruction(bool canSpawnScore, bool canSpawnPowerups, HarryController inputHarryCtrlScript)
	{   
		// to call the Damage effect where the player hits the enemine to destruct
		if(extraDeathEffect !=null &&  inputHarryCtrlScript != null)
		{
			Transform effectTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(extraDeathEffect, transform.position, Quaternion.identity);
			// Effect scale follows collider size. A half-width of 120 gives a scale of 1.5.
			float newScale = (colliderObj.GetComponent<Collider>().bounds.extents.x/80); // here extnets.x/80 character is used to calculate the transform scaling factor
			effectTrans.localScale  = new Vector3(newScale,newScale,newScale);
			
			// to call the large/small destruction effects
			Transform deathTrans = null;
			if(inputHarryCtrlScript.triggerScript.weaponDamagePowerupIsOn) // if character is at powerup mode and hit the enemy, the large or small effect are with orange color
			{
				// Half-widths above 90 pick the large explosion.
				if(colliderObj.GetComponent<Collider>().bounds.extents.x > 90)
				{
					deathTrans = PathologicalGames.PoolManager.Pools["effects"].prefabs["enemy_Large_explosion_double"];
				}
				else
				{
					deathTrans = PathologicalGames.PoolManager.Pools["effects"].prefabs["enemy_Small_explosion_double"];
				}
				
			}
			else// if the character is in normal mode, the large or small effects are with white color 
			{
				if(colliderObj.GetComponent<Collider>().bounds.extents.x > 90)
				{
					deathTrans = PathologicalGames.PoolManager.Pools["effects"].prefabs["enemy_Large_explosion"];
				}else
				{
					deathTrans = PathologicalGames.PoolManager.Pools["effects"].prefabs["enemy_Small_explosion"];
				}
				
			}
			// The explosion spawns slightly in front on z, with a random roll.
			Transform newDeathTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(deathTrans, new Vector3(transform.position.x, transform.position.y, transform.position.z + 2 ), 
				Quaternion.Euler(new Vector3(0,0, Random.Range(0,360))));
			
		}
		isDead = true;
		// Stops the attack cycle and any running flash before the death state.
		StopAllCoroutines();
		callDeathState();
		colliderObj.SetActive(false);
		// spawns the score which is gotten by hitting the ememy
		updateScore(inputHarryCtrlScript);
		
		// call the functions related powerups
		if(canSpawnPowerups)
		{
			spawnPowerups();		
		}
		spawnMeatChunks();
		// call the functions of freeze Level and unfreeze Hit, unfreeze Chunk 
		if (LevelManager.Instance.freezeIsOn)
		{
			PathologicalGames.PoolManager.Pools["effects"].Spawn(unFreezeHitTrans, transform.position, Quaternion.identity);
			PathologicalGames.PoolManager.Pools["effects"].Spawn(unFreezeChunkTrans, transform.position, Quaternion.identity);
		}
		// This ends in destroyEnemy, which starts the respawn coroutine after the
		// StopAllCoroutines above.
		playDeathAnim(); 
	}
}
