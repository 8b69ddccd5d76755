/*
 * Once the countdown finishes, this plays the Animation's clips in order, repeating each a set
 * number of times with a wait before every play. After the last clip it wraps to the first and
 * loops forever. Before each play of clip 0, every wall's anticipation object shows for one
 * second. The public collider and sprite methods pass the same call to every wall script.
 */
using UnityEngine;
using System.Collections;

public class ObstacleManager : MonoBehaviour {
	public Animation animCtrl;

	public ObstacleWallBehaviour[] allWallObstacleScripts;

	public string OBSTALCE_GENERAL_SETTINGS = "ALL OBSTACLES";
	public float waitBetweenAllObstacles = 5f;

	public int obstacleOneRepeat = 3;
	public float obstacleOneWaitBetween = 3f;

	public int obstacleTwoRepeat = 3;
	public float obstacleTwoWaitBetween = 3f;

	public string OBSTACLE_ONE_SETTINGS = "OBSTACLE 1";


	bool startedAnims;
	int numberOfClips;

	bool obstacleOneIsFinished;
	bool obstacleTwoIsFinished;




	void Start () {
		numberOfClips = animCtrl.GetClipCount();
		print("numberofClips are "+ numberOfClips);
	}
	

	IEnumerator playObstacleOneAnticipation()
	{
		foreach(ObstacleWallBehaviour obstacleScript in allWallObstacleScripts)
		{
			obstacleScript.showAnticipation();
		}
		yield return new WaitForSeconds(1f);
		foreach(ObstacleWallBehaviour obstacleScript in allWallObstacleScripts)
		{
			obstacleScript.hideAnticipation();
		}
	}

	/// <summary>
	/// Each run plays one clip once and then starts a new coroutine for the next run, so the chain
	/// never ends. repeatIndex counts from 1. With obstacleOneRepeat 3, the runs go (0,1), (0,2),
	/// (0,3), then (1,1).
	/// </summary>
	IEnumerator playObstacleSequence(int animIndex, int repeatIndex)
	{
		//set the settings for the current obstacle
		float currentWaitTime = 0;
		// Only indices 0 and 1 have settings. Any other index keeps a wait of 0 and a repeat count
		// of 0.
		int maxRepeats = 0;
		switch (animIndex) {
		case 0:
			currentWaitTime = obstacleOneWaitBetween;
			maxRepeats = 	obstacleOneRepeat;
			break;
		case 1:
			currentWaitTime = obstacleTwoWaitBetween;
			maxRepeats =	obstacleTwoRepeat;
			break;
		}

		yield return new WaitForSeconds(currentWaitTime);
		//obstacle anticipation here

		switch (animIndex) {
		case 0:
			yield return StartCoroutine(playObstacleOneAnticipation());
			break;
		case 1:
			break;
		}

		//play obstacle anim
		string clipName = getAnimClipNameByIndex(animIndex);

		animCtrl.Play(clipName);
		// This polls every frame until the clip stops, so the next run's wait starts only after
		// the clip ends.
		while(animCtrl.IsPlaying(clipName))
		{
			yield return new WaitForEndOfFrame();
		}

		if(repeatIndex == maxRepeats)
		{
			animIndex = animIndex + 1;
			repeatIndex = 1;
			if(animIndex > numberOfClips - 1)
			{
				animIndex = 0;
			}
			StartCoroutine(playObstacleSequence(animIndex, repeatIndex));
		}
		else
		{
			StartCoroutine(playObstacleSequence(animIndex, repeatIndex + 1));
		}

	}
	
	void Update () {
		// startedAnims makes the sequence start only once, on the first frame after the countdown
		// ends.
		if(NotificationManager.Instance.countDownHasFinished && !startedAnims)
		{
			startedAnims = true;
			StartCoroutine(playObstacleSequence(0,1));
		}
	}


	public void obstacleOneTurnEnemyCollidersOn()
	{
		foreach(ObstacleWallBehaviour scriptRef in allWallObstacleScripts)
		{
			scriptRef.turnOnEnemyCollider();
		}
	}

	public void obstacleOneTurnEnemyCollidersOff()
	{
		foreach(ObstacleWallBehaviour scriptRef in allWallObstacleScripts)
		{
			scriptRef.turnOffEnemyCollider();
		}
	}

	public void obstacleOneTurnWallSpritesDown()
	{
		foreach(ObstacleWallBehaviour scriptRef in allWallObstacleScripts)
		{
			scriptRef.switchToDownState();
		}
	}

	public void obstacleOneTurnWallSpritesUp()
	{
		foreach(ObstacleWallBehaviour scriptRef in allWallObstacleScripts)
		{
			scriptRef.switchToUpState();
		}
	}




	/// <summary>
	/// Returns the clip name at the given position in the Animation's enumeration order, or an
	/// empty string if the index is past the end.
	/// </summary>
	string getAnimClipNameByIndex(int inputIndex)
	{
		string desiredClipName = string.Empty;
		int counter = 0;
		foreach(AnimationState animState in animCtrl)
		{
			if(counter == inputIndex)
			{
				desiredClipName = animState.clip.name;
			}
			counter++;
		}

		return desiredClipName;
	}

}
