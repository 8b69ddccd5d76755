/*
 * Static iTween wrappers that tween in local space and ignore the time scale, so they still run
 * while Time.timeScale is 0. Each one names a method for iTween to call on objectCaller when the
 * tween ends.
 */
using UnityEngine;
using System.Collections;

public static class ItweenHelpers
{

	public static void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		iTween.MoveTo(menuToMove, iTween.Hash("position", position, "islocal", true, "time", moveTime, "easeType", inputEasyType, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}

	public static void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		// Activates the object and sets it to scaleFrom before the tween, so it always grows from
		// that scale and not from its last one.
		inputObj.SetActive(true);
		inputObj.transform.localScale = scaleFrom;
		iTween.ScaleTo(inputObj, iTween.Hash("scale", scaleTo, "islocal", true, "time", scaleTime, "easeType", inputEasyType, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
	}
}
