/*
 * Makes a marker string blink at the end of a tk2d text by appending it and removing it in turn
 * every blinkingRate seconds.
 */
using UnityEngine;

public class AddBlinkingCursorToText : MonoBehaviour 
{
    public tk2dTextMesh inputTextMesh;

	public float blinkingRate = 0.2f;
	public string stringToAdd = "->";
	
	private bool blinkIsOn;
	private float startTime = -10.0f;

    void OnEnable()
    {
        startTime = Time.time;
    }
    
    void OnDisable()
    {
    }


    void Update()
    {
        if (Time.timeSinceLevelLoad > startTime + blinkingRate)
        {
			if(blinkIsOn) 
			{
				blinkIsOn = false;
				inputTextMesh.text = inputTextMesh.text + stringToAdd;
				startTime = Time.timeSinceLevelLoad + blinkingRate;
			}
			else
			{	
				blinkIsOn = true;
				// Replace removes every occurrence of the marker, including any the text itself
				// already contained.
				inputTextMesh.text = inputTextMesh.text.Replace(stringToAdd, string.Empty);
				startTime = Time.timeSinceLevelLoad + blinkingRate;
			}
        }
		else
		{ 
			
		}
    }
}
