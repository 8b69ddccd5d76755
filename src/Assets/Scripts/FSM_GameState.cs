using UnityEngine;

/// <summary>
/// Every state must implement onActivate and onDeactivate as its entry and exit hooks.
/// </summary>
public abstract class FSM_GameState : MonoBehaviour
{
	//currentState is an instance of FSM_GameState
	
	#region abstract

	//so every state needs to implement these functions
	public abstract void 			onActivate ();
	public abstract void 			onDeactivate ();
	
	#endregion
	
}
