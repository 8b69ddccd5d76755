/*
 * A component whose Start and Update have empty bodies, so it adds no behaviour of its own.
 */
using UnityEngine;

public class State_Boss01_isDying : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}
