/*
 * Refreshes the star progress bar. It scales the mask on x by one minus the clamped progress value
 * and writes the earned and available star counts into both text meshes.
 */
using UnityEngine;

public class ProgressBarBehaviour : MonoBehaviour 
{
	public tk2dTextMesh yellowText;
	public tk2dTextMesh blackText;
	
	public tk2dUIMask progressUIMask;


	public void updateStarProgress()
	{
		// set UI progress bar
		float currentProgress = Mathf.Clamp( GameManager.Instance.getProgressData(), 0, 10000);
		print ("currentProgress is " + currentProgress);
		// Example: a progress of 0.25 gives an x scale of 0.75.
		progressUIMask.transform.localScale = new Vector3(1 - currentProgress, progressUIMask.transform.localScale.y, progressUIMask.transform.localScale.z);
		yellowText.text = GameManager.Instance.getTotalStarsEarned().ToString() + "/" + GameManager.Instance.getTotalStarsAvaiable().ToString();
		blackText.text = GameManager.Instance.getTotalStarsEarned().ToString() + "/" + GameManager.Instance.getTotalStarsAvaiable().ToString();
	}

}
