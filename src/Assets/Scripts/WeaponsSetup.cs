/*
 * Holds inspector references to a sprite collection, a sprite animation and a bullet prefab.
 */
using UnityEngine;

public class WeaponsSetup : MonoBehaviour {
	public tk2dSpriteCollection spriteCollection;
	public tk2dSpriteAnimation spriteAnimaton;
	public GameObject bulletPrefab;
}
