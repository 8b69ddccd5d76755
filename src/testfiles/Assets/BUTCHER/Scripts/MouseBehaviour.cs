/*
 * Exposes inspector settings for a custom cursor texture, its hotspot and cursor mode, and a hide
 * delay in seconds that defaults to 2.
 */
using UnityEngine;

public class MouseBehaviour : MonoBehaviour 
{
	
	public Texture2D customCursor;
	public Vector2 customCursorHotSpot = Vector2.zero;
	public CursorMode customCursorMode = CursorMode.Auto;

	public float hideCursorAfterSec = 2;

	private Vector2 posBefore;
	private Vector2 posAfter;
	private float currentDist;

	private bool coroutineIsActive;

}
