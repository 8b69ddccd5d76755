/*
 * Serializable settings holding only a map's name.
 */
using UnityEngine;


[System.Serializable]
public class MapSettings
{
	public string mapName;
}
