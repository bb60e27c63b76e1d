// Jobs J22-J24 (traps, enemies, bosses) in small levels set up as a scene holds them, and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestWorld;

public class WorldTests : IDisposable
{
	PlayerMotor _motor;
	PlayerState _state;
	bool _built;
	readonly List<string> _errors = new List<string>();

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

	static bool Shown(Transform t)
	{
		return t.GetComponentsInChildren<MeshRenderer>().All(r => r.enabled);
	}

	static bool Hidden(Transform t)
	{
		return t.GetComponentsInChildren<MeshRenderer>().All(r => !r.enabled);
	}

	static AnimationCurve Linear()
	{
		return AnimationCurve.Linear(0f, 0f, 1f, 1f);
	}

	// "Level_1": the game's manager, the player (CharacterController, PlayerState, PlayerMotor, DetectCollider,
	// PlayerResetPosition) at its spawn point, and what build adds. The level has not started: the player stands.
	void Level(float spawnX, Action build)
	{
		Close();
		Host.Reset(NewData());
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
		_built = true;
	}

	// The level's objects go the game's way (OnDisable), so no static event keeps their handlers (a leftover of
	// another test's world too); what threw in this test's levels is kept.
	void Close()
	{
		foreach (GameObject go in Host.SceneObjects().Where(g => g.transform.parent == null).ToList())
			UnityEngine.Object.Destroy(go);
		Host.Step();
		if (_built)
			_errors.AddRange(Host.Logs.Where(l => l.Contains("Exception: ")));
	}

	public void Dispose()
	{
		Close();
		Assert.True(_errors.Count == 0, string.Join("\n", _errors));
	}

	// The player steps onto the ground at x (two frames: the triggers there have seen it).
	void Walk(float x)
	{
		_motor.transform.position = V(x, 1f);
		Host.Step(2);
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
		Transform body = T("ToppleBody"), piece = T("Piece_1"), ball = T("Ball"), spike = T("Spike_1"), plate = T("Plate"), move = T("FreeMove").GetChild(0), saw = T("Saw").GetChild(0);
		Vector3 bodyAt = body.localPosition, pieceAt = piece.position, ballAt = ball.position, spikeAt = spike.localPosition, moveAt = move.localPosition;
		Quaternion sawAt = saw.localRotation;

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
		MovesOnlyNear(140f, () => saw.localEulerAngles);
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
		Same(moveAt, move.localPosition);
		Assert.True(Quaternion.Angle(sawAt, saw.localRotation) < 0.1f);

		T("_SpikeTrigger").GetComponent<TrapSpikesAnimator>().timeOffset = 2f;	// spikes still waiting when the player dies stay down
		Walk(100f);
		Walk(-8f);
		Until(() => !_state.isDead, 2f);
		Host.Run(1.5f);
		Same(spikeAt, spike.localPosition);
	}

	// A walking mine between two ReverseDirectionEnemy markers (x 26 and 34), walking while the player is within its
	// _CheckDistance (x 20-40), a DeathTrigger on it; a target lock flying from (60, 10) to (75, 1.5); an eye (x 30)
	// in the main camera's view.
	static void Enemies()
	{
		Box("Ground", null, V(40f, -0.5f), V(100f, 1f, 10f), false);
		var mine = Go("WalkingMine", null, V(30f, 0f)).transform;
		Box("_CheckDistance", mine, V(0f, 2f), V(20f, 6f, 4f), true, typeof(CheckDistance));
		Box("_Reverse", mine, V(4f, 1f), V(1f, 4f, 4f), true).tag = "ReverseDirectionEnemy";
		Box("_Reverse", mine, V(-4f, 1f), V(1f, 4f, 4f), true).tag = "ReverseDirectionEnemy";
		var enemy = Go("Enemy", mine, V(0f, 0.5f), typeof(CharacterController), typeof(EnemyMotor), typeof(EnemySmoothMeshRotate));
		enemy.GetComponent<CharacterController>().height = 1f;
		enemy.GetComponent<EnemyMotor>().speed = 3f;
		Go("_MeshTransform", enemy.transform, V(0f, 0f), typeof(MeshRenderer));
		Box("_Touch", enemy.transform, V(0f, 0f), V(1.2f, 1.2f, 1.2f), true, typeof(DeathTrigger));

		var bird = Box("TargetLock", null, V(60f, 10f), V(1f, 1f, 1f), true, typeof(MoveAlongPath), typeof(TargetLock), typeof(DeathTrigger));
		var path = bird.GetComponent<MoveAlongPath>();
		path.points = new[] { Go("_Point", null, V(70f, 5f)).transform, Go("_Point", null, V(75f, 1.5f)).transform };
		path.speed = 20f;
		bird.GetComponent<TargetLock>()._animationCurve = Linear();
		var body = Go("_Transform", bird.transform, V(0f, 0f), typeof(MeshRenderer)).transform;
		Go("WingLeft", body, V(-0.5f, 0f), typeof(MeshRenderer), typeof(WingFlapping)).GetComponent<WingFlapping>()._animationCurve = Linear();
		Go("Trail", bird.transform, V(0f, 0f), typeof(TrailRenderer));

		Go("Camera", null, V(30f, 3f, -20f), typeof(Camera)).tag = "MainCamera";
		Go("EyeMesh", Go("Eye", null, V(30f, 4f), typeof(SimpleMeshLookAt)).transform, V(0f, 0f), typeof(MeshRenderer), typeof(MeshIsVisible));
	}

