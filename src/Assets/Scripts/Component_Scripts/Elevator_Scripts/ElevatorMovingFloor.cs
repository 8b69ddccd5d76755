/*
 * Scrolls the object down at floorSpeed units per second; once it falls below minHeight it jumps
 * back to maxHeight at a random x between -700 and 700, keeping its z.
 */
using UnityEngine;

public class ElevatorMovingFloor : MonoBehaviour {

	public float floorSpeed = 300;
	public float maxHeight = 1500;
	public float minHeight = -500; 

	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.down * floorSpeed * Time.deltaTime);
		if(transform.position.y < minHeight)
		{
			float randomXPos = Random.Range(-700.0f, 700.0f);
			transform.position = new Vector3(randomXPos, maxHeight, transform.position.z);
		}
	}
}
