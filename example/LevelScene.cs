// The "Level_N" scenes (one builder for the forty; GameManager reads N from the loaded scene's name):
// the camera rig, the managers, the character spawner with both characters, the in-game UI as dialog
// prefabs, and a short run along +X (ground top at y = 0): blue stones and medallions, a checkpoint,
// a pit, a mushroom pad, a detour turned round twice, the end pad, the finish and its platform.
using System.Collections.Generic;
using Assets.Scripts.Player;
using Assets.Scripts.UGUIScripts.InGameScript;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// Where the parts sit along X: the player starts at 0 and runs at about 7 m/s.
		public const float CheckPointX = 20f, PitStart = 36f, PitEnd = 39f, MushroomX = 68f, ReversePadX = 72f, ReverseX = 78f, EndPadX = 84f, PlatformStart = 88f, FinishX = 90f;

		/// <summary>
		/// Builds a level scene in two phases. The objects made inside the Host.Prefabs() block are
		/// the ones later handed to managers as sources: dialogs, characters, effects and the
		/// wipe's camera and background. Everything after the block is placed in the scene and
		/// wired to those references.
		/// </summary>
		static void Level()
		{
			// The order of these Adds is relied on below: index 0 is the mask and index 1 is the
			// game panel (see the UIInGameInstantiate wiring). Reordering them breaks that wiring.
			var dialogs = new List<GameObject>();
			GameObject canvas, objectives, blueTrail, blueBurst, medallionTrail, medallionBurst, wipeBackground, endFx;
			GameObject[] characters;
			Camera wipeCamera;
			using (Host.Prefabs())
			{
				dialogs.Add(MaskPrefab());
				dialogs.Add(GamePanelPrefab());
				dialogs.Add(EndPanelPrefab());
				dialogs.Add(RelifePrefab());
				canvas = LevelCanvasPrefab();
				objectives = Go("ObjectiveManager");
				objectives.AddComponent<ObjectiveManager>();
				// Both characters go to the spawner in this order: Player1 with 3 lives, then
				// Player2 with 5.
				characters = new[] { PlayerPrefab("Player1", 3), PlayerPrefab("Player2", 5) };
				blueTrail = Go("BlueStoneTrail");
				blueTrail.AddComponent<BlueStoneTrailFX>();
				blueBurst = Particles("BlueStoneBurst", null, false);
				blueBurst.AddComponent<BlueStoneCollectFX>();
				medallionTrail = Go("MedallionTrail");
				medallionTrail.AddComponent<MedallionTrailFX>();
				medallionBurst = Particles("MedallionBurst", null, false);
				medallionBurst.AddComponent<MedallionCollectFX>();
				wipeCamera = Camera("WipeCamera", "WipeCamera");
				wipeBackground = Go("WipeBackground");
				endFx = Go("EndOfLevelFX");
				// Three spots under the end-of-level effect: 4*1-8 = -4, 4*2-8 = 0 and 4*3-8 = 4,
				// so they sit at local x -4, 0 and 4.
				for (int i = 1; i <= 3; i++) Go("Spot_" + i, endFx.transform).transform.localPosition = new Vector3(4 * i - 8, 0, 0);
				// The confetti is built with loop = false, so each play runs one 1 s cycle.
				endFx.AddComponent<EndOfLevelFX>()._confetti = Particles("Confetti", null, false);
			}

			// The language assets are listed English first, then zh_cn. A missing asset, or one
			// that is not a TextAsset, leaves null in its slot through the as cast.
			UILocalization loc = Go("UILocalization").AddComponent<UILocalization>();
			loc.languages = new[] { Resources.Load("Localization/English") as TextAsset, Resources.Load("Localization/zh_cn") as TextAsset };

			GameObject rig = Go("CameraRig");
			rig.AddComponent<CameraFollow>();
			// The main camera is a child of the rig, so whatever moves the rig carries the camera
			// along, and CameraFloat acts on top of that.
			Camera cam = Camera("Main Camera", "MainCamera");
			cam.transform.SetParent(rig.transform);
			cam.gameObject.AddComponent<CameraFloat>();

			// The managers: found by name (ObjectiveManager and the UI put things under it) or as singletons.
			Transform managers = Go("MANAGERS").transform;
			// GameManager sits on the MANAGERS root itself. The other managers are its children.
			managers.gameObject.AddComponent<GameManager>();
			Go("AudioManager", managers).AddComponent<AudioManager>();
			Go("InGameShowAdManager", managers).AddComponent<InGameShowAdManager>();
			BlueStoneCollectAudio collectAudio = Go("CollectAudio", managers).AddComponent<BlueStoneCollectAudio>();
			collectAudio.blueStoneCollect = Clip("BlueStone");
			collectAudio.medallionCollect = Clip("Medallion");
			Go("DeathSFX", managers).AddComponent<DeathSFX>().deathSFX = Clip("DeathCry");
			Go("FinishMusic", managers).AddComponent<FadeInOutMusicOver>().musicOver = Clip("LevelComplete");
			BlueStoneFxManager blueFx = Go("BlueStoneFxManager", managers).AddComponent<BlueStoneFxManager>();
			blueFx.trailFXSource = blueTrail;
			blueFx.collectFXSource = blueBurst;
			MedallionFxManager medallionFx = Go("MedallionFxManager", managers).AddComponent<MedallionFxManager>();
			medallionFx.trailFXSource = medallionTrail;
			medallionFx.collectFXSource = medallionBurst;
			// The wipe gets the camera and background built in the prefab block, and a linear
			// 0-to-1 curve.
			WipeManager wipe = Go("WipeManager", managers).AddComponent<WipeManager>();
			wipe.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			wipe.shapeMesh = new Mesh { name = "Star" };
			wipe.wipeCamera = wipeCamera;
			wipe.wipeBackGroundGO = wipeBackground;

			Transform spawn = Go("CharacterSpawnPoint").transform;
			// Spawn at x = 0, where the run starts. y = 1 is one unit above the ground's top at y
			// = 0, the same height as the checkpoint's respawn point.
			spawn.position = new Vector3(0, 1, 0);
			Go("CharacterSpawner", spawn).AddComponent<CharacterSpawner>().character = characters;

			// The whole dialog list goes over, mask first.
			Go("UGUIManager").AddComponent<UGUIManager>().mDialogsPrefabs = dialogs;
			UIInGameInstantiate inGame = Go("UIInGameInstantiate").AddComponent<UIInGameInstantiate>();
			inGame.canvasMian = canvas;
			// These two indices depend on the Add order at the top: dialogs[1] is the game panel
			// and dialogs[0] is the mask.
			inGame.gamePanel = dialogs[1];
			inGame.canvasMask = dialogs[0];
			inGame.ObjectiveManagerObj = objectives;
			GameObject tutorial = Ui("Tutorial", null);
			tutorial.AddComponent<CanvasGroup>();
			tutorial.AddComponent<TutorialsManager>();
			Image("TapHand", tutorial.transform);

			// Ground_1 is centred at (36-5)/2 = 15.5 and is 41 wide, so it spans x -5 to 36 and
			// ends where the pit starts. A centre of y -0.5 with height 1 puts its top at y = 0.
			Box("Ground_1", null, new Vector3((PitStart - 5) / 2, -0.5f, 0), new Vector3(PitStart + 5, 1, 6), false);
			// Ground_2 is centred at (39+88)/2 = 63.5 and is 49 wide, so it spans x 39 to 88, from
			// the pit's end to the platform's start.
			Box("Ground_2", null, new Vector3((PitEnd + PlatformStart) / 2, -0.5f, 0), new Vector3(PlatformStart - PitEnd, 1, 6), false);
			// The platform is centred at 88+11 = 99 and is 22 wide, so it spans x 88 to 110 and
			// contains the finish at x 90.
			Box("_EndOfLevelPlatform", null, new Vector3(PlatformStart + 11, -0.5f, 0), new Vector3(22, 1, 6), false)
				.AddComponent<EndOfLevelFxInstantiater>()._fxGroup = endFx;

			// 40 blue stones (Level_1's target): 12 before the checkpoint, 8 between it and the pit, 20 after the pit.
			Transform stones = Group("BlueStones");
			// Stones are placed by index. For i 0–11, x = 3+i gives 3..14, before the checkpoint
			// at 20. For i 12–19, x = 10+i gives 22..29, between the checkpoint and the pit at 36.
			// For i 20–39, x = 22+i gives 42..61, after the pit's end at 39 and before the
			// mushroom at 68.
			for (int i = 0; i < 40; i++)
				Pickup<BlueStoneCollect>("BlueStone_" + (i + 1), stones, i < 12 ? 3 + i : i < 20 ? 10 + i : 22 + i);
			Transform medallions = Group("Medallions");
			// The medallions fill gaps in the stone rows: 16 lies between stones 14 and 22, 31
			// lies after the last stone before the pit, and 64 lies between the last stone at 61
			// and the mushroom at 68.
			Pickup<MedallionCollect>("Medallion_1", medallions, 16);
			Pickup<MedallionCollect>("Medallion_2", medallions, 31);
			Pickup<MedallionCollect>("Medallion_3", medallions, 64);

			CheckPoint();
			// The pit trigger is centred at x 37.5 and is 3 wide, so it covers exactly the gap
			// from 36 to 39. It spans y -7 to -3, so it is well below the ground line, and a
			// player is caught only after dropping through the gap.
			GameObject pit = Box("Pit", null, new Vector3((PitStart + PitEnd) / 2, -5, 0), new Vector3(PitEnd - PitStart, 4, 6), true);
			pit.AddComponent<DeathTrigger>().deathType = DeathTrigger.DeathType.FallDown;
			pit.AddComponent<DrawCube>().color = GizmoColor.DrawColor.red;

			// The mushroom at x 68 throws with a vertical speed of 14 and a horizontal speed of 9.
			JumpingPadSpeedChanger pad = Pad("Mushroom", MushroomX).AddComponent<JumpingPadSpeedChanger>();
			pad.jumpingPadVSpeed = 14;
			pad.jumpingPadHSpeed = 9;
			pad.sfx = Clip("Mushroom");
			// The detour: the mushroom throws the player over the reverse pad, the trigger sends it back onto
			// the pad, and the pad turns it round again and throws it over the trigger.
			JumpingPadSpeedChanger back = Pad("ReversePad", ReversePadX).AddComponent<JumpingPadSpeedChanger>();
			// The reverse pad uses the same speeds as the mushroom, with reverseDirection set so
			// its throw turns the player round.
			back.reverseDirection = true;
			back.jumpingPadVSpeed = 14;
			back.jumpingPadHSpeed = 9;
			back.sfx = Clip("Mushroom");
			// The trigger is centred at x 78 and is 1 wide, so it covers 77.5 to 78.5. Its height
			// spans y 0 to 2 from the ground's top. newDirection -1 sends the player back toward
			// the pad at 72.
			Box("ReverseDirection", null, new Vector3(ReverseX, 1, 0), new Vector3(1, 2, 6), true).AddComponent<ReverseDirectionTrigger>().newDirection = -1;

			EndOfLevelJumpingPad finalJump = Pad("EndPad", EndPadX).AddComponent<EndOfLevelJumpingPad>();
			// The end pad at x 84 throws lower and shorter (12 and 8) than the mushroom pads.
			finalJump.jumpingPadVSpeed = 12;
			finalJump.jumpingPadHSpeed = 8;
			finalJump.sfx = Clip("Mushroom");
			// The finish first, so that reachFinish is set when the control is muted (the same frame at most).
			Box("EndOfLevel", null, new Vector3(FinishX + 5, 6, 0), new Vector3(10, 14, 6), true).AddComponent<EndOfLevelTrigger>();
			// The mute box is centred at 95.3 and is 9.4 wide, so it spans 90.6 to 100. Its left
			// edge sits 0.6 after the finish's, and the two share a right edge.
			Box("MutePlayerControl", null, new Vector3(FinishX + 5.3f, 6, 0), new Vector3(9.4f, 14, 6), true).AddComponent<MutePlayerControl>();

			MainTheme theme = Go("MainTheme").AddComponent<MainTheme>();
			// Three level themes with equal weights. The two arrays line up by index and must keep
			// the same length.
			theme.musicClips = new[] { Clip("LevelTheme1"), Clip("LevelTheme2"), Clip("LevelTheme3") };
			theme.weight = new[] { 1, 1, 1 };
		}

		// The checkpoint's totem (head, wings, 17 feathers, eyes, heart) around its trigger.
		static void CheckPoint()
		{
			// The checkpoint is a trigger 3 tall, centred at y 1.5, so it spans from the ground's
			// top at 0 to 3.
			GameObject go = Box("CheckPoint", null, new Vector3(CheckPointX, 1.5f, 0), new Vector3(1, 3, 6), true);
			CheckPointTrigger check = go.AddComponent<CheckPointTrigger>();
			go.AddComponent<DrawWireCube>().color = GizmoColor.DrawColor.green;
			check.reSpawnPoint = Go("ReSpawnPoint", go.transform).transform;
			// Respawn at (20, 1, 0) puts the player at the checkpoint's x and at the same height
			// as the level's spawn point.
			check.reSpawnPoint.position = new Vector3(CheckPointX, 1, 0);
			check.fx = Particles("FX", go.transform, false);
			check.headTransform = Go("Head", go.transform).transform;
			check.leftWing = Go("LeftWing", go.transform).transform;
			check.rightWing = Go("RightWing", go.transform).transform;
			check.featherRoot = Go("Feathers", go.transform).transform;
			// The "00" format names the feathers Feather_01 to Feather_17, so they sort in order
			// by name.
			for (int i = 1; i <= 17; i++) Go("Feather_" + i.ToString("00"), check.featherRoot);
			check.eyeHeadNormal = Mesh("EyeHeadNormal", go.transform);
			check.eyeHeadClosed = Mesh("EyeHeadClosed", go.transform);
			check.eyeBottomNormal = Mesh("EyeBottomNormal", go.transform);
			check.eyeBottomClosed = Mesh("EyeBottomClosed", go.transform);
			check.heartGlowObject = Mesh("Heart", go.transform);
			check.sfx = Clip("Checkpoint");
			check.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			// Four colours are given for the heart's glow.
			check.heartDesiredColor = new[] { Color.red, Color.green, Color.blue, Color.yellow };
		}

		// A pickup at x on the run (y = 1), its mesh below it; its group has the _LightProbeAnchor Collectibles looks for.
		static void Pickup<T>(string name, Transform group, float x) where T : Collectibles
		{
			// Each pickup is a 0.8-unit trigger cube at y = 1, the height the player runs at after
			// spawning.
			GameObject go = Box(name, group, new Vector3(x, 1, 0), new Vector3(0.8f, 0.8f, 0.8f), true);
			go.AddComponent<T>().mesh = Mesh("Mesh", go.transform);
		}

		static Transform Group(string name)
		{
			Transform group = Go(name).transform;
			// Every pickup group gets this anchor child before any pickups are added to it.
			Go("_LightProbeAnchor", group);
			return group;
		}

		// A mushroom pad's trigger on the ground, squashing when it throws the player.
		static GameObject Pad(string name, float x)
		{
			// The pad's trigger is centred at y 0.25 and is 1.5 tall, so it spans y -0.5 to 1.0,
			// from inside the ground to above its top. It is 4 deep, against the ground's 6.
			GameObject go = Box(name, null, new Vector3(x, 0.25f, 0), new Vector3(1, 1.5f, 4), true);
			go.AddComponent<MushroomAnimation>();
			return go;
		}

		// A box collider of that size centred at the position: solid ground, or a trigger.
		static GameObject Box(string name, Transform parent, Vector3 center, Vector3 size, bool trigger)
		{
			GameObject go = Go(name, parent);
			// The position is set after parenting and is a world position. With the collider's
			// centre left at zero, the box is centred on that point with the given size.
			go.transform.position = center;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			return go;
		}

		static GameObject Mesh(string name, Transform parent)
		{
			GameObject go = Go(name, parent);
			// Only a MeshRenderer is added; no mesh is assigned here.
			go.AddComponent<MeshRenderer>();
			return go;
		}

		static GameObject Particles(string name, Transform parent, bool loop = true)
		{
			GameObject go = Go(name, parent);
			ParticleSystem particles = go.AddComponent<ParticleSystem>();
			// Particles stay off until a script plays them. Duration is 1 s, and loop defaults to
			// true unless the caller passes false.
			particles.playOnAwake = false;
			particles.loop = loop;
			particles.duration = 1f;
			return go;
		}

		// A character: the player's scripts, the heels DetectCollider casts from, the model with the death clips.
		static GameObject PlayerPrefab(string model, int lives)
		{
			// The character is tagged "Player".
			GameObject go = Go(model, null, "Player");
			go.AddComponent<CharacterController>();
			go.AddComponent<AudioSource>();
			// The two heels sit 0.4 in front of and 0.4 behind the centre, 0.9 below it, as the
			// two cast origins.
			Go("frontHeel", go.transform).transform.localPosition = new Vector3(0.4f, -0.9f, 0);
			Go("backHeel", go.transform).transform.localPosition = new Vector3(-0.4f, -0.9f, 0);
			GameObject mesh = Go("Model", go.transform);
			mesh.AddComponent<SkinnedMeshRenderer>();
			Animation animation = mesh.AddComponent<Animation>();
			// The four death clips are empty, play once, and are registered under their own names,
			// so they are played by those strings.
			foreach (string clip in new[] { "DeathNormal", "DeathFallDown", "DeathFallInLava", "DeathByFire" })
				animation.AddClip(new AnimationClip { name = clip, wrapMode = WrapMode.Once }, clip);
			go.AddComponent<PlayerState>();
			go.AddComponent<DetectCollider>();
			go.AddComponent<PlayerMotor>();
			go.AddComponent<PlayerAnimation>();
			PlayerFX fx = go.AddComponent<PlayerFX>();
			fx.dustFX = Particles("DustFX", null);
			fx.padJumpFX = Particles("PadJumpFX", null);
			PlayerSFX sfx = go.AddComponent<PlayerSFX>();
			sfx.footStep = Clip("Footstep");
			sfx.jump = Clip("Jump");
			sfx.doubleJump = Clip("DoubleJump");
			go.AddComponent<PlayerResetPosition>();
			PlayerModel info = go.AddComponent<PlayerModel>();
			info.ModelName = model;
			info.LifeCount = lives;
			// The character's ItemManager gets GoldCoinMultiple = 2.
			go.AddComponent<ItemManager>().GoldCoinMultiple = 2;
			return go;
		}

		// The level's canvas: the counters of blue stones and medallions, the time and the lives.
		static GameObject LevelCanvasPrefab()
		{
			GameObject go = Ui("Canvas", null);
			go.AddComponent<Canvas>();
			go.AddComponent<CanvasRoot>();
			UIScoreMove score = go.AddComponent<UIScoreMove>();
			// Two counter positions: "in" at the canvas origin and "out" moved 200 to the left.
			score.blueCoinPos = new[] { Ui("CountersIn", go.transform).transform, Ui("CountersOut", go.transform).transform };
			score.blueCoinPos[1].localPosition = new Vector3(-200, 0, 0);

			score.blueCoinTrans = Image("BlueStones", go.transform).transform;
			Counter<BlueCoinCounter>("BlueStoneCount", score.blueCoinTrans);
			score.blueParticle = Particles("Sparkle", score.blueCoinTrans, false).GetComponent<ParticleSystem>();
			score.blueParticle.gameObject.AddComponent<BlueStoneCollectGuiFX>();
			score.redCoinTrans = Image("Medallions", go.transform).transform;
			Counter<MedallionCoinCounter>("MedallionCount", score.redCoinTrans);
			score.redParticle = Particles("Sparkle", score.redCoinTrans, false).GetComponent<ParticleSystem>();
			score.redParticle.gameObject.AddComponent<MedallionCollectGuiFX>();

			// The label named "Seconds" carries the TimeCounter. Its secondsText is a second
			// label, a child named "Minutes".
			Text seconds = Label(go.transform, "");
			seconds.name = "Seconds";
			TimeCounter time = seconds.gameObject.AddComponent<TimeCounter>();
			time.secondsText = Label(seconds.transform, "");
			time.secondsText.name = "Minutes";

			LifeCountBar lives = Ui("Lives", go.transform).AddComponent<LifeCountBar>();
			// Five life slots, the larger of the two characters' life counts, with full and used
			// sprites to swap between.
			lives.imageLife = new Image[5];
			for (int i = 0; i < 5; i++) lives.imageLife[i] = Image("Life_" + (i + 1), lives.transform);
			lives.spriteLife = Sprite("Life");
			lives.spriteLifeUsed = Sprite("LifeUsed");
			return go;
		}

		static void Counter<T>(string name, Transform parent) where T : Component
		{
			// Counters have an empty key, so they get no UILocalize; their script writes the text.
			Text text = Label(parent, "");
			text.name = name;
			text.gameObject.AddComponent<T>();
		}

		// The HUD buttons: jump (the first tap starts the run), stop, pause, and the 3-2-1 countdown.
		static GameObject GamePanelPrefab()
		{
			GameObject go = Ui("GamePanel", null);
			GamePanel panel = go.AddComponent<GamePanel>();
			panel.dialogType = UGUIManager.DialogType.GamePanel;
			panel.coinTotal = Ui("CountersFrame", go.transform).transform;
			panel.coinTotal.gameObject.AddComponent<CanvasGroup>();
			GameObject pause = Image("Pause", go.transform).gameObject;
			panel.pauseButton = pause.transform;
			InGameButtonClicks clicks = pause.AddComponent<InGameButtonClicks>();
			clicks._buttonClick = Clip("Button");
			// Both listeners go on the pause image's Button and run in the order added: the click
			// sound, then PauseGame.
			OnClick(pause, clicks.PlayButtonSfx);
			OnClick(pause, panel.PauseGame);
			GameObject jump = Image("JumpButton", go.transform).gameObject;
			jump.AddComponent<UIJumpButton>()._Pause = pause;
			GameObject stop = Image("StopButton", go.transform).gameObject;
			stop.AddComponent<UIStopButton>()._Pause = pause;
			// The jump and stop buttons are given to the panel in that order, and each also holds
			// the pause object.
			panel.button = new[] { jump.transform, stop.transform };
			panel.upPos = Ui("UpPos", go.transform).transform;
			panel.downPos = Ui("DownPos", go.transform).transform;
			// The down position is 300 below the up position.
			panel.downPos.localPosition = new Vector3(0, -300, 0);
			panel.numText = Label(go.transform, "");
			panel.numText.name = "Countdown";
			// The countdown label starts hidden.
			panel.numText.gameObject.SetActive(false);
			return go;
		}

		// The pause panel and the end panel in one: Home, Restart, Continue (pause), Next, the stars, the chapter key.
		static GameObject EndPanelPrefab()
		{
			GameObject go = Ui("EndPanel", null);
			EndPanel panel = go.AddComponent<EndPanel>();
			panel.dialogType = UGUIManager.DialogType.EndPanel;
			panel.titleTrans = Image("Title", go.transform).transform;
			panel.mainBackground = Image("Background", go.transform).transform;
			panel.targetPos = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				panel.targetPos[i] = Ui("Target_" + i, go.transform).transform;
				// All four targets start 600 below the panel's origin.
				panel.targetPos[i].localPosition = new Vector3(0, -600, 0);
			}
			// animPos and animBack share one curve instance, so editing one edits both.
			panel.animPos = panel.animBack = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			// The order here is relied on: indices 0–3 get the Home, Restart, Continue and Next
			// handlers below. Index 4, NextLocked, is shown and hidden with them but gets no click
			// handler.
			panel.childTrans = new[]
			{
				Button("Home", go.transform, "Button/Home").transform,
				Button("Restart", go.transform, "Button/Restart").transform,
				Button("Continue", go.transform, "Button/Continue").transform,
				Button("Next", go.transform, "Button/Next").transform,
				Image("NextLocked", go.transform).transform,
			};
			OnClick(panel.childTrans[0].gameObject, panel.LoadMainMenu);
			OnClick(panel.childTrans[1].gameObject, panel.RestartGame);
			OnClick(panel.childTrans[2].gameObject, panel.ClickBackwords);
			OnClick(panel.childTrans[3].gameObject, panel.LoadNextLevel);
			// Every button starts hidden.
			foreach (Transform child in panel.childTrans) child.gameObject.SetActive(false);

			panel.stars = new Transform[3];
			panel.starsLight = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				panel.stars[i] = Image("Star_" + (i + 1), go.transform).transform;
				panel.starsLight[i] = Image("StarLight_" + (i + 1), go.transform).transform;
				// All three stars and their lights start hidden.
				panel.stars[i].gameObject.SetActive(false);
				panel.starsLight[i].gameObject.SetActive(false);
			}
			panel.threeStars = Image("ThreeStars", go.transform).transform;
			panel.threeStars.gameObject.SetActive(false);
			panel.sfx = Clip("Star");
			panel._buttonClick = Clip("Button");

			// The three objectives and their targets from the level's data.
			TimeAndCoin targets = Ui("Objectives", go.transform).AddComponent<TimeAndCoin>();
			panel._objective_1_Root = Ui("Objective_Time", targets.transform);
			panel._objective_2_Root = Ui("Objective_BlueStones", targets.transform);
			panel._objective_3_Root = Ui("Objective_Medallions", targets.transform);
			targets.timeText = Label(panel._objective_1_Root.transform, "");
			targets.blueCoinText = Label(panel._objective_2_Root.transform, "");
			targets.redCoinText = Label(panel._objective_3_Root.transform, "");
			// The targets object's children are the three objective roots in creation order, so
			// time, stones and medallions sit at y 0, -100 and -200.
			for (int i = 0; i < 3; i++) targets.transform.GetChild(i).localPosition = new Vector3(0, -100 * i, 0);

			GameObject key = Ui("ChapterKey", go.transform);
			KeyOn keyOn = key.AddComponent<KeyOn>();
			keyOn.keyOn = Image("Key", key.transform).transform;
			keyOn.keyLight = Image("KeyLight", key.transform).transform;
			keyOn.keyText = Label(key.transform, "");
			keyOn.keyText.gameObject.SetActive(false);
			keyOn.winFX = Clip("KeyWin");
			panel.keyTotal = key.transform;
			// The chapter key and the locked block both start hidden.
			key.SetActive(false);

			GameObject locked = Ui("ChapterLocked", go.transform);
			KeyLocked keyLocked = locked.AddComponent<KeyLocked>();
			keyLocked.keyOn = Image("Key", locked.transform).transform;
			Text needed = Label(locked.transform, "");
			needed.name = "StarsNeeded";
			needed.gameObject.AddComponent<StarsNum>();
			// The locked block's text reference is the "StarsNeeded" label, which also carries
			// StarsNum.
			keyLocked.keyText = needed.transform;
			needed.gameObject.SetActive(false);
			keyLocked.failFX = Clip("KeyFail");
			panel.levelFailure = locked.transform;
			locked.SetActive(false);
			return go;
		}

		// Game over: revive (a scroll when there is one, else the paid revive), or home.
		static GameObject RelifePrefab()
		{
			GameObject go = Ui("ReLife", null);
			RelifeDialog dialog = go.AddComponent<RelifeDialog>();
			dialog.dialogType = UGUIManager.DialogType.ReLife;
			dialog.TextRelife = Label(go.transform, "");
			dialog.TextRelife.name = "Message";
			dialog.imgButton = Image("Revive", go.transform).gameObject;
			dialog.txtButton = Label(dialog.imgButton.transform, "");
			// The revive image opens the confirm window. OK there calls GetLife, and Cancel closes
			// the window.
			OnClick(dialog.imgButton, dialog.ShowConfigWindow);
			GameObject home = Button("Home", go.transform, "Button/Home");
			// backButton is the Home button's label: the only Text under Home.
			dialog.backButton = home.GetComponentInChildren<Text>();
			OnClick(home, dialog.ReturnHome);
			dialog.matNoColor = new Material { name = "NoColor" };

			dialog.configWindow = Ui("ConfirmWindow", go.transform);
			dialog.configWindow.AddComponent<CanvasGroup>();
			dialog.textIG = Label(dialog.configWindow.transform, "");
			OnClick(Button("OK", dialog.configWindow.transform, "Button/OK"), dialog.GetLife);
			OnClick(Button("Cancel", dialog.configWindow.transform, "Button/No"), dialog.CloseConfigWindow);
			// The confirm window starts hidden.
			dialog.configWindow.SetActive(false);
			return go;
		}
	}
}
