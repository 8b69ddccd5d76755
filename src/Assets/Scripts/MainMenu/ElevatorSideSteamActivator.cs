/*
 * Moves this object down at speed units per second. When it drops below minHeight it wraps back to
 * maxHeight at x 0, re-randomises the child's x position and x scale and picks a side. A steamer
 * tagged fire that it passes turns on only if it is on the chosen side: side 0 for negative world
 * x, side 1 for positive.
 */
using UnityEngine;

public class ElevatorSideSteamActivator : MonoBehaviour 
{
	public Transform scalerObj;
	
	public float speed = 300;
	
	public float maxHeight = +1500;
	public float minHeight = -500;
	
	public float minScale = 2.5f;
	public float maxScale = 8;
	
	public float minXPos = -600.0f;
	public float maxXPos = 600.0f;
	
	public float currentScale = 1.0f;
	
	int randSide;
	
	void Start () 
	{
		currentScale = Random.Range(minScale, maxScale) ;
	}
	
	void Update () 
	{
		transform.Translate(Vector3.down * speed * Time.deltaTime);
		
		if(transform.position.y < minHeight)
		{
			transform.position = new Vector3(0, maxHeight, transform.position.z);
			scalerObj.localPosition = new Vector3(Random.Range(minXPos, maxXPos), scalerObj.localPosition.y, scalerObj.localPosition.z);
			scalerObj.localScale = new Vector3(Random.Range(minScale, maxScale), scalerObj.localScale.y, scalerObj.localScale.z);
			// Random.Range with ints excludes 2, so randSide is 0 or 1; a steamer at exactly x 0
			// never fires.
			randSide = Random.Range(0,2);
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == "fire")
		{
			ElevatorSideSteamers steamScript  = coll.gameObject.GetComponent<ElevatorSideSteamers>();
			
			//turn left steam
			if(steamScript != null)
			{
				if(randSide == 0)
				{
					if(steamScript.transform.position.x < 0) 
					{
						steamScript.turnOn();
					}
				}
				//turn right steam
				if(randSide == 1)
				{
					if(steamScript.transform.position.x > 0) 
					{
						steamScript.turnOn();
					}
				}
			}
		}
	}
}
