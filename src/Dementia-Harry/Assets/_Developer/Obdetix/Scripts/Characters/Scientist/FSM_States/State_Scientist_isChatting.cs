/*
 * On activation, sets the Scientist_Base found two levels up the hierarchy to its waiting
 * animation; deactivation does nothing.
 */
using UnityEngine;

public class State_Scientist_isChatting : FSM_GameState {

    Scientist_Base baseScript;
    void Awake()
    {
        baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
    }


    public override void onActivate()
    {
        baseScript.setAnimState(Scientist_Base.animStates.isWaiting);
    }

    public override void onDeactivate()
    {
    }

}
