using UnityEngine;

/// <summary>
/// Replaces the base setup entirely: no try count, health or perk setup, only a combo reset and an
/// immediate switch to play.
/// </summary>
public class State_Level_init_endless : State_Level_init
{
	public override void onActivate()
	{
		GameManager.Instance.currentComboTime = GameManager.Instance.comboTime; // Reset the combo time
		LevelManager.Instance.fsmManager.changeState<State_Level_isPlaying_endless>(); // we start right away with the Game
	}

	public override void onDeactivate()
	{

	}
}
