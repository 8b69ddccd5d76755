/*
 * Holds a fire-steam sprite animator reference; it has no behaviour.
 */
using UnityEngine;

public class ElevatorSideSteamTrigger : MonoBehaviour 
{
	public tk2dSpriteAnimator fireSteamAnim;
}
