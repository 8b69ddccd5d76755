/*
 * Loads the scene named levelName when the button is clicked. If a progress text is assigned, the
 * scene loads asynchronously and the text shows the percentage each frame; otherwise it loads
 * synchronously.
 */
using UnityEngine;
using System.Collections;

public class OnClickLoadLevel : MonoBehaviour {
	public string levelName;
	public tk2dUIItem button;
	public tk2dTextMesh levelLoadedText;

	void OnEnable()
	{
		button.OnClick += loadLevel;
	}

	void OnDisable()
	{
		button.OnClick -= loadLevel;
	}

	void loadLevel()
	{
		if(levelLoadedText != null)
		{
			StartCoroutine(loadLevelAsync());
		}
		else
		{
			Application.LoadLevel(levelName);
		}
	}

	IEnumerator loadLevelAsync()
	{
		AsyncOperation async = Application.LoadLevelAsync(levelName);

		while(!async.isDone)
		{
			// Progress runs from 0 to 1 and is truncated to an integer percentage, so 0.457 shows
			// "45%".
			levelLoadedText.text = ((int)(async.progress * 100)).ToString()+"%";
			yield return new WaitForEndOfFrame();
		}

	}
}
