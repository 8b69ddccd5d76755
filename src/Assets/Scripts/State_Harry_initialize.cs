/*
 * Prepares Harry each time this state is entered. If all suits are unlocked, it picks his main and
 * death animation libraries by player mode, player number and difficulty. It then clears his
 * input, combo, money and score, finds the scene object he walks toward, and points his horizontal
 * direction at it. Component references come from the hierarchy in Awake: this object sits under
 * the state manager, which sits under Harry. When a target is set it hands control to the
 * coming-in state; otherwise Harry is held with zero X speed.
 */
using UnityEngine;

public class State_Harry_initialize : FSM_GameState
{
	//private
	private FSM_StateManager 								fsmManager;

	private HarryMovement 									harryMoveScript;
	private HarryController									harryCtrlScript;
	private InputManagerANS									inputScript;

	void Awake () 
	{
		// The state manager is the direct parent and Harry's components sit on the grandparent, so
		// moving this object elsewhere in the hierarchy breaks every lookup here.
		fsmManager 								= transform.parent.GetComponent<FSM_StateManager>();

		harryMoveScript 						= transform.parent.parent.GetComponent<HarryMovement>();
		harryCtrlScript							= transform.parent.parent.GetComponent<HarryController>();
		inputScript 							= harryCtrlScript.GetComponentInChildren<InputManagerANS>();

	}

	public override void onActivate()
	{

		//PLAYER SWITCH
		if(GameManager.Instance.allHarrySuitsAreUnlocked == true)
		{
			// Single player chooses among three difficulty libraries, while in two-player mode the
			// blue libraries set player 2 apart from player 1.
			if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
			{
				switch(GameManager.Instance.currentLevelDifficulty)
        		{
         			case GameManager.levelDifficulties.easy:

							harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryEasy;
							harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryDeathEasy;
							Debug.Log("**** SET ANIM LIBRARY TO EASY ***"); 
        			 break;
         			case GameManager.levelDifficulties.medium:
							harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryMedium;
							harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryDeathMedium;
							Debug.Log("**** SET ANIM LIBRARY TO MEDIUM ***"); 
         			 break;
         			case GameManager.levelDifficulties.hard:
							harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryHard;
							harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryDeathHard;
							Debug.Log("**** SET ANIM LIBRARY TO HARD ***"); 
         			 break;
        		}
			}
			if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
			{
				if(harryCtrlScript.playerNumber == 1)
				{
					// Only medium and hard have cases in two-player mode; on easy the libraries
					// keep whatever Harry's controller already holds.
					switch(GameManager.Instance.currentLevelDifficulty)
        			{
         				
         				case GameManager.levelDifficulties.medium:
								harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryMedium;
								harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryDeathMedium;
								Debug.Log("**** SET ANIM LIBRARY TO MEDIUM ***"); 
         				 break;
         				case GameManager.levelDifficulties.hard:
								harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryHard;
								harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryDeathHard;
								Debug.Log("**** SET ANIM LIBRARY TO HARD ***"); 
         				 break;
        			}

				}

				if(harryCtrlScript.playerNumber == 2)
				{
					switch(GameManager.Instance.currentLevelDifficulty)
        			{
         				
         				case GameManager.levelDifficulties.medium:
								harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryBlueMedium;
								harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryBlueDeathMedium;
								Debug.Log("**** SET ANIM LIBRARY TO MEDIUM ***"); 
         				 break;
         				case GameManager.levelDifficulties.hard:
								harryCtrlScript.currentMainAnimator.Library				= harryCtrlScript.animLibaryBlueHard;
								harryCtrlScript.currentDeathAnimator.Library 			= harryCtrlScript.animLibaryBlueDeathHard;
								Debug.Log("**** SET ANIM LIBRARY TO HARD ***"); 
         				 break;
        			}

				}




			}

		}
		
		//reset input
		inputScript.callLeftOrRightReleased();


		//initialize harry
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			// The target object's name depends on player mode and number; GameObject.Find returns
			// null for an absent name, and reading .transform on that throws.
			harryMoveScript.targetPos 					= GameObject.Find("HarryTargetPos").transform;
		}
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			if(harryCtrlScript.playerNumber == 1)
			{
				harryMoveScript.targetPos 					= GameObject.Find("HarryTargetPos_01").transform;
			}

			if(harryCtrlScript.playerNumber == 2)
			{
				harryMoveScript.targetPos 					= GameObject.Find("HarryTargetPos_02").transform;
			}
		}

		//set the firebutton to the right color
		UIManager.Instance.updateFireButton();
		
		// Every entry starts a fresh level tally, so combo, money and score from an earlier
		// attempt never carry over; the highest combo starts at 1, not 0.
		harryCtrlScript.currentHighestCombo 			= 1;
		harryCtrlScript.currentCombo 					= 0;
		harryCtrlScript.currentLevelMoney 				= 0;
		harryCtrlScript.currentLevelScore 				= 0;
		
		// Held-key flags are cleared so a key still marked down from before does not keep Harry
		// moving or firing on entry.
		harryCtrlScript.inputScript.leftKeyIsDown		= false;
		harryCtrlScript.inputScript.rightKeyIsDown		= false;
		harryCtrlScript.inputScript.fireIsDown			= false;

		harryCtrlScript.gameObject.GetComponent<Collider>().enabled	= true;

		harryCtrlScript.harryIsGrounded 				= false;

		if(harryMoveScript.targetPos != null)
		{
			harryMoveScript.hasTouchedTargetPos 		= false;
			// Only the X part of the spawn-to-target vector is kept. For example, spawn at x 100
			// and target at x 300 with equal y and z gives dir (1,0,0); if moveDirection's y and z
			// are 0, the result is (1,0,0) and Harry heads right.
			Vector3 dir 								= (harryMoveScript.targetPos.position - harryMoveScript.spawningPos.position).normalized;
			harryMoveScript.moveDirection 				= new Vector3(dir.x, harryMoveScript.moveDirection.y, harryMoveScript.moveDirection.z).normalized;
			// The switch runs after every reset above, so the coming-in state starts from cleared
			// flags and the new direction.
			fsmManager.changeState<State_Harry_isComingIn>();
		}
		else
		{
			// No target was assigned, so Harry is held in place instead of walking in.
			harryMoveScript.currentXSpeed = 0f;
		}

	}

	public override void onDeactivate()
	{
		
	}

}