	[Fact]
	public void J23_Enemies_WalkNearThePlayerTurnAtTheMarkerAndKillByTouch()
	{
		Level(0f, Enemies);
		Transform enemy = T("Enemy"), bird = T("TargetLock");
		EnemyMotor motor = enemy.GetComponent<EnemyMotor>();

		Host.Run(0.3f);		// the target lock flies its path hidden; the enemy stands, the player is far
		Assert.True(Hidden(bird) && !bird.collider.enabled && Vector3.Distance(V(60f, 10f), bird.position) > 3f);
		Same(V(30f, 0.5f), enemy.position);
		Transform eye = T("Eye");		// an eye in view looks at the player
		Same((_motor.transform.position - eye.position).normalized, eye.forward);
		Host.Run(1f);		// at the end of its path it shows, a DeathTrigger now
		Same(V(75f, 1.5f), bird.position);
		Assert.True(Shown(bird) && bird.collider.enabled);
		Host.Run(0.3f);		// its boing plays the whole curve, back to full size
		Same(Vector3.one, bird.Find("_Transform").localScale);

		Walk(22f);			// the player near: the enemy walks to its marker (x 34) and turns back
		Host.Run(1.5f);
		Assert.Equal(-1, motor.rotDirection);
		float x = enemy.position.x;
		Host.Run(0.3f);
		Assert.True(enemy.position.x < x - 0.5f);
		Walk(0f);			// the player gone: it stands
		x = enemy.position.x;
		Host.Run(0.3f);
		Assert.Equal(x, enemy.position.x, 3);

		Walk(enemy.position.x);	// a touch kills
		Assert.True(_state.isDead);
		Until(() => !_state.isDead, 2f);	// respawn: the enemy and the target lock back at their starts
		Same(V(30f, 0.5f), enemy.position);
		Assert.Equal(1, motor.rotDirection);
		Same(V(60f, 10f), bird.position);
		Assert.True(Hidden(bird) && !bird.collider.enabled);
	}

	[Fact]
	public void EnemyTurn_OnceAtEachMarker_TheMeshTurningSmoothlyToItsNewWay()
	{
		Level(0f, Enemies);
		EnemyMotor motor = T("Enemy").GetComponent<EnemyMotor>();
		Transform mesh = T("_MeshTransform");
		int turns = 0;
		motor.OnEnemyReverseDirection += () => turns++;

		Walk(22f);
		Until(() => turns == 1, 2f);	// the right marker
		Assert.Equal(-1, motor.rotDirection);
		Host.Step(2);
		Assert.InRange(mesh.forward.x, -0.9f, 0.9f);	// halfway round
		Host.Run(0.3f);
		Same(Vector3.left, mesh.forward);
		Assert.Equal(1, turns);
		Until(() => turns == 2, 4f);	// the left marker turns it back
		Assert.Equal(1, motor.rotDirection);
		Host.Run(0.3f);
		Same(Vector3.right, mesh.forward);
		Assert.True(T("Enemy").position.x > 26f);
	}

	// A boss as a level holds it: tagged "Boss", a kinematic body with a trigger box, MoveAlongPath to end, BossDeath, a "_Mesh".
	static Transform Boss(string name, Transform parent, Vector3 at, Vector3 end, params Type[] types)
	{
		var boss = Box(name, parent, at, V(2f, 2f, 2f), true, new[] { typeof(Rigidbody), typeof(MoveAlongPath), typeof(BossDeath) }.Concat(types).ToArray());
		boss.tag = "Boss";
		boss.rigidbody.isKinematic = true;
		boss.GetComponent<MoveAlongPath>().points = new[] { Go(name + "_End", null, end).transform };
		Go("_Mesh", boss.transform, V(0f, 0f), typeof(MeshRenderer));
		Go("_Jaw", boss.transform, V(0f, 0f));
		return boss.transform;
	}

