/*
 * Enemy settings for the acid spitter. Clips play through SpriteHelper, and an attack starts
 * spawnScript with the base class's bullet values. A death spawns a pop effect from the "effects"
 * pool, or the unfreeze effect while a freeze is on. Touching a wall turns its move direction away
 * from the wall and flips the sprite to match. Bullets that touch it only count as hits when they
 * come from a rail gun.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemyMain_Settings_AcidSpitter : EnemyMain_Settings_Base {

	public	Transform			deathPopTrans;

	//	spawning from the portal
	public	float			spawnHeightMin			=	200;
	public	float			spawnHeightMax			=	500;
	public	float			spawnSpeedMultiplier	=	1.0f;

	//	attack
	public	Vector2			attackAfter				=	new Vector2(3.0f, 6.0f);
	public	float			anticipateAfter			=	0.2f;
	public	float			anticipateFor			=	0.5f;
	public	float			attackFor				=	0.5f;
	public	float			attackHeightDistance	=	300;
	public	float			attackSpeedX			=	300;
	public	float			attackSpeedY			=	0.5f;
	public	AnimationCurve	attackCurve;
	public	AnimationCurve	speedIncreaseCurve;


	public	override void getSettingsManagerSettings(){
		// Only energy is reset, to its full value.
		currentEnergyLevel			=	energyLevel;
	}


	public	override void playIdleAnim(){
		SpriteHelper.playClip(animator, "Idle");
	}

	public	void	playAnticipateAnim(){
		SpriteHelper.playClip(animator, "Attack_Anticipate");
	}

	public	override void playAttackAnim(){
		SpriteHelper.playClip(animator, "Attack");

		//	spit the acid
		isShooting						=	true;
		// The spawner is switched on before its values are set and initBulletShoot runs.
		// playDeathAnim switches it off again, so a dead spitter stops spitting.
		spawnScript.gameObject.SetActive(true);
		spawnScript.bulletsToSpawn		=	bulletsAmount;
		spawnScript.spawnRate			=	bulletsSpawnRate;
		spawnScript.bulletsDamage		=	bulletsDamagePower;
		spawnScript.bulletsSpeed		=	bulletsSpeed;
		spawnScript.bulletsGravity		=	bulletsGravity;
		spawnScript.initBulletShoot();
	}

	public	override void	playHitAnim(){
		// The hit clip is skipped while anticipating or attacking, so a hit never cuts the attack
		// short.
		if(!animator.IsPlaying("Attack_Anticipate") && !animator.IsPlaying("Attack")){
			SpriteHelper.playClip(animator, "Hit");
			// When the hit clip ends, the spitter returns to idle and the handler removes itself,
			// so later clips do not fall back to idle.
			animator.AnimationCompleted	=	delegate {
				playIdleAnim();
				animator.AnimationCompleted = null;
			};
		}
	}

	public	override void	callDeathState(){
		fsmManagerScript.changeState<State_AcidSpitter_isDead>();
	}

	public	override void	playDeathAnim(){
		spawnScript.gameObject.SetActive(false);

		//check if we died because of a freeze or not
		if(LevelManager.Instance.freezeIsOn){		//freeze hit
			PoolManager.Pools["effects"].Spawn(unFreezeHitTrans, animator.transform.position, new Quaternion(0.0f,0.0f,0.0f,0.0f));
		} else {								//normal behaviour
			PoolManager.Pools["effects"].Spawn(deathPopTrans, animator.transform.position, new Quaternion(0.0f,0.0f,0.0f,0.0f));
		}
		destroyEnemy();
	}

	public	override void	lookAtMoveDir(){
		EnemyMain_Move_AcidSpitter	spitterMoveScript	=	(EnemyMain_Move_AcidSpitter)moveScript;

		if(spitterMoveScript.acidSpitterMoveDirection.x < 0){
			// The sign of scale.x mirrors the sprite, and Abs keeps its size. For example, a
			// scale.x of 2 moving left becomes -2.
			animator.Sprite.scale 	=	new Vector3(-Mathf.Abs(animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
		} else {
			animator.Sprite.scale 	=	new Vector3(Mathf.Abs(animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
		}
	}

	public	override void	bounceOffWall(Collider coll){
		EnemyMain_Move_AcidSpitter	spitterMoveScript	=	(EnemyMain_Move_AcidSpitter)moveScript;

		//	turn around, away from the wall
		if(coll.transform.position.x < transform.position.x){
			spitterMoveScript.acidSpitterMoveDirection	=	new Vector3(1, 0, 0);
		} else {
			spitterMoveScript.acidSpitterMoveDirection	=	new Vector3(-1, 0, 0);
		}
		lookAtMoveDir();
	}

	public	override void	bounceOffBullet(Collider coll){

		//check whether Harry has hit the enemy with a railgun. If she has, then the enemy takes the hit
		if(!isDead && !isInvincible && !isInsidePortal){
			HarryController	tempHarry	=	LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);

			if(tempHarry.currentWeaponType == HarryController.weaponTypes.railGun && railGunCanHit){
				bulletHit(coll);
			}
		}
	}
}
