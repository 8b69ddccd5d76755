/*
 * Marks a hacking machine that scientists work at and spiders look for. Its collider starts off
 * and is enabled by the hacking state; activateMachine links the scientist both ways and shows the
 * signal, and deActivateMachine clears the link, hides the signal and raises the static
 * deActivated event for every subscriber.
 */
using UnityEngine;

public class ScientistTarget : MonoBehaviour {
	
	public tk2dSpriteAnimator hackingMachine;
	public tk2dSpriteAnimator hackingMachineWifiSignal;

	public bool targetFoundByScientist;
	public bool scientistIsHacking;
	public Scientist_Base currentScientist;

	
	void Start ()
	{
		GetComponent<Collider>().enabled=false;
	}

	public void activateMachine(Scientist_Base inputScientistScript)
	{
		scientistIsHacking = true;
		currentScientist = inputScientistScript;
		currentScientist.targetScript = this;
		hackingMachineWifiSignal.gameObject.SetActive (true);
	}

	public void deActivateMachine()
	{
		targetFoundByScientist = false;
		scientistIsHacking = false;
		if (currentScientist != null) 
		{
			currentScientist = null;
		}
		hackingMachineWifiSignal.gameObject.SetActive (false);
		if (deActivated != null) 
		{
			deActivated.Invoke();
		}
	}
	
	public delegate void scientistTargetEvent();
	public static event scientistTargetEvent deActivated;
	
	
	
	
	

}
