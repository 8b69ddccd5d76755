/*
 * Fades a text mesh's color back and forth between baseColor and targetColor. OnEnable first
 * resets the color to baseColor, then starts a coroutine that recomputes the color every frame.
 */
using UnityEngine;
using System.Collections;

public class TextColorFader : MonoBehaviour {
	public tk2dTextMesh textMesh;
	public Color baseColor;
	public Color targetColor;
	public float fadingSpeed = 2.0f;
	
	private float rColor;
	private float gColor;
	private float bColor;
	private float aColor;
	
	void OnEnable() {
		rColor = baseColor.r;
		gColor = baseColor.g;
		bColor = baseColor.b;
		aColor = baseColor.a;
		
		textMesh.color = new Color(rColor,gColor,bColor,aColor);
		StartCoroutine(updateColors());
	}

	IEnumerator updateColors() {
		while (true) {
			// PingPong on Time.time/fadingSpeed rises 0 to 1 and falls back, so with 2.0 each
			// direction takes 2 seconds, and SmoothStep eases both ends.
			rColor = Mathf.SmoothStep(baseColor.r, targetColor.r, Mathf.PingPong(Time.time/fadingSpeed , 1));
			gColor = Mathf.SmoothStep(baseColor.g, targetColor.g, Mathf.PingPong(Time.time/fadingSpeed , 1));
			bColor = Mathf.SmoothStep(baseColor.b, targetColor.b, Mathf.PingPong(Time.time/fadingSpeed , 1));
			aColor = Mathf.SmoothStep(baseColor.a, targetColor.a, Mathf.PingPong(Time.time/fadingSpeed , 1));
			
			textMesh.color = new Color(rColor,gColor,bColor,aColor);
			yield return new WaitForEndOfFrame();
		}
	}
}
