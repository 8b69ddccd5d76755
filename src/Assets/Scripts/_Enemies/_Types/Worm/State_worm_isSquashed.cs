/*
 * Derives from MonoBehaviour, not FSM_GameState, and does nothing.
 */
using UnityEngine;

public class State_worm_isSquashed : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
