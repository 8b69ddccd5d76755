/*
 * Drives the mission box shown at level start. onActivate may start the start-stage loop music
 * and, outside tutorial levels, puts the player (or every player in two-player mode) into the idle
 * state. It then either shows the mission box or goes straight to the countdown state. While the
 * box is up, Update polls UIManager.missionBoxIsVisible and moves on to the countdown once the
 * flag is cleared. onDeactivate fades out the loop music, starts the level's background music and
 * timer outside tutorials, and spawns one score frame per player.
 */
using UnityEngine;

public class State_GUI_showingMissionBox : FSM_GameState {

	void Update() {
		// Runs every frame until the flag goes false. In two-player mode, players that have
		// already reached their target position are switched to aiming idle before the countdown
		// state is entered.
		if (!UIManager.Instance.missionBoxIsVisible) {
			if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
				foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
					if (harryCtrlScript.moveScript.hasTouchedTargetPos) {
						harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
					}
				}
			}
			UIManager.Instance.fsmManager.changeState<State_GUI_showingCountdown>();
		}
	}

	public override void onActivate() {
		// Loop music only starts if the music multiplier is above zero, the box is to be shown, no
		// loop is already stored and the level is not a tutorial. The null check keeps a second
		// activation from starting another loop.
		if (GameManager.Instance.musicMultiplier > 0 && LevelManager.Instance.showMessageBoxAtStart && UIManager.Instance.currentStartStageLoopSFX == null
			&& LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {

			UIManager.Instance.currentStartStageLoopSFX = SoundManager.Instance.playSoundMusic(UIManager.Instance.startStageLoopSFX, 0.1f, true);
		}

		if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {

			if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
				LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdle>();
			} else {
				foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
					harryCtrlScript.fsmManager.changeState<State_Harry_isIdle>();
				}
			}
		}
		// Both flags are needed to show the box; otherwise the countdown state is entered
		// immediately from inside onActivate.
		if (LevelManager.Instance.showMessageBoxAtStart && GameManager.Instance.currentLevelShowIntro) {
			UIManager.Instance.missionBoxIsVisible = true;
			UIManager.Instance.showMissionBox();
		} else {
			UIManager.Instance.fsmManager.changeState<State_GUI_showingCountdown>();
		}
	}

	public override void onDeactivate() {
		// StopAllCoroutines halts fades already running on SoundManager before this state starts
		// its own fade-out coroutine for the loop.
		if (UIManager.Instance.currentStartStageLoopSFX != null) {
			SoundManager.Instance.StopAllCoroutines();
			StartCoroutine(SoundManager.Instance.fadeSound(UIManager.Instance.currentStartStageLoopSFX, UIManager.Instance.currentStartStageLoopSFX.volume, 2.0f, 1f, 0, SoundManager.fadeTypes.fadeOut, false, false));

		}
		if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {
			// The background track's configured volume is saved to UIManager.origMusicVolume
			// before it starts playing with bgSoundFadeTime.
			UIManager.Instance.origMusicVolume = LevelManager.Instance.audioMainBGSound.volume;
			LevelManager.Instance.currentBGMusic = SoundManager.Instance.playSoundMusic(LevelManager.Instance.audioMainBGSound, LevelManager.Instance.bgSoundFadeTime, true);
		}

		if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel) {
			UIManager.Instance.moveInLevelTimer();
		}

		// One score frame is spawned per player, in tutorials as well.
		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
			UIManager.Instance.spawnScoreFrame(harryCtrlScript);
		}
	}
}
