/*
 * Switches an achievement icon between its unlocked and locked looks by activating one of two
 * objects and hiding the other.
 */
using UnityEngine;

public class AchievementIcon : MonoBehaviour 
{
	public GameObject onObj;
	public GameObject offObj;
	
	public tk2dSpriteAnimator onAnim;
	public tk2dSpriteAnimator offAnim;
	
	public TextMesh onTextDisplay;
	public TextMesh onTextDesc;
	
	public TextMesh offTextDisplay;
	public TextMesh offTextDesc;
	


	public void turnOn()
	{
		onObj.SetActive(true);
		offObj.SetActive(false);
	}
	
	public void turnOff()
	{
		onObj.SetActive(false);
		offObj.SetActive(true);
	}
}
