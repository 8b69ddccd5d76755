/*
 * Starts the elevator ride once, on the first frame the notification manager reports that the
 * countdown has finished. It plays the start and loop sounds, shakes the camera and enables the
 * elevator animation, sprite animations and texture movers. It then shows the steam objects,
 * including side steams only when hasSideSteams is set.
 */
using UnityEngine;

public class ElevatorController : MonoBehaviour 
{
	public AudioSource elevatorStartSFX;
	public AudioSource elevatorLoopSFX;
	
	public tk2dSpriteAnimator[] allStageAnimations;
	public UVTextureMover[] allTextureMover;
	public Animation elevatorAnim;
	public GameObject smokeSteams;
	
	public bool hasSideSteams = false;
	public GameObject sideSteams;
	
	bool isAnimated = false;
	
	
	void Update () 
	{
		if(NotificationManager.Instance.countDownHasFinished && !isAnimated)
		{	
			// Latched so the start sequence does not repeat on later frames.
			isAnimated = true;
			SoundManager.Instance.playSoundSFX(elevatorStartSFX, false, 0.0f, Vector3.zero);
			SoundManager.Instance.playSoundSFX(elevatorLoopSFX, true, 0.0f, Vector3.zero);
			
			CameraShake.Instance.startShake(new Vector3(10.0f, 60.0f, 0.0f), 2.0f);
			
			elevatorAnim.enabled = true;
			
			foreach(tk2dSpriteAnimator anim in allStageAnimations)
			{
				anim.enabled = true;
				anim.Play();
			}
			foreach(UVTextureMover o in allTextureMover)
			{
				o.enabled = true;
			}
			smokeSteams.SetActive(true);
			
			if(hasSideSteams)
			{
				sideSteams.SetActive(true);
			}
		}
	}
}
