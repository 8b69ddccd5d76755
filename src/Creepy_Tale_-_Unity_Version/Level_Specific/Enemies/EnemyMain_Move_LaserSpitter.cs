using UnityEngine;

public class EnemyMain_Move_LaserSpitter : EnemyMain_Move_Base {
	
	/// <summary>
	/// Turns off the state machine while fields are set, and turns it back on last, so no state
	/// runs with half-set parameters.
	/// </summary>
	public void	initialize(Vector3 inputDirection, Vector3 inputPortalPos, SplineExtension inputMainCurve=null, int inputCreationCounter=0, int inputSpawnDir=1){
		enemyScript.fsmManagerScript.gameObject.SetActive(false);
		
		//first parameters
		portalSpawnPos				=	inputPortalPos;
		enemyScript.creationCounter	=	inputCreationCounter;

		//first direction
		direction	=	inputDirection;

		//turn off Spline
		splineMover.enabled	=	false;

		//reassign this
		splineMover.leftRightDirection	=	inputSpawnDir;

		// An inputSpawnDir of 0 leaves the sprite scale unchanged.
		if(inputSpawnDir > 0){
			enemyScript.animator.Sprite.scale	=	Vector3.one; //animator child scale is 		          (x) (y) (z)
		}
		if(inputSpawnDir < 0){
			enemyScript.animator.Sprite.scale	=	new Vector3(-1, 1, 1); //animator child scale is  (x) (y) (z)
		}
		
		
		//take some parameters from the settingsManager
		getSettingsManagerSettings();
		enemyScript.fsmManagerScript.gameObject.SetActive(true);
	}
	
	public override void	getSettingsManagerSettings(){
		pausedAnimOrigSpeed		=	speed;
	}
}
