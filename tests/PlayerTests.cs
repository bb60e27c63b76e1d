// Jobs J14 (run and jump, in the start's "Level_4") and J15 (movement modes) through the game's own
// player classes and the real trigger scripts, the modes and rules in a small course built here as a
// level holds them (the start's level has no swim, fly, rope, Z-lane or wall parts).
using System;
using System.Linq;
using Assets.Scripts.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = PlayerState.CharacterState;
using M = PlayerState.CharacterMode;
using static TestWorld;

public class PlayerTests
{
	GameObject _player;
	PlayerMotor _motor;
	PlayerState _state;

	Transform P { get { return _player.transform; } }
	float X { get { return P.position.x; } }
	float Y { get { return P.position.y; } }

	static GameObject Go(string name, Vector3 at, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.position = at;
		if (tag != null) go.tag = tag;
		return go;
	}

	static BoxCollider Box(string name, Vector3 center, Vector3 size, bool trigger, Transform parent = null, string tag = null)
	{
		BoxCollider c = Go(name, center, parent, tag).AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	// A trigger as tall and deep as the course, across the path at x.
	static T Gate<T>(float x, float width = 1f, float y = 10f, float height = 40f) where T : Component
	{
		return Box(typeof(T).Name, new Vector3(x, y, 0), new Vector3(width, height, 40), true).gameObject.AddComponent<T>();
	}

	static GameObject Fx(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	// The player prefab the spawner holds: controller, state, motor, colliders' queries, FX, sound, animation.
	static GameObject PlayerPrefab()
	{
		GameObject p = new GameObject("Player1");
		p.tag = "Player";
		p.AddComponent<CharacterController>();
		Go("frontHeel", new Vector3(0.4f, -0.9f, 0), p.transform);
		Go("backHeel", new Vector3(-0.4f, -0.9f, 0), p.transform);
		Go("handRight", new Vector3(0.5f, 0.3f, 0), p.transform);
		p.AddComponent<PlayerState>();
		p.AddComponent<PlayerMotor>();
		p.AddComponent<DetectCollider>();
		p.AddComponent<PlayerResetPosition>();
		PlayerFX fx = p.AddComponent<PlayerFX>();
		fx.dustFX = Fx("Dust");
		fx.padJumpFX = Fx("PadJump");
		p.AddComponent<AudioSource>();
		PlayerSFX sfx = p.AddComponent<PlayerSFX>();
		sfx.jump = Clip("jump");
		sfx.doubleJump = Clip("doubleJump");
		sfx.wallSlide = Clip("wallSlide");
		sfx.climbUpDown = Clip("climb");
		Animation anim = p.AddComponent<Animation>();
		foreach (string clip in new[] { "DeathNormal", "DeathFallDown", "DeathFallInLava", "DeathByFire" })
			anim.AddClip(new AnimationClip { length = 1f }, clip);
		p.AddComponent<PlayerAnimation>();
		PlayerModel model = p.AddComponent<PlayerModel>();
		model.ModelName = "Player1";
		model.LifeCount = 3;
		return p;
	}

	// A level: managers, the jump, stop and pause buttons, the spawner with the player
	// prefab, ground from x -50 to 300, the camera rig and the glide daisy; build adds the course.
	void Level(Action build = null, float spawnY = 1f)
	{
		Host.Reset(NewData());
		// PlayerInput is static: the buttons of the previous test's world are let go.
		PlayerInput.jumpButtonDown = PlayerInput.jumpButtonHold = PlayerInput.stopButtonDown = PlayerInput.stopButtonHold = false;
		GameObject prefab;
		using (Host.Prefabs())
			prefab = PlayerPrefab();
		Host.RegisterScene("Level_4", 7, () =>
		{
			GameObject managers = Go("MANAGERS", Vector3.zero);
			managers.AddComponent<GameManager>();
			managers.AddComponent<AudioManager>();
			GameObject pause = Go("PauseButton", Vector3.zero);
			pause.AddComponent<Image>();
			pause.AddComponent<Button>();
			Go("JumpButton", Vector3.zero).AddComponent<UIJumpButton>()._Pause = pause;
			Go("StopButton", Vector3.zero).AddComponent<UIStopButton>()._Pause = pause;
			Box("Ground", new Vector3(125, -0.5f, 0), new Vector3(350, 1, 40), false);
			Transform spawn = Go("CharacterSpawnPoint", new Vector3(0, spawnY, 0)).transform;
			Go("CharacterSpawner", Vector3.zero, spawn).AddComponent<CharacterSpawner>().character = new[] { prefab };
			GameObject rig = Go("CameraRig", Vector3.zero);
			rig.AddComponent<CameraFollow>();
			Go("Main Camera", Vector3.zero, rig.transform, "MainCamera").AddComponent<Camera>();
			GameObject daisy = Go("Daisy", Vector3.zero);
			Transform petals = Go("_Transform", Vector3.zero, daisy.transform).transform;
			Go("DaisyFx", Vector3.zero, daisy.transform).AddComponent<ParticleSystem>();
			daisy.AddComponent<DaisyGildeEffect>()._objects = Enumerable.Range(0, 8).Select(i => Go("Petal" + i, Vector3.zero, petals)).ToArray();
			if (build != null)
				build();
		});
		Host.LoadScene("Level_4");
		Host.Step();
		_player = GameObject.FindWithTag("Player");
		_motor = _player.GetComponent<PlayerMotor>();
		_state = _player.GetComponent<PlayerState>();
	}

	// The player's y over the next frames: +1 when it only rose, -1 when it only sank.
	float Trend(float seconds)
	{
		float y0 = Y, last = Y;
		bool up = true, down = true;
		for (float t = 0; t < seconds; t += Host.FrameStep)
		{
			Host.Step();
			up &= Y > last;
			down &= Y < last;
			last = Y;
		}
		return up ? 1 : down ? -1 : 0;
	}

	void NoErrors()
	{
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Exception"));
	}

	// Through the start's "Level_4" (the stop button shows from level 4 on), as a user plays it.
	[Fact]
	public void J14_RunAndJump_FirstTapRuns_JumpDoubleJumpStop_CameraFollows()
	{
		Start();
		PlayerInput.jumpButtonDown = PlayerInput.jumpButtonHold = PlayerInput.stopButtonHold = false;
		Host.LoadScene("Level_4");
		Host.Run(1f);
		_player = GameObject.FindWithTag("Player");
		_motor = _player.GetComponent<PlayerMotor>();
		_state = _player.GetComponent<PlayerState>();
		GameManager gm = GameManager.Instance;
		DetectCollider detect = _player.GetComponent<DetectCollider>();
		Transform cam = Find("CameraRig").transform;
		ParticleSystem dust = _player.GetComponentsInChildren<ParticleSystem>().First(p => p.name.StartsWith("Dust"));
		AudioSource voice = _player.GetComponent<AudioSource>();
		Assert.Equal(0f, X, 3);
		Assert.Equal(S.Standing, _state.state);
		Assert.False(dust.isPlaying);

		Press();	// the first tap starts the level and the timer, it does not jump
		Assert.True(gm.levelHasStarted);
		Host.Run(1f);
		Assert.InRange(gm.passedTime, 0.9f, 1.2f);
		Assert.True(X > 4f, "x " + X);
		Assert.Equal(7f, _motor.speed);
		Assert.Equal(S.Running, _state.state);
		Assert.True(dust.isPlaying);
		Assert.Equal(X, cam.position.x, 3);
		Assert.Equal(P.position.z - 20f, cam.position.z, 3);
		float ground = Y;

		Host.PointerDown(Find("StopButton"));	// the stop button holds the player
		Host.Run(0.4f);
		float x = X;
		Host.Run(0.4f);
		Assert.Equal(x, X, 3);
		Assert.Equal(0f, _motor.speed);
		Assert.Equal(S.Standing, _state.state);
		Host.PointerUp(Find("StopButton"));
		Host.Run(0.4f);
		Assert.True(X > x + 1f);

		Press();	// jump from the ground: up, then down to the ground
		Assert.Equal("Jump", voice.clip.name);
		Assert.True(voice.isPlaying);
		Host.Run(0.3f);
		Assert.True(Y > ground + 1.5f, "y " + Y);
		Assert.Equal(S.Jumping, _state.state);
		Assert.False(detect.IsGrounded());
		Assert.False(dust.isPlaying);
		Until(() => _motor.controller.isGrounded);
		Assert.Equal(ground, Y, 2);
		Assert.True(detect.IsGrounded());

		Press();
		Host.Run(0.5f);
		Assert.Equal(-1, Trend(0.1f));	// falling from the jump
		Press();							// the double jump
		Assert.Equal(1, Trend(0.2f));
		Host.Run(0.3f);
		Assert.Equal(-1, Trend(0.1f));
		Press();							// a third press: nothing
		Assert.Equal(-1, Trend(0.2f));
		Until(() => _motor.controller.isGrounded);
		Assert.Equal(ground, Y, 2);
		Assert.True(X < Example.Scenes.PitStart);
		Assert.NotEqual("00", Find("Seconds").GetComponent<Text>().text);
		Assert.Equal(X, cam.position.x, 3);
		NoErrors();
	}

	[Fact]
	public void J15_MovementModes_EachTriggerOnTheCourse()
	{
		SlidingTrigger slideEnd = null;
		JumpingPadSpeedChanger pad = null;
		Transform mushroom = null, zEnd = null;
		WallJumpSpeedChanger wallZone = null;
		Level(() =>
		{
			Gate<SlidingTrigger>(6).slideState = SlidingTrigger.TriggerState.start;
			slideEnd = Gate<SlidingTrigger>(14);
			slideEnd.slideState = SlidingTrigger.TriggerState.end;
			pad = Box("MushroomPad", new Vector3(20, 0.5f, 0), new Vector3(1, 1, 40), true).gameObject.AddComponent<JumpingPadSpeedChanger>();
			pad.gameObject.AddComponent<MushroomAnimation>();
			pad.jumpingPadVSpeed = 16;
			pad.jumpingPadHSpeed = 9;
			mushroom = pad.transform;
			SwimModeTrigger water = Box("Water", new Vector3(45, 0.5f, 0), new Vector3(20, 5, 40), true).gameObject.AddComponent<SwimModeTrigger>();
			water.canSwim = true;
			Gate<FlyModeTrigger>(60).canFly = true;
			Gate<FlyModeWindSpeedChangeTrigger>(78, 10).windSpeed = 10;
			Gate<FlyModeTrigger>(89).canFly = false;
			Box("Rope", new Vector3(97, 4, 0), new Vector3(1, 8, 40), true, null, "VerticalModeUpTrigger");
			Box("RopeTop", new Vector3(97, 12, 0), new Vector3(4, 1, 40), true).gameObject.AddComponent<HorizontalModeAutoTrigger>();
			Transform zPad = Go("ZJumpingPad", new Vector3(115, 0, 0)).transform;
			Transform mush = Go("_Mushroom", new Vector3(115, 0, 0), zPad).transform;
			Go("Top", new Vector3(115, 0, 0), mush).AddComponent<Animation>().AddClip(new AnimationClip(), "ZPadTopScale");
			Transform leafs = Go("_Leafs", new Vector3(125, 0, 8), zPad).transform;
			Go("Leaf", new Vector3(125, 0, 8), leafs).AddComponent<Animation>().AddClip(new AnimationClip(), "BigLeaf");
			GameObject mushFx, leafFx;
			using (Host.Prefabs()) { mushFx = Fx("MushroomFx"); leafFx = Fx("BigLeafFx"); }
			ZJumpingPad start = Box("ZJumpingPad_StartTrigger", new Vector3(115, 1, 0), new Vector3(1, 4, 2), true, zPad).gameObject.AddComponent<ZJumpingPad>();
			start.state = ZJumpingPad.State.Start;
			start.jumpingPadVSpeed = 10;
			start.jumpingPadHSpeed = 10;
			start.mushroomFx = mushFx;
			ZJumpingPad end = Box("ZJumpingPad_EndTrigger", new Vector3(125, 1, 8), new Vector3(1, 4, 2), true, zPad).gameObject.AddComponent<ZJumpingPad>();
			end.state = ZJumpingPad.State.End;
			end.bigLeafFX = leafFx;
			zEnd = end.transform;
			wallZone = Gate<WallJumpSpeedChanger>(155);
			wallZone.useDefaults = false;
			wallZone.wallJumpVSpeed = 14;
			wallZone.wallJumpHSpeed = 6;
			Gate<ReverseDirectionTrigger>(150).newDirection = 1;
			Box("JumpingWall", new Vector3(165.5f, 10, 0), new Vector3(1, 20, 40), false, null, "JumpingWall").gameObject.layer = LayerMask.NameToLayer("JumpingWall");
		});
		Press();

		// Slide: faster on the ice, back to running at its end.
		Until(() => _state.state == S.Sliding);
		Host.Run(0.5f);
		Assert.Equal(_motor.slideSpeed, _motor.speed);
		Until(() => X > 15);
		Host.Run(0.3f);
		Assert.Equal(S.Running, _state.state);
		Assert.Equal(_motor.runSpeed, _motor.speed);

		// Mushroom pad: thrown up and on, the mushroom squashes, then lands.
		Until(() => _state.state == S.PadJumping);
		Vector3 scale = mushroom.localScale;
		Host.Run(0.1f);
		Assert.NotEqual(scale, mushroom.localScale);
		Host.Run(0.4f);
		Assert.True(Y > 4f, "pad jump y " + Y);
		Assert.Equal(9f, _motor.speed, 1);
		Until(() => _state.state == S.Running);
		Assert.Equal(1f, Y, 2);

		// Swim: in the water a tap is a slow stroke that still rises after 0.6 s; out of it, running.
		Until(() => _state.state == S.Swimming);
		Host.Run(0.2f);
		Press();
		Assert.Equal(1, Trend(0.5f));
		Until(() => X > 55.5f);
		Until(() => _state.state == S.Running);

		// Fly: holding lifts, letting go sinks; the wind lifts; the end gate drops the player.
		Until(() => _state.state == S.Flying);
		Host.PointerDown(Find("JumpButton"));
		Host.Run(0.4f);
		Assert.Equal(1, Trend(0.5f));
		Host.PointerUp(Find("JumpButton"));
		Host.Run(0.4f);
		Assert.Equal(-1, Trend(0.2f));
		Until(() => X > 74f);
		Host.Run(0.3f);
		Assert.Equal(1, Trend(0.5f));
		Until(() => X > 84f);
		Host.Run(0.3f);
		Assert.Equal(-1, Trend(0.2f));
		Until(() => X > 90f && _state.state == S.Running);
		Assert.Equal(1f, Y, 2);

		// Rope: climbs straight up, then the top hops it back to running along X.
		Until(() => _state.mode == M.Vertical);
		Assert.Equal(S.ClimbingUp, _state.state);
		Assert.True(_state.isClimbingUp);
		float ropeX = X;
		Assert.Equal(1, Trend(0.5f));
		Assert.Equal(ropeX, X, 3);
		Until(() => _state.mode == M.Horizontal);
		Assert.Equal(S.Jumping, _state.state);
		Assert.False(_state.isClimbingUp);
		Assert.True(Y > 9f);
		Until(() => _state.state == S.Running);
		Assert.True(X > ropeX + 3f);

		// Z-lane pads: across to the lane at z 8, then on along X.
		Until(() => _state.mode == M.ZJumping);
		Assert.Equal(S.ZJumping, _state.state);
		float z = P.position.z;
		Host.Run(0.3f);
		Assert.True(P.position.z > z + 1f && P.forward.z > 0.3f);
		Until(() => _state.mode == M.Horizontal);
		Assert.Equal(zEnd.position.z, P.position.z, 3);
		Until(() => _state.state == S.Running);
		float x = X;
		Host.Run(0.5f);
		Assert.True(X > x + 3f);
		Assert.Equal(zEnd.position.z, P.position.z, 3);
		Assert.True(P.forward.x > 0.999f);

		// Glide: held after the double jump, a slow fall with the daisy in hand losing petals.
		Until(() => X > 130f);
		Press();
		Host.Run(0.35f);
		Host.PointerDown(Find("JumpButton"));
		Until(() => _state.state == S.Gliding);
		Transform daisy = Find("Daisy").transform;
		float y = Y;
		Host.Run(1.2f);
		Assert.Equal(S.Gliding, _state.state);
		Assert.True(Y > y - 1.2f * 2.1f && Y < y, "glide y " + Y);
		Assert.True(Vector3.Distance(Find("handRight").transform.position, daisy.position) < 1e-3f);
		Assert.InRange(daisy.GetComponent<DaisyGildeEffect>()._objects.Count(o => !o.activeSelf), 2, 3);
		Host.PointerUp(Find("JumpButton"));
		Until(() => _state.state == S.Running);
		Assert.Equal(new Vector3(-1000f, 1000f, 0f), daisy.position);
		Assert.All(daisy.GetComponent<DaisyGildeEffect>()._objects, o => Assert.True(o.activeSelf));

		// Wall jump zone: its speeds; at the wall a jump, a slide down it, a jump off it, backwards.
		Until(() => X > 156f);
		Assert.Equal(14f, _motor.wallJumpVSpeed);
		Assert.Equal(6f, _motor.wallJumpHSpeed);
		Until(() => X > 164f);
		Host.Run(0.3f);
		x = X;
		Host.Run(0.2f);
		Assert.Equal(x, X, 3);	// held by the wall
		Press();
		Until(() => _state.state == S.WallSliding, 2f);
		y = Y;
		Host.Run(0.2f);
		Assert.InRange(y - Y, 0.1f, 0.2f * _motor.wallSlideSpeed + 0.01f);
		Press();
		Assert.Equal(-1, _motor.rotDirection);
		Assert.True(P.forward.x < -0.999f);
		Assert.Equal(1, Trend(0.2f));
		Assert.True(X < x - 1f);

		// The reverse trigger passed at 150 going right did nothing; going left it turns the player.
		Until(() => _motor.rotDirection == 1);
		Assert.InRange(X, 149f, 151.5f);
		x = X;
		Host.Run(0.5f);
		Assert.True(X > x + 1f);
		NoErrors();
	}

	[Fact]
	public void Rule_Jump_OnlyFromGroundOrAsTheOneDoubleJump()
	{
		Level(() => Box("Ledge", new Vector3(0, 2.5f, 0), new Vector3(20, 5, 40), false), 6f);
		Press();
		Until(() => X > 10.5f && !_motor.controller.isGrounded);
		Press();	// walked off the ledge: the press is the one double jump
		Assert.Equal(1, Trend(0.2f));
		Host.Run(0.4f);
		Press();	// no more in the air
		Assert.Equal(-1, Trend(0.2f));
		Until(() => _motor.controller.isGrounded);
		Assert.Equal(1f, Y, 2);
		Press();	// from the ground again
		Assert.Equal(1, Trend(0.2f));
		NoErrors();
	}

	[Fact]
	public void Rule_Direction_PadAndReverseTriggersTurnTowardTheirDirection()
	{
		Level(() =>
		{
			JumpingPadSpeedChanger pad = Box("MushroomPad", new Vector3(5, 0.5f, 0), new Vector3(1, 1, 40), true).gameObject.AddComponent<JumpingPadSpeedChanger>();
			pad.gameObject.AddComponent<MushroomAnimation>();
			pad.reverseDirection = true;
			pad.jumpingPadVSpeed = 10;
			pad.jumpingPadHSpeed = 5;
			Gate<ReverseDirectionTrigger>(-5).newDirection = -1;
			Gate<ReverseDirectionTrigger>(-15).newDirection = 1;
		});
		Press();
		Until(() => _motor.rotDirection == -1);	// the pad throws it back the other way
		Assert.InRange(X, 3.5f, 5f);
		Assert.Equal(S.PadJumping, _state.state);
		float x = X;
		Host.Run(0.3f);
		Assert.True(X < x && P.forward.x < -0.999f);
		Until(() => X < -7f);						// already going its way: no turn
		Assert.Equal(-1, _motor.rotDirection);
		Until(() => _motor.rotDirection == 1);
		Assert.InRange(X, -16f, -13.5f);
		Until(() => _motor.rotDirection == -1);	// back at -5 going right: turned again
		Assert.InRange(X, -6.5f, -4f);
		NoErrors();
	}

	[Fact]
	public void Rule_Rope_StopHolds_TopTurns_HorizontalTriggerOnlyOnRope_MuteIgnoresButtons()
	{
		Level(() =>
		{
			Gate<HorizontalModeAutoTrigger>(4);
			Box("Rope", new Vector3(10, 4, 0), new Vector3(1, 8, 40), true, null, "VerticalModeUpTrigger");
			Box("RopeTop", new Vector3(10, 12, 0), new Vector3(4, 1, 40), true).gameObject.AddComponent<HorizontalModeAutoTrigger>().reverseDirection = true;
			Gate<MutePlayerControl>(-5);
		});
		Press();
		Until(() => X > 5f);
		Assert.Equal(M.Horizontal, _state.mode);
		Assert.Equal(S.Running, _state.state);
		Assert.Equal(1, _motor.rotDirection);

		Until(() => _state.mode == M.Vertical);
		Host.PointerDown(Find("StopButton"));
		Host.Step(2);
		Assert.Equal(S.StoppingOnTheRope, _state.state);
		float y = Y;
		Host.Run(0.5f);
		Assert.Equal(y, Y, 3);
		Host.PointerUp(Find("StopButton"));
		Host.Step(2);
		Assert.Equal(S.ClimbingUp, _state.state);
		Assert.Equal(1, Trend(0.3f));
		Until(() => _state.mode == M.Horizontal);	// the top with reverseDirection: off the rope, turned
		Assert.Equal(-1, _motor.rotDirection);
		Until(() => _state.state == S.Running);

		Until(() => X < -6f);	// past MutePlayerControl: taps and the stop button do nothing
		Press();
		Host.Run(0.3f);
		Assert.Equal(1f, Y, 2);
		Host.PointerDown(Find("StopButton"));
		float x = X;
		Host.Run(0.5f);
		Assert.Equal(S.Running, _state.state);
		Assert.True(X < x - 3f);
		NoErrors();
	}

	[Fact]
	public void Rule_Reset_DeathOnTheRopeRespawnsRunningWithModesCleared()
	{
		Level(() =>
		{
			Gate<SlidingTrigger>(6).slideState = SlidingTrigger.TriggerState.start;
			Gate<FlyModeTrigger>(10).canFly = true;
			Box("Rope", new Vector3(16, 4, 0), new Vector3(1, 8, 40), true, null, "VerticalModeUpTrigger");
			DeathTrigger spikes = Box("Spikes", new Vector3(16, 7, 0), new Vector3(3, 1, 40), true).gameObject.AddComponent<DeathTrigger>();
			spikes.finalXSpeed = 4;
			spikes.finalYSpeed = 6;
		});
		GameManager gm = GameManager.Instance;
		Animation anim = _player.GetComponent<Animation>();
		Transform cam = Find("CameraRig").transform;
		Press();
		Until(() => _state.state == S.Flying);
		Until(() => _state.mode == M.Vertical);
		Until(() => _state.isDead, 3f);
		Assert.Equal(2, gm.lifeCount);
		Assert.True(anim.IsPlaying("DeathNormal"));
		float x = X, camX = cam.position.x;
		Host.Run(0.5f);
		Assert.True(X < x - 1f, "thrown back");
		Assert.Equal(camX, cam.position.x);

		Until(() => !_state.isDead, 2f);	// GameManager's respawn: OnResetCharacter
		Assert.True(Vector3.Distance(new Vector3(0, 1, 0), P.position) < 1e-3f);
		Assert.Equal(M.Horizontal, _state.mode);
		Assert.False(_state.isClimbingUp);
		Assert.Equal(1, _motor.rotDirection);
		Assert.False(anim.isPlaying);
		Host.Run(0.4f);
		Assert.Equal(S.Running, _state.state);	// neither sliding nor flying
		Assert.Equal(_motor.runSpeed, _motor.speed);
		Assert.True(X < 3f);
		NoErrors();
	}
}
