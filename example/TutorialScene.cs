// The tutorial scene's own part (level_00, built by LevelScenes.Story(0) on top of the shared level parts): StartLevelStateManager
// ("startLevelStateManager") with its FSM of State_StartLevel_* (init first), the space ship whose animation events
// (IntroAnimationTrigger -> SpaceShipBehaviour) land it and hand over to Harry, the scientist Harry talks to and the disks he throws,
// the gate the scientist opens at the end, and the triggers HarryMovement reacts to on Harry's walk to the right.
// Left to right: Harry's spawn (-650) and target (-300), triggerForDash (0), Harry's chatting place (150), triggerInfrontOfScientist (200),
// the scientist (300), the gate (520) and triggerForTutorialFinished (600).
using System.Linq;
using UnityEngine;

public static partial class LevelScenes
{
	static void Tutorial(HarryController harry)
	{
		UIManager ui = GameObject.Find("_UIManager").GetComponent<UIManager>();
		TutorialHud(ui);
		// Harry shows up when the ship has landed (StartLevelStateManager.callHarry / State_StartLevel_harryCanWalkOnly turn his FSM on)
		harry.fsmManager.gameObject.SetActive(false);

		GameObject go = Kit.Go("startLevelStateManager");
		StartLevelStateManager sl = go.AddComponent<StartLevelStateManager>();
		sl.fsmManager = Kit.Fsm(go, States("State_StartLevel_", "State_StartLevel_dialogueBase", typeof(State_StartLevel_init)));
		sl.fsmManager.enabled = false; // StartLevelStateManager.Start starts it
		sl.cameraScript = Camera.main.GetComponent<CameraBehaviour>();
		GameObject scientist = Scientist();
		scientist.transform.parent.parent = null;
		scientist.transform.position = new Vector3(300, 10, 35);
		sl.scientistScript = scientist.GetComponent<Scientist_Base>();
		sl.scientistScript.diskThrowRateMin = 0.5f;
		sl.scientistScript.diskThrowRateMax = 1f;
		sl.spaceShipAnim = SpaceShip(sl);
		sl.harryChattingPos = Point("harryChattingPos", 150);
		sl.scientistChattingPos = Point("scientistChattingPos", 300);
		sl.scientistThrowingPos = Point("scientistThrowingPos", 250);
		sl.scientistHackingPosA = Point("scientistHackingPosA", 350);
		sl.scientistHackingPosB = Point("scientistHackingPosB", 420);
		sl.scientistHackingPosC = Point("scientistHackingPosC", 470);
		sl.scientistHackingPosD = Point("scientistHackingPosD", 550);
		sl.scientistHackingPosE = Point("scientistHackingPosE", 650);
		// the gate to the next level: the door, the wall Harry walks against and its rigid body, all opened by State_StartLevel_finalWords
		sl.mainEntranceDoor = Kit.Go("mainEntranceDoor");
		sl.rightWall = Box("tutorialRightWall", "wall", new Vector3(520, 500, 31), new Vector3(40, 1000, 400), false).gameObject;
		sl.rightWallRB = Kit.Go("tutorialRightWallRB");
		sl.rightWallRB.AddComponent<Rigidbody>().isKinematic = true;
		sl.dashTutorialText = Kit.Go("dashTutorialText");
		Box("triggerForDash", null, new Vector3(0, 50, 31), new Vector3(20, 200, 400), true);
		sl.chattingTrigger = Box("triggerInfrontOfScientist", null, new Vector3(200, 50, 31), new Vector3(20, 200, 400), true).gameObject; // off once the talk has begun
		Box("triggerForTutorialFinished", null, new Vector3(600, 50, 31), new Vector3(20, 200, 400), true);
		Kit.Fill(sl);
		foreach (GameObject hidden in new[] { sl.hitMugsInfo.gameObject, sl.notificationBarObj, sl.leftRightMessageObj, sl.fireButtonMessageObj,
			sl.powerupMessageObj, sl.comboMessageObj, sl.dashTutorialText, sl.pointingFingerPowerup.gameObject, sl.pointingFingerFire.gameObject,
			sl.pointingFingerCombo.gameObject })
			hidden.SetActive(false);
		Disc();
	}

	// The space ship Harry lands in. Its landing clip (played by State_StartLevel_isAnimatingSpaceShip) sends the events the game's
	// IntroAnimationTrigger passes on to SpaceShipBehaviour: wind and music, smoke, landing gear, engine off, touch down (callLandedClip,
	// whose landing sprite clip hands over to Harry) with a shake.
	static Animation SpaceShip(StartLevelStateManager sl)
	{
		GameObject ship = Kit.Go("spaceShip");
		ship.transform.position = new Vector3(-650, 10, 40);
		SpaceShipBehaviour shipScript = ship.AddComponent<SpaceShipBehaviour>();
		shipScript.baseScript = sl;
		Kit.Fill(shipScript);
		ship.AddComponent<IntroAnimationTrigger>().spaceShipScript = shipScript;
		Animation anim = ship.AddComponent<Animation>();
		AnimationClip landing = new AnimationClip(4f);
		foreach (var e in new[] { (0f, "callWind"), (0.5f, "callLandingSmoke"), (1.5f, "callLandingGear"), (3f, "callTurnEngineOff"),
			(3.5f, "callLandedClip"), (3.5f, "callLandedShake") })
			landing.AddEvent(new AnimationEvent { time = e.Item1, functionName = e.Item2 });
		anim.AddClip(landing, "spaceShipLanding");
		return anim;
	}

	static Transform Point(string name, float x)
	{
		Transform t = Kit.Go(name).transform;
		t.position = new Vector3(x, 10, 31);
		return t;
	}

	// The disk the scientist throws for Harry to shoot (pool "bullets", "bullet_Disc"): a rigid body flying in an arc, a trigger.
	static void Disc()
	{
		GameObject go = EngineHost.AllObjects.First(o => o.name == "bullet_Disc");
		go.AddComponent<Rigidbody>();
		// its sprite clips: the spinning disk loops while it flies (a clip that ended would let the break's despawn handler, still set
		// on a disk the pool hands out again, despawn it at once), the break plays once
		tk2dSpriteAnimation library = Kit.Add<tk2dSpriteAnimation>("Tutorial_Disk_Library", go.transform);
		library.clips = new[] {
			new tk2dSpriteAnimationClip { name = "Tutorial_Disk", frames = new[] { new tk2dSpriteAnimationFrame() }, wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop },
			new tk2dSpriteAnimationClip { name = "Tutorial_Disk_Break", frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() }, fps = 10,
				wrapMode = tk2dSpriteAnimationClip.WrapMode.Once } };
		go.AddComponent<tk2dSpriteAnimator>().Library = library;
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = 25;
		DiscBehavioiur disc = go.AddComponent<DiscBehavioiur>();
		disc.spawnPowerMin = 7000;
		disc.spawnPowerMax = 8000;
		Kit.Fill(disc);
	}

	// The HUD as the tutorial hides it (UIManager.hideUIElementsForTutorialLevel): the fire button in its own control group, the
	// power-up button in its own group, the score in its own frame.
	static void TutorialHud(UIManager ui)
	{
		Transform fireControls = Kit.Go("fireControls", ui.transform).transform;
		ui.fireButton_up.transform.parent = Kit.Go("fireButton", fireControls).transform;
		ui.allPowerupButtons[0].powerupButton.transform.parent = Kit.Go("powerupButtonGroup", ui.allPowerupButtons[0].transform).transform;
		ui.scoreTextMesh.transform.parent = Kit.Go("scoreFrame", ui.transform).transform;
	}
}