	static void Clips(Animation animation, params string[] names)
	{
		foreach (string name in names)
			animation.AddClip(new AnimationClip { length = 2f, wrapMode = name.EndsWith("Cycle") || name.EndsWith("Wing") ? WrapMode.Loop : WrapMode.Once }, name);
	}

	// Boss 1 (x 0) chasing the player (spawning at 30) along its path to x 80; a pit's DeathTrigger at x 100.
	static void Boss1()
	{
		Box("Ground", null, V(50f, -0.5f), V(130f, 1f, 10f), false);
		Box("Pit", null, V(100f, 1f), V(1f, 2f, 4f), true, typeof(DeathTrigger));
		Transform boss = Boss("Boss_1", null, V(0f, 1f), V(80f, 1f), typeof(Boss_1_Follow), typeof(DeathTrigger));
		Clips(Go("Boss_1_Model", boss.Find("_Mesh"), V(0f, 0f), typeof(Animation)).GetComponent<Animation>(),
			"Boss_1_Jaw_OpenCycle", "Boss_1_Attack", "Boss_1_Laugh", "Boss_1_Angry");
	}

	// Bosses 2, 3 and 4 on lanes z 0, 20 and 40 (boss 2 paced off the player, 3 and 4 at 10), each passing its
	// projectile trigger at x 20; boss 4 its jaw trigger at x 10, boss 3 an action trigger at x 30; a pit at x -8.
	static void Bosses()
	{
		Box("Ground", null, V(50f, -0.5f), V(130f, 1f, 10f), false);
		Box("Pit", null, V(-8f, 1f), V(1f, 2f, 4f), true, typeof(DeathTrigger));
		var group = Go("Boss_2_Group", null, V(0f, 0f)).transform;
		Go("_BossResetPoint", group, V(50f, 3f));
		Transform boss2 = Boss("Boss_2", group, V(10f, 3f), V(90f, 3f), typeof(Boss_2_Follow), typeof(Boss_2_JawAnimation));
		boss2.GetComponent<Boss_2_Follow>()._bossShooting = Clip("Boss_2_Shooting");
		boss2.GetComponent<Boss_2_JawAnimation>().jawMain = boss2.Find("_Jaw");
		var shot2 = Box("Boss_2_Projectile", null, V(20f, 3f), V(1f, 6f, 4f), true, typeof(Boss_2_InstantiateProjectileTrigger));
		shot2.GetComponent<Boss_2_InstantiateProjectileTrigger>().animationCurve = Linear();

		Transform boss3 = Boss("Boss_3", null, V(0f, 3f, 20f), V(90f, 3f, 20f), typeof(Animation), typeof(Boss_3_PlayAnimations));
		boss3.GetComponent<MoveAlongPath>().speed = 10f;
		Clips(boss3.animation, "Boss_3_Tail_Wing", "Boss_3_Fail");
		var shot3 = Box("Boss_3_Projectile", null, V(20f, 3f, 20f), V(1f, 6f, 4f), true, typeof(Boss_3_InstantiateProjectileTrigger));
		shot3.GetComponent<Boss_3_InstantiateProjectileTrigger>().riseEnterEvent = true;
		Box("Boss_3_Action", null, V(30f, 3f, 20f), V(1f, 6f, 4f), true, typeof(BossActionTrigger)).GetComponent<BossActionTrigger>().overrideAnimation = true;

		Transform boss4 = Boss("Boss_4", null, V(0f, 3f, 40f), V(90f, 3f, 40f), typeof(Boss_4_JawAnimation));
		boss4.GetComponent<MoveAlongPath>().speed = 10f;
		boss4.GetComponent<Boss_4_JawAnimation>().jawMain = boss4.Find("_Jaw");
		boss4.GetComponent<Boss_4_JawAnimation>().bossShooting = Clip("Boss_4_Shooting");
		Box("Boss_4_OpenJaw", null, V(10f, 3f, 40f), V(1f, 6f, 4f), true, typeof(Boss_4_OpenJawEvent));
		var shot4 = Go("Boss_4_Projectile", null, V(20f, 3f, 40f), typeof(Boss_4_ProjectileEnabler)).transform;
		Go("Mesh", Go("_Transform", shot4, V(0f, 0f)).transform, V(0f, 0f), typeof(MeshRenderer));
		Box("_CheckDistance", shot4, V(0f, 0f), V(1f, 6f, 4f), true, typeof(Boss_4_Projectile_CheckDistance));

		foreach (GameObject shot in new[] { shot2, shot3, shot4.gameObject })
		{
			Go("_Mesh", shot.transform, V(0f, 0f), typeof(MeshRenderer));
			Go("FX", shot.transform, V(0f, 0f), typeof(ParticleSystem)).GetComponent<ParticleSystem>().playOnAwake = false;
		}
	}

