/*
 * Bullet spawner adding an inspector-hidden flag recording whether anticipation played.
 */
using UnityEngine;

public class EnemyBulletSpawner_Anticipation : EnemyBulletSpawner
{
	[HideInInspector]
	public bool hasPlayedAnticipation;

}
