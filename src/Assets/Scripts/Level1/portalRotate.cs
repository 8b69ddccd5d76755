using UnityEngine;

public class portalRotate : MonoBehaviour 
{
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns 40 degrees per second, independent of frame rate.
		transform.Rotate(transform.forward * 40 * Time.deltaTime);
	}
}
