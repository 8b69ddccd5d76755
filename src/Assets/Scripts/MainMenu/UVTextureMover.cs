/*
 * Scrolls the material's texture offset by uvSpeed per second, accumulating the offset across
 * frames.
 */
using UnityEngine;

public class UVTextureMover : MonoBehaviour 
{
	public Vector2 uvSpeed = new Vector2(0,0);
	
	Vector2 currentOffset;
	
	void Update () 
	{
		currentOffset = new Vector2(currentOffset.x + uvSpeed.x * Time.deltaTime, 
		                                            currentOffset.y + uvSpeed.y * Time.deltaTime);
		GetComponent<Renderer>().material.mainTextureOffset = currentOffset;
	}
}
