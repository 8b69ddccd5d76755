// The versus duel of MultiplayerManager ("versus", a name of our own: no code loads it). Two Harrys (player 1 and 2) on the
// elevators "elevatorLeft" / "elevatorRight"; the camera's intro animation calls the round text and the fight by its events
// (MultiplayerCameraIntroEvents); the round timer pushes both elevators up; kills make a combo, and the power-up key (the piston)
// pushes the other's elevator up by it; a Harry pushed into the roof is electrocuted.
using UnityEngine;

public static partial class LevelScenes
{
	static void VersusScene()
	{
		GameManager fresh = Common(1);
		// the duel is for two, in the multiplayer mode (HarryController's deaths are the story's and endless' only): nothing loads it, so the scene sets them
		if (fresh != null) { fresh.currentPlayers = GameManager.players.twoPlayer; fresh.currentGameMode = GameManager.gameMode.multiplayer; }
		// State_multiplayer_init makes the Harrys and sets their health: the level clock just runs
		LevelManager lm = Level(typeof(State_Level_isPlaying));
		lm.currentLevelMode = LevelManager.levelModes.elevator;
		HarryPrefab(lm);
		HarryController harry = lm.harryPrefab.GetComponent<HarryController>();
		harry.audioHarryHits.Add(Kit.Sound("harryHit", harry.transform)); // a hit that pushes Harry plays one of them
		harry.raiseElevatorBy = 60; // per combo step: a combo of 3 pushes the other's elevator more than a round does (endOfRoundPushValue)
		Ui<UIManager>("_UIManager", "State_GUI_", "State_GUI_endless_", typeof(State_GUI_none));
		GameObject go = Kit.Go("_MultiplayerManager");
		MultiplayerManager mpm = go.AddComponent<MultiplayerManager>();
		mpm.fsmManager = Kit.Fsm(go, States("State_multiplayer_", null, typeof(State_multiplayer_init)));
		mpm.fsmManager.gameObject.SetActive(false);
		mpm.camScript = Camera.main.GetComponent<CameraBehaviour>();
		mpm.introAnim = Intro(Camera.main.gameObject);
		// the elevators look for the other Harry in their Start: they wake with the FSM that makes the Harrys (MultiplayerManager.Start)
		mpm.leftElevator = Elevator("elevatorLeft", -400, mpm.fsmManager.transform);
		mpm.rightElevator = Elevator("elevatorRight", 400, mpm.fsmManager.transform);
		mpm.allFullStarsLeft = Objs("fullStarLeft", go.transform, 2);
		mpm.allFullStarsRight = Objs("fullStarRight", go.transform, 2);
		mpm.allEmptyStarsLeft = Objs("emptyStarLeft", go.transform, 2);
		mpm.allEmptyStarsRight = Objs("emptyStarRight", go.transform, 2);
		mpm.timeForRound = 5;
		mpm.endOfRoundPushValue = 150;
		Kit.Fill(mpm);
		// the enemies whose kills make the combo: the story's WaveManager with waves of its own, a blob out of the roof portal over each elevator
		WaveManager wm = Kit.Add<WaveManager>("_WaveManager");
		wm.allWaves = Waves("versus_waves.xml", 1, 20, w => 1);
		wm.waveTime = 4;
		// player 1 comes in at "HarrySpawnPos" (State_multiplayer_init), player 2 at "HarrySpawnPos_02": over their elevators
		GameObject.Find("HarrySpawnPos").transform.position = new Vector3(-400, 10, 31);
		Kit.Go("HarrySpawnPos_02").transform.position = new Vector3(400, 10, 31);
		// the points they walk in to (State_Harry_isComingIn until the trigger is touched): where they stand, over the middle of their elevator
		Box("HarryTargetPos_01", null, new Vector3(-400, 50, 31), new Vector3(20, 200, 400), true);
		Box("HarryTargetPos_02", null, new Vector3(400, 50, 31), new Vector3(20, 200, 400), true);
	}

	// The camera's intro flight: "Round N" early on, the fight at its end.
	static Animation Intro(GameObject cam)
	{
		cam.AddComponent<MultiplayerCameraIntroEvents>();
		Animation anim = cam.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip(3f);
		clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "call1stText" });
		clip.AddEvent(new AnimationEvent { time = 2.8f, functionName = "call2ndText" });
		anim.AddClip(clip, "multiplayerIntro");
		return anim;
	}

	// An elevator (tag platform): it moves on curves and holds the punish crate spawner (on while it is the higher one).
	static MultiplayerElevatorBehaviour Elevator(string name, float x, Transform parent)
	{
		GameObject go = Kit.Go(name, parent, "platform");
		go.transform.position = new Vector3(x, -20, 31);
		go.AddComponent<BoxCollider>().size = new Vector3(300, 40, 400);
		MultiplayerElevatorBehaviour e = go.AddComponent<MultiplayerElevatorBehaviour>();
		e.elevatorRaiseCurve = e.elevatorDropCurve = e.elevatorFinishHimCurve = AnimationCurve.Linear(0, 0, 1, 1);
		e.elevatorRaiseSpeed = e.elevatorFinsihHimSpeed = 4; // a push takes a quarter of a second
		MultiplayerScientistCrateSpawner crates = Kit.Add<MultiplayerScientistCrateSpawner>("punishCrateSpawner", go.transform);
		crates.transform.position = new Vector3(x, 900, 31);
		crates.spawnTimeRange = new Vector2(5, 10);
		crates.prefabToSpawn = PunishCrate().transform;
		crates.gameObject.SetActive(false);
		e.punishCrateSpawnScript = crates;
		return Kit.Fill(e);
	}

	static GameObject PunishCrate()
	{
		GameObject go = Kit.Prefab("punishCrate");
		go.AddComponent<BoxCollider>().isTrigger = true;
		Kit.Fill(go.AddComponent<PunishCrateBox>());
		return go;
	}
}
