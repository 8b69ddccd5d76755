/*
 * Switches a mission button between its active and inactive visuals by toggling two objects;
 * turning it on also plays the menu's toggle sound.
 */
using UnityEngine;

public class MissionButtonBehaviour_Endless : MonoBehaviour
{

    public tk2dUIItem missionBtn;
    public GameObject activeButtonObj;
    public GameObject inActiveButtonObj;

    public void turnOff()
    {

        activeButtonObj.SetActive(false);
        inActiveButtonObj.SetActive(true);


    }

    public void turnOn()
    {
        SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
        activeButtonObj.SetActive(true);
        inActiveButtonObj.SetActive(false);

    }


}
