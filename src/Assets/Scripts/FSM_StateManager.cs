using UnityEngine;

public class FSM_StateManager : MonoBehaviour
{
	//the state entered when the fsm is started (enabled / its gameObject activated); if empty the first child state is used
	public FSM_GameState 			startState;

	//currentState is an instance of FSM_GameState
	public FSM_GameState 			currentState;

	//all states on the child objects
	private FSM_GameState[] 		allStates;

	void Awake ()
	{
		allStates = GetComponentsInChildren<FSM_GameState>(true);

		//only the current state may be enabled (states have an Update and subscribe events in OnEnable)
		foreach (FSM_GameState state in allStates)
		{
			state.enabled = false;
		}

		if (startState == null && allStates.Length > 0)
		{
			startState = allStates[0];
		}
	}

	//the start state is entered at the first Start/FixedUpdate/Update after the fsm was enabled: after the states' Awake
	//and after the owner's initialize() (pooled enemies call it right after Spawn)
	//if a state was set before (changeState right after SetActive) the fsm keeps that state
	void Start ()
	{
		enterStartState();
	}

	void FixedUpdate ()
	{
		enterStartState();
	}

	void Update ()
	{
		enterStartState();
	}

	//the fsm is stopped: leave the state, so a respawn starts clean with the start state
	//unloaded with its scene it is still active: no onDeactivate, so the objects kept across loads stay as they are
	void OnDisable ()
	{
		if (currentState != null)
		{
			FSM_GameState lastState = currentState;
			currentState = null;
			if (!gameObject.activeInHierarchy)
			{
				lastState.onDeactivate();
			}
			lastState.enabled = false;
		}
	}

	void enterStartState ()
	{
		if (currentState == null && startState != null)
		{
			activateState(startState);
		}
	}

	public void changeState<T> () where T : FSM_GameState
	{
		foreach (FSM_GameState state in allStates)
		{
			if (state.GetType() == typeof(T))
			{
				activateState(state);
				return;
			}
		}

		Debug.LogError(name + ": no state " + typeof(T).Name + " found");
	}

	void activateState (FSM_GameState nextState)
	{
		if (currentState != null)
		{
			currentState.onDeactivate();
			currentState.enabled = false;
		}

		//set before onActivate, so a changeState called from inside onActivate wins
		currentState = nextState;
		nextState.enabled = true;
		nextState.onActivate();
	}

}
