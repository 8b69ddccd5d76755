// Stands in for NoodleNews (Noodlecake's cross-promotion ad client): there is no ad service here, so "more games" is only logged.
using UnityEngine;

public static class NoodleNewsClient
{
	public static void ShowMoreGames()
	{
		Debug.Log("NoodleNews: the ad service would show more games now.");
	}
}