	[Fact]
	public void J24_Bosses_ChaseFireTheirProjectilesAndHideAtTheEndOfThePath()
	{
		Level(30f, Boss1);
		Transform boss = T("Boss_1");
		Animation animation = boss.GetComponentInChildren<Animation>();
		GameManager.Instance.LevelStarted();
		Host.Run(1f);		// far behind the running player: the player's speed + 10, jaws open
		Assert.Equal(17f, boss.GetComponent<MoveAlongPath>().speed, 1);
		Assert.True(animation.IsPlaying("Boss_1_Jaw_OpenCycle"));
		Assert.Contains("Ad: pop", Host.Logs);
		Until(() => _state.isDead, 15f);	// it keeps behind the player, who runs into the pit ...
		Same(V(80f, 1f), boss.position);				// ... past the end of its path, where it is hidden
		Assert.True(Hidden(boss));
		Assert.True(animation.IsPlaying("Boss_1_Laugh"));
		Until(() => !_state.isDead, 2f);	// respawn: back at its start and shown
		Same(V(0f, 1f), boss.position);
		Assert.True(Shown(boss));

		Level(0f, Bosses);
		GameManager.Instance.LevelStarted();
		Transform shot2 = T("Boss_2_Projectile").Find("_Mesh"), shot3 = T("Boss_3_Projectile").Find("_Mesh"), shot4 = T("Mesh");
		Assert.False(shot2.gameObject.activeSelf || shot3.gameObject.activeSelf || shot4.renderer.enabled);
		Host.Run(1f);		// boss 2 passed its trigger (x 20), boss 4 its jaw trigger (x 10): jaws open, shots sound
		Assert.True(shot2.gameObject.activeSelf && T("Boss_2_Projectile").GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.True(T("Boss_2").Find("_Jaw").localEulerAngles.z > 5f);
		Assert.True(T("Boss_4").Find("_Jaw").localEulerAngles.x > 5f);
		Assert.Contains("Boss_2_Shooting", Playing());
		Assert.Contains("Boss_4_Shooting", Playing());
		Host.Run(1.5f);		// bosses 3 and 4 passed theirs: boss 3's projectile rose, boss 4's shows; its jaw closed again
		Assert.Equal(0f, T("Boss_4").Find("_Jaw").localEulerAngles.x, 1);
		Same(V(20f, 3f, 20f), shot3.position);
		Same(Vector3.one, shot2.localScale, 0.1f);
		Assert.True(shot4.renderer.enabled);
		Host.Run(1f);		// boss 3 passed its action trigger
		Assert.True(T("Boss_3").animation.IsPlaying("Boss_3_Fail"));
		Host.Run(2f);		// boss 4's projectile goes three seconds after it came
		Assert.False(shot4.renderer.enabled);
	}

	[Fact]
	public void TrapTriggers_FireOncePerLife_AndEachTrapActsAgainFromItsStartAfterTheRespawn()
	{
		Level(0f, Traps);
		int topples = 0, plates = 0, lives = GameManager.Instance.lifeCount;
		T("_Trigger").GetComponent<TopplePlatformTrigger>().OnBeginTopple += () => topples++;
		T("TrapStarter").GetComponent<TrapStarter>().OnPlayerEnter += () => plates++;
		Transform body = T("ToppleBody"), ball = T("Ball"), spike = T("Spike_1");
		Vector3 ballAt = ball.position, spikeAt = spike.localPosition;

		for (int life = 1; life <= 2; life++)
		{
			Walk(20f);		// the toppling platform, the pressure plate, the rolling ball's start
			Walk(100f);
			Walk(62f);
			Host.Run(1f);
			Walk(20f);		// again in the same life: nothing more
			Walk(100f);
			Walk(0f);
			Assert.Equal(life, topples);
			Assert.Equal(life, plates);
			Assert.Equal(-6.5f, body.localPosition.y, 2);	// sunk its range below its start
			Assert.True(ball.position.x < ballAt.x - 2f);
			Same(spikeAt + Vector3.up, spike.localPosition);
			Walk(-8f);		// the pit kills once
			Walk(0f);
			Walk(-8f);
			Assert.Equal(lives - life, GameManager.Instance.lifeCount);
			Until(() => !_state.isDead, 2f);
		}
	}

	[Fact]
	public void Boss1Pace_OffThePlayersSpeedByDistance_UntilAnActionTriggerOverridesIt()
	{
		Level(30f, () =>
		{
			Boss1();
			var slow = Box("BossAction", null, V(40f, 1f), V(1f, 6f, 4f), true, typeof(BossActionTrigger)).GetComponent<BossActionTrigger>();
			slow.overrideSpeed = slow.overrideAnimation = true;
			slow.newSpeed = 5f;
			Box("BossAction", null, V(50f, 1f), V(1f, 6f, 4f), true, typeof(BossActionTrigger));
		});
		Transform boss = T("Boss_1");
		_motor.enabled = false;		// the test sets the player's speed and keeps the player that far ahead of the boss
		float Pace(float speed, float distance, float from = -100f, float seconds = 3f)
		{
			_motor.speed = speed;
			boss.position = V(from, 1f);
			for (int i = 0; i < seconds / Host.FrameStep; i++)
			{
				_motor.transform.position = boss.position + V(distance, 0f);
				Host.Step();
			}
			return boss.GetComponent<MoveAlongPath>().speed;
		}

		Assert.Equal(17f, Pace(7f, 20f), 1);	// far (17 or more): the player's speed + 10
		Assert.Equal(10f, Pace(7f, 12f), 1);	// 8 to 17: + 3
		Assert.Equal(3f, Pace(7f, 5f), 1);		// nearer: - 4
		Assert.Equal(14f, Pace(0f, 12f), 1);	// the player stands: 14
		Assert.Equal(29f, Pace(25f, 20f), 1);	// never above 29
		Assert.Equal(0f, Pace(7f, -6f), 1);		// the player fell behind it: it waits
		Assert.Equal(5f, Pace(7f, 20f, 38f, 1f), 1);	// an action trigger sets its speed, angry
		Assert.True(boss.GetComponentInChildren<Animation>().IsPlaying("Boss_1_Angry"));
		Assert.Equal(17f, Pace(7f, 20f, 48f, 2f), 1);	// the next one gives the pace back
	}

	[Fact]
	public void BossTriggers_FireOncePerLife_TheirProjectilesHiddenAgainOnRespawn()
	{
		Level(0f, Bosses);
		Transform[] bosses = { T("Boss_2"), T("Boss_3"), T("Boss_4") };
		bosses[1].GetComponent<MoveAlongPath>().speed = bosses[2].GetComponent<MoveAlongPath>().speed = 0f;	// the test moves them
		int shots2 = 0, shots3 = 0, jaws4 = 0, actions = 0, opens4 = 0;
		Action shot2 = () => shots2++, shot3 = () => shots3++, jaw4 = () => jaws4++;
		Action<bool, float> action = (overrideSpeed, speed) => actions++;
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile += shot2;
		Boss_3_InstantiateProjectileTrigger.OnInstantiateProjectile += shot3;
		Boss_4_OpenJawEvent.OnInstantiateBossProjectile += jaw4;
		BossActionTrigger.OnChangeSpeed += action;
		T("_CheckDistance").GetComponent<CheckDistance>().OnPlayerTrigger += open => opens4 += open ? 1 : 0;

		for (int life = 1; life <= 2; life++)
		{
			foreach (float x in new[] { 10f, 20f, 30f, 0f, 10f, 20f, 30f })	// each boss passes each of its triggers twice
			{
				foreach (Transform boss in bosses)
					boss.position = V(x, 3f, boss.position.z);
				Host.Step(2);
			}
			Assert.Equal(new[] { life, life, life, life, life }, new[] { shots2, shots3, jaws4, actions, opens4 });
			Walk(-8f);
			Until(() => !_state.isDead, 2f);
			Assert.False(T("Boss_2_Projectile").Find("_Mesh").gameObject.activeSelf || T("Boss_3_Projectile").Find("_Mesh").gameObject.activeSelf);
			Assert.False(T("Mesh").renderer.enabled);
			Host.Run(3f);	// boss 4's projectile opens again once its three seconds are over
		}
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile -= shot2;
		Boss_3_InstantiateProjectileTrigger.OnInstantiateProjectile -= shot3;
		Boss_4_OpenJawEvent.OnInstantiateBossProjectile -= jaw4;
		BossActionTrigger.OnChangeSpeed -= action;
	}
}
