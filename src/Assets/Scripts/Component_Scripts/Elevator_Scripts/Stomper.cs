/*
 * Drives a crusher that starts once the shared countdown has finished, then loops forever between
 * two iTween moves: an accelerating fall to minHeight, then a camera shake, a wait of
 * groundWaitingTime and a slow linear rise to maxHeight. Each tween's oncomplete names the other
 * method, so callFall and callRise keep calling each other.
 */
using UnityEngine;

public class Stomper : MonoBehaviour {

	public float groundWaitingTime = 5f;
	public float fallSpeed = 300;
	public float riseSpeed = 50;
	public float maxHeight = 600;
	public float minHeight;
	public float timeOffset;
	public Vector3 shakePower;
	public float shakeTime = 0.5f;
	private Vector3 floorPos;
	private Vector3 roofPos;
	private bool started;
	// Use this for initialization
	void Start () {
		// Both end points keep the starting x and z, so only the height changes; they are fixed in
		// Start, so moving the object later doesn't move the path.
		floorPos = new Vector3(transform.position.x, minHeight, transform.position.z);
		roofPos = new Vector3(transform.position.x, maxHeight, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		// started lets the loop begin once; without it, every frame after the countdown would
		// start another fall tween.
		if(NotificationManager.Instance.countDownHasFinished && !started)
		{
			started = true;
			callFall();
		}
	}

	private void callFall()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", floorPos, "delay", 0.0f, "speed", fallSpeed, "easeType", iTween.EaseType.easeInQuad, "oncomplete", "callRise", "onCompleteTarget", this.gameObject));
	}

	private void callRise()
	{
		// The shake fires as the rise begins, which is the moment the fall tween has landed.
		CameraShake.Instance.startShake(shakePower, shakeTime);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", roofPos, "delay", groundWaitingTime, "speed", riseSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "callFall", "onCompleteTarget", this.gameObject));
	}
}
