/*
 * Persistent singleton that plays sounds by spawning copies of AudioSource prefabs from named
 * pools. The UI, SFX and music pools are each addressed by a fixed string. One-shot sounds are
 * despawned after their clip length. Music fades in through fadeSound and can schedule its own
 * fade-out and despawn. Every volume is scaled by the global multipliers on GameManager.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Selects fadeSound's direction; fadeIn also restarts the source from silence.
	/// </summary>
	public 	enum fadeTypes { fadeOut, fadeIn }
	
	public static SoundManager Instance { get; private set; }
	
	/* GENERAL ********************************************************************************/
	
	void Awake () {
		// The first instance persists across scene loads, and later ones destroy themselves, so
		// there is one SoundManager per run.
		if (Instance == null)  {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else Destroy(gameObject);
	}
	
	/* SOUND SYSTEM ********************************************************************************/
	
	public AudioSource playSoundUI(AudioSource audioPrefab = null, bool loop = false, float time = 0, Vector3 pos = new Vector3()) {
		// audioPrefab must be non-null despite the default, since its transform is read before any
		// check.
		Transform newSoundFXTrans =  PathologicalGames.PoolManager.Pools["soundsUI"].Spawn(audioPrefab.transform, pos, Quaternion.identity);
		
		AudioSource createdAudio = playCreatedSFX(newSoundFXTrans, audioPrefab, loop, time);
		
		// The time argument is passed to playCreatedSFX as its pitch range. Looped sounds are
		// never despawned here, so the caller owns stopping them.
		if(!loop) StartCoroutine(despawnSoundUIAfter(createdAudio.transform, audioPrefab.clip.length));
		return createdAudio;
	}

	
	public AudioSource playSoundSFX(AudioSource audioPrefab = null, bool isLoopable = false, float pitchRange = 0, Vector3 audioPos = new Vector3()) {
		Transform newSoundFXTrans =  PathologicalGames.PoolManager.Pools["soundsSFX"].Spawn(audioPrefab.transform, audioPos, Quaternion.identity);
		
		// A null spawn makes this return null with nothing played or scheduled.
		if(newSoundFXTrans != null) {
			AudioSource createdAudio = playCreatedSFX(newSoundFXTrans, audioPrefab, isLoopable, pitchRange);
			
			if(!isLoopable && createdAudio != null) {
				StartCoroutine(despawnSoundSFXAfter(createdAudio.transform, audioPrefab.clip.length));
			}
			return createdAudio;
		} else return null;
	}
	
	/// <summary>
	/// Builds the played source from the prefab's settings. For example, prefab volume 0.8 with
	/// multiplier 0.5 gives 0.4, and pitch 1 with range 0.1 gives a random pitch in 0.9 to 1.1.
	/// </summary>
	AudioSource playCreatedSFX(Transform createdAudioTrans, AudioSource audioPrefab, bool isLoopable = false, float pitchRange = 0) {
		if(createdAudioTrans == null) return null;
		AudioSource audio 		= createdAudioTrans.GetComponent<AudioSource>();
		audio.volume 			= audioPrefab.volume * GameManager.Instance.soundSFXMultiplier;
		audio.pitch 			= audioPrefab.pitch + Random.Range(-pitchRange, pitchRange);
		audio.Play();
		return audio;
	}
	
	// Coroutine for closing SFX
	IEnumerator despawnSoundSFXAfter(Transform inputTrans, float waitingTime) {
		// The despawn waits for the prefab's clip length; an instance that is no longer active by
		// then is left alone.
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(waitingTime)); 
		if(inputTrans != null && inputTrans.gameObject.activeSelf) PathologicalGames.PoolManager.Pools["soundsSFX"].Despawn(inputTrans);
	}
	
	// Coroutine for closing UI
	IEnumerator despawnSoundUIAfter(Transform inputTrans, float waitingTime) {
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(waitingTime)); 
		if(inputTrans != null && inputTrans.gameObject.activeSelf) PathologicalGames.PoolManager.Pools["soundsUI"].Despawn(inputTrans);
	}
	
	/// <summary>
	/// Despawns only active instances, so calling it twice on the same source is harmless.
	/// </summary>
	public void despawnSound(AudioSource inputSource, string poolName) {
		if(inputSource.gameObject.activeSelf) PathologicalGames.PoolManager.Pools[poolName].Despawn(inputSource.transform);
	}
	
	/* MUSIC SYSTEM ********************************************************************************/
	// Play a new music, fade between current music and new
	public AudioSource playSoundMusic(AudioSource audioPrefab = null, float fadeTime = 1f, bool restartSound = false, bool isLoopable = false) {
		
		// Music spawns at the origin. Its target volume is the prefab volume times
		// musicMultiplier, and it fades in from 0 to that volume.
		Transform newSoundFXTrans =  PathologicalGames.PoolManager.Pools["soundsMusic"].Spawn(audioPrefab.transform, Vector3.zero, Quaternion.identity);
		AudioSource createdAudio = newSoundFXTrans.GetComponent<AudioSource>();
		createdAudio.volume 			= audioPrefab.volume * GameManager.Instance.musicMultiplier;
		
		float origVolume = createdAudio.volume;
		
		StartCoroutine(fadeSound(createdAudio, origVolume, fadeTime, 0f, origVolume, fadeTypes.fadeIn, restartSound, isLoopable));
		return createdAudio;
	}
	
	/// <summary>
	/// Lerps volume from lowVolume to highVolume, advancing by Time.deltaTime / fadeTime each
	/// frame. At 60 fps with fadeTime 1, that is about 61 frames; with fadeTime 0 the step is
	/// infinite and it ends after one frame. The loop exits once the value passes 1, and since Lerp
	/// clamps, the volume lands on highVolume.
	/// </summary>
	public IEnumerator fadeSound(	AudioSource inputSource,float origVolume, float fadeTime,  float lowVolume, float highVolume, 
									fadeTypes currentFadeType, bool restartSound, bool isLoopable
	) {
	   	// Fade-in ignores the passed low and high bounds and always goes from silence to
	   	// origVolume.
	   	if(currentFadeType == fadeTypes.fadeIn) {
			inputSource.Stop();
	   		inputSource.volume 	= 0;
			inputSource.Play();
			highVolume 			= origVolume;
			lowVolume 			= 0;
		}
		

	    float currentLerpVal = 0.0f;
	    float step = 1.0f / fadeTime;
	
	    while(currentLerpVal <= 1.0f) {
	        currentLerpVal += step * Time.deltaTime;
	        if(inputSource != null) inputSource.volume = Mathf.Lerp(lowVolume, highVolume, currentLerpVal);
	        yield return new WaitForEndOfFrame();
	    }
	    
		// A completed fade-out always returns the source to the music pool.
		if(currentFadeType == fadeTypes.fadeOut) {
			despawnSound(inputSource, "soundsMusic");
		} else {
			// For non-loopable music with restartSound set, the fade-out is timed so it ends with
			// the clip. For example, a 30-second clip with fadeTime 1 fades in for 1 second, plays
			// for 28 seconds, then fades out for 1 second and is despawned.
			if(!isLoopable && restartSound) {
				if(currentFadeType == fadeTypes.fadeIn) {
					yield return new WaitForSeconds(inputSource.clip.length - (fadeTime * 2f));
					yield return StartCoroutine(fadeSound(inputSource, origVolume, fadeTime, highVolume, 0f, fadeTypes.fadeOut, restartSound, isLoopable));
				}
				else yield return StartCoroutine(fadeSound(inputSource, origVolume, fadeTime, 0f, highVolume, fadeTypes.fadeIn, restartSound, isLoopable));
			}
		} 
	    
	}
}
