/*
 * Plays the particle system of any collider tagged sparkParticles that enters.
 */
using UnityEngine;

public class SparksAnimCtrl : MonoBehaviour 
{
	void OnTriggerEnter(Collider coll) 
	{
		if(coll.tag == "sparkParticles")
		{
			ParticleSystem ps = coll.GetComponent<ParticleSystem>();
			ps.Play();
		}
	}
}
