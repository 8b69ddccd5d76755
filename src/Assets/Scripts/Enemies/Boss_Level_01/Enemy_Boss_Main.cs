/*
 * Base component for the level-one boss. It holds shared references, energy and reward values, and
 * empty virtual hooks for animation state and for bullet, ground, wall and roof contacts that
 * subclasses override.
 */
using UnityEngine;

public class Enemy_Boss_Main : MonoBehaviour {
    /// <summary>
    /// Values start at 1, so a zero-valued animStates matches no named state.
    /// </summary>
    public enum animStates
	{
		isBouncing = 1,
		isIdle = 2,
		isOnWall = 3,
		isAttacking1 = 4,
		isAttacking2 = 5,
		isAttacking3 = 6,
		isAttacking4 = 7,
		isHit = 8,
		isAnticipating1 = 9,
		isAnticipating2 = 10,
		isAnticipating3 = 11
	}
	
	//manually set:
	public FSM_StateManager fsmManager;
	public tk2dSpriteAnimator animator;
	public tk2dSpriteAnimator freezeAnimator;
	
    public GameObject mainOffsetMover;
	public GameObject healthBarObj;
    public GameObject healthBarScaler;
	
    [HideInInspector]
	public float currentEnergyLevel;

	public float energyLevel = 1000.0f;
	public float damagePower = 2.0f;
    public int coinsToSpawn = 50;
    public int scorePoints = 1000;
	
	
	public virtual void setAnimState(animStates inputAnimState) {}
	public virtual void touchedBullet(Collider coll) {}
    public virtual void touchedGround(Collider coll) { }
    public virtual void touchedWall(Collider coll) { }
    public virtual void touchedRoof(Collider coll) { }
	
	
}
