/// <summary>
/// This script will update enemy target dependent on the position of the player 
/// </summary>
using UnityEngine;

/// <summary>
/// Turns this transform every frame toward the player, with the aim point's x kept within aimRange
/// of the enemy animator's x.
/// </summary>
public class TriggeredSpawnerSettings : MonoBehaviour 
{
	public EnemyMain_Settings_Base enemyScript;
	public float aimRange = 300.0f;
	public float shootRange = 500.0f;
	public int spawnStageSize = 2;
	public float damagePower = 1.0f;
	public bool aimAtHarry;
	public bool aimUpwards;
	
	private GameObject harryObj;
	
	void Awake()
	{
		// Needs an object tagged "Player"; it is looked up again in Start.
		harryObj = GameObject.FindGameObjectWithTag("Player"); 
	}
	
	void Start () 
	{
		harryObj = GameObject.FindGameObjectWithTag("Player"); 
	}
	
	/// <summary>
	/// Example: with the enemy at x 1000 and aimRange 300, a player at x 1600 is aimed at as x
	/// 1300.
	/// </summary>
	public virtual void Update() 
	{
		//calculate settings each frame
		//adjust bullet direction depending on harrys position to the enemy 
		float playerPosX = Mathf.Clamp(harryObj.transform.position.x, enemyScript.animator.transform.position.x - aimRange ,
		                               enemyScript.animator.transform.position.x + aimRange);
		//lookAt, single direction
		if(aimUpwards)
		{
			// Upward aim ignores the player's height and looks 200 units above this object.
			transform.LookAt(new Vector3(playerPosX, transform.position.y + 200.0f, transform.position.z));
		}
		else
		{
			transform.LookAt(new Vector3(playerPosX, harryObj.transform.position.y + 75.0f, transform.position.z));
		}
	}
}
