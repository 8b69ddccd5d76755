/*
 * Declares a BulletBehaviour subclass with no members of its own, so all of its behaviour comes
 * from BulletBehaviour.
 */
using UnityEngine;

public class ChainLightningBehaviourCollider : BulletBehaviour {



}
