// Jobs J22-J24 (traps, enemies, bosses) in small levels set up as a scene holds them, and the rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : IDisposable
{
	PlayerMotor _motor;
	PlayerState _state;

	static Vector3 V(float x, float y, float z = 0f)
	{
		return new Vector3(x, y, z);
	}

	// A child object at a local position with these components.
	static GameObject Go(string name, Transform parent, Vector3 at, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.parent = parent;
		go.transform.localPosition = at;
		return go;
	}

	// The same with a box collider, a trigger unless solid.
	static GameObject Box(string name, Transform parent, Vector3 at, Vector3 size, bool trigger, params Type[] types)
	{
		var go = Go(name, parent, at);
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		foreach (Type t in types)
			go.AddComponent(t);
		return go;
	}

	static Transform T(string name)
	{
		return GameObject.Find(name).transform;
	}

	static void Same(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " expected, was " + actual);
	}

	static AnimationCurve Linear()
	{
		return AnimationCurve.Linear(0f, 0f, 1f, 1f);
	}

	// "Level_1": the game's manager, the player (CharacterController, PlayerState, PlayerMotor, DetectCollider,
	// PlayerResetPosition) at its spawn point, and what build adds. The level has not started: the player stands.
	void Level(float spawnX, Action build)
	{
		Host.Reset(TestWorld.NewData());
		Host.RegisterScene("Level_1", 3, () =>
		{
			new GameObject("GameManager").AddComponent<GameManager>().lifeCount = 9;
			Go("CharacterSpawnPoint", null, V(spawnX, 1f));
			var player = Go("Player", null, V(spawnX, 1f), typeof(CharacterController), typeof(PlayerState), typeof(PlayerMotor),
				typeof(DetectCollider), typeof(PlayerResetPosition));
			player.tag = "Player";
			Go("frontHeel", player.transform, V(0.3f, -1f));
			Go("backHeel", player.transform, V(-0.3f, -1f));
			_motor = player.GetComponent<PlayerMotor>();
			_state = player.GetComponent<PlayerState>();
			build();
		});
		Host.LoadScene("Level_1");
		Host.Step();
	}

	// The level's objects go the game's way (OnDisable), so no static event keeps their handlers.
	public void Dispose()
	{
		foreach (GameObject go in Host.SceneObjects().Where(g => g.transform.parent == null).ToList())
			UnityEngine.Object.Destroy(go);
		Host.Step();
	}

	// The player steps onto the ground at x (two frames: the triggers there have seen it).
	void Walk(float x, float z = 0f)
	{
		_motor.transform.position = V(x, 1f, z);
		Host.Step(2);
	}

	// The player walks into the pit's DeathTrigger and respawns at the spawn point (GameManager's reset).
	void DieAndRespawn()
	{
		Walk(-8f);
		Assert.True(_state.isDead);
		Host.Run(2f);
		Assert.False(_state.isDead);
	}

	// Ground with gaps under the toppling platform (x 20) and the pieced stone (x 40), a pit at x -8, and
	// the traps: rolling ball (triggers at 62 and 90), spikes (plate at 100, spikes at 103), FreeMove (120),
	// FreeRotation (140), a bird with SecondaryTransformOffset (160), a mushroom pad (180).
	static void Traps()
	{
		Box("Ground", null, V(3f, -0.5f), V(26f, 1f, 10f), false);
		Box("Ground", null, V(30f, -0.5f), V(14f, 1f, 10f), false);
		Box("Ground", null, V(120f, -0.5f), V(154f, 1f, 10f), false);
		Box("Pit", null, V(-8f, 1f), V(1f, 2f, 4f), true, typeof(DeathTrigger));

		var topple = Go("Topple", null, V(20f, 0f));
		Go("_Mesh", Box("ToppleBody", topple.transform, V(0f, -0.5f), V(4f, 1f, 4f), false, typeof(GroundColliderState)).transform, V(0f, 0f), typeof(MeshRenderer));
		var platform = Go("TopplePlatform", topple.transform, V(0f, 0f), typeof(TopplePlatform)).GetComponent<TopplePlatform>();
		Box("_Trigger", platform.transform, V(0f, 1f), V(4f, 2f, 4f), true, typeof(TopplePlatformTrigger));
		platform.finalAngle = 60f;
		platform.yPositionRange = 6f;
		platform.xPositionRange = 1f;
		platform.duration = 1f;
		platform.shakeAmount = 5f;
		platform.shakeSpeed = 4f;
		platform.globalAnimationCurve = platform.shakeAnimation = Linear();

		var stone = Box("PiecedStone", null, V(40f, -0.5f), V(4f, 1f, 4f), false, typeof(PiecedStone)).GetComponent<PiecedStone>();
		stone.stoneCollider = stone.GetComponent<BoxCollider>();
		stone.stoneTrigger = Box("_StoneTrigger", stone.transform, V(0f, 1.5f), V(4f, 2f, 4f), true, typeof(PiecedStoneTrigger));
		stone.piecedStoneTransform = Go("_Stone", stone.transform, V(0f, 0f)).transform;
		var pieces = Go("_Mesh", stone.piecedStoneTransform, V(0f, 0f)).transform;
		Go("Piece_1", pieces, V(-1f, 0f), typeof(MeshRenderer));
		Go("Piece_2", pieces, V(1f, 0f), typeof(MeshRenderer));
		stone.fallSpeed = 1f;
		stone.fallRange = 6f;
		stone.shakeDuration = 0.5f;
		stone.waitTimeToBreak = 0.5f;
		stone.waitForNextFall = 0.1f;
		stone.animationCurve = Linear();

		GameObject dust;
		using (Host.Prefabs())
			dust = new GameObject("DustFX", typeof(ParticleSystem));
		dust.GetComponent<ParticleSystem>().playOnAwake = false;
		var balls = Go("RollingBall", null, V(75f, 0f)).transform;
		Box("_Start", balls, V(-13f, 1f), V(1f, 2f, 4f), true, typeof(RollingBallOnOffTrigger));
		Box("_Stop", balls, V(15f, 1f), V(1f, 2f, 4f), true, typeof(RollingBallOnOffTrigger)).GetComponent<RollingBallOnOffTrigger>().enableBall = false;
		var ball = Go("Ball", balls, V(5f, 1f), typeof(Rigidbody), typeof(SphereCollider), typeof(RollingBall));
		ball.GetComponent<SphereCollider>().radius = 1f;
		ball.rigidbody.mass = 5f;
		ball.GetComponent<RollingBall>().dustFX = dust;

		var trap = Go("SpikeTrap", null, V(100f, 0f)).transform;
		var starter = Box("TrapStarter", trap, V(0f, 0.5f), V(2f, 1f, 4f), true, typeof(TrapStarter)).GetComponent<TrapStarter>();
		starter.trapStarterMesh = Go("_Plate", starter.transform, V(0f, -0.5f)).transform;
		Go("Plate", starter.trapStarterMesh, V(0f, 0f), typeof(MeshRenderer));
		var spikes = Go("Spikes", trap, V(3f, 0f)).transform;
		Go("Spike_1", spikes, V(-0.5f, 0.5f), typeof(MeshRenderer));
		Go("Spike_2", spikes, V(0.5f, 0.5f), typeof(MeshRenderer));
		var animator = Box("_SpikeTrigger", spikes, V(0f, 0.5f), V(2f, 1f, 4f), true, typeof(DeathTrigger), typeof(TrapSpikesAnimator)).GetComponent<TrapSpikesAnimator>();
		animator.speed = 2f;
		animator.waitTime = 0.1f;
		animator.animationCurve = Linear();

		var move = Go("FreeMove", null, V(120f, 3f), typeof(FreeMove)).GetComponent<FreeMove>();
		Go("_Transform", move.transform, V(0f, 0f));
		Box("_CheckDistance", move.transform, V(0f, -2f), V(10f, 6f, 4f), true, typeof(CheckDistance));
		move.moveDirection = FreeMove.MoveDirection.Y;
		move.speed = 3f;
		move.range = 2f;
		move.animationCurve = Linear();

		var saw = Go("Saw", null, V(140f, 3f), typeof(FreeRotation)).GetComponent<FreeRotation>();
		Go("_Transform", saw.transform, V(0f, 0f));
		Box("_CheckDistance", saw.transform, V(0f, -2f), V(10f, 6f, 4f), true, typeof(CheckDistance));
		saw.rotationDirection = FreeRotation.RotationDirection.Z;
		saw.speed = 3f;
		saw.range = 90f;
		saw.animationCurve = Linear();

		var birds = Go("Bird_Group", null, V(160f, 3f)).transform;
		Box("_CheckDistance", birds, V(0f, -2f), V(10f, 6f, 4f), true, typeof(CheckDistance));
		var bird = Go("Bird", birds, V(0f, 0f), typeof(FreeRotation), typeof(SecondaryTransformOffset));
		Go("_CheckDistance", bird.transform, V(0f, 0f));
		Go("_Mesh", Go("_TransformSecondary", Go("_Transform", bird.transform, V(0f, 0f)).transform, V(0f, 0f)).transform, V(0f, 0f), typeof(MeshRenderer));
		var swing = bird.GetComponent<FreeRotation>();
		swing.rotationDirection = FreeRotation.RotationDirection.Z;
		swing.speed = 3f;
		swing.range = 60f;
		swing.animationCurve = Linear();
		bird.GetComponent<SecondaryTransformOffset>().offset = 2f;

		var pad = Box("Mushroom", null, V(180f, 0.5f), V(2f, 1f, 4f), true, typeof(MushroomAnimation), typeof(JumpingPadSpeedChanger));
		pad.GetComponent<JumpingPadSpeedChanger>().jumpingPadVSpeed = 20f;
		pad.GetComponent<JumpingPadSpeedChanger>().jumpingPadHSpeed = 5f;
	}

	// Moves only while the player is near: still before, moving with the player at x, still once it left.
	void MovesOnlyNear(float x, Func<Vector3> probe)
	{
		Vector3 before = probe();
		Host.Run(0.3f);
		Same(before, probe(), 1e-4f);
		Walk(x);
		Vector3 near = probe();
		Host.Run(0.3f);
		Assert.True(Vector3.Distance(near, probe()) > 0.1f, "did not move near the player");
		Walk(0f);
		Vector3 left = probe();
		Host.Run(0.3f);
		Same(left, probe(), 1e-4f);
	}

	[Fact]
	public void J22_TrapsAndPlatforms_ActOnThePlayerAndComeBackOnRespawn()
	{
		Level(0f, Traps);
		Transform body = T("ToppleBody"), piece = T("Piece_1"), ball = T("Ball"), spike = T("Spike_1"), plate = T("Plate"), move = T("FreeMove").GetChild(0);
		Vector3 bodyAt = body.localPosition, pieceAt = piece.position, ballAt = ball.position, spikeAt = spike.localPosition, moveAt = move.localPosition;

		Walk(20f);		// the toppling platform
		Walk(40f);		// the pieced stone shakes, breaks, and the player falls through
		Host.Run(1.2f);
		Assert.True(_motor.transform.position.y < -1f);
		Assert.True(piece.position.y < pieceAt.y - 2f);
		Assert.True(body.localPosition.y < bodyAt.y - 5f && Mathf.DeltaAngle(0f, body.localEulerAngles.z) < -50f, "tipped and sunk");

		Walk(62f);		// the ball rolls toward the player ...
		Host.Run(1f);
		Assert.True(ball.position.x < ballAt.x - 2f);
		Walk(90f);		// ... until the player passes the stop trigger
		float stopped = ball.position.x;
		Host.Run(0.5f);
		Assert.Equal(stopped, ball.position.x, 3);

		Walk(180f);		// the mushroom pad throws the player and squashes
		Assert.Equal(PlayerState.CharacterState.PadJumping, _state.state);
		Assert.NotEqual(Vector3.one, T("Mushroom").localScale);
		Host.Run(1.5f);
		Same(Vector3.one, T("Mushroom").localScale);

		MovesOnlyNear(120f, () => move.localPosition);
		MovesOnlyNear(140f, () => T("Saw").GetChild(0).localEulerAngles);
		MovesOnlyNear(160f, () => T("_TransformSecondary").position);
		Assert.True(Quaternion.Angle(T("Bird").Find("_Transform").rotation, T("_TransformSecondary").rotation) < 0.1f);

		Walk(100f);		// the pressure plate sinks and the spikes rise ...
		Host.Run(1f);
		Assert.True(plate.localPosition.y < -0.3f);
		Same(spikeAt + Vector3.up, spike.localPosition);
		Walk(103f);		// ... and kill
		Assert.True(_state.isDead);

		Host.Run(2f);	// respawn: the player at the spawn point, every trap as it was
		Assert.False(_state.isDead);
		Same(V(0f, 1f), _motor.transform.position, 0.1f);
		Same(bodyAt, body.localPosition);
		Assert.Equal(0f, Mathf.DeltaAngle(0f, body.localEulerAngles.z), 2);
		Same(pieceAt, piece.position);
		Same(ballAt, ball.position);
		Same(spikeAt, spike.localPosition);
		Assert.False(T("_SpikeTrigger").collider.enabled);
		Same(V(0f, 0f), plate.localPosition);
		Same(V(0f, 0f), move.localPosition);
	}
}
