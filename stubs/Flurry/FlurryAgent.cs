// Stands in for the Flurry Analytics SDK: there is no analytics service here, so events are only logged.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAgent
{
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
			foreach (KeyValuePair<string, string> p in parameters) pairs.Add(p.Key + "=" + p.Value);
		Debug.Log("Flurry: " + eventName + (pairs.Count > 0 ? " (" + string.Join(", ", pairs) + ")" : ""));
	}
}
