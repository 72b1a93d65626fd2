/*
 * Builds hazards, mostly as bare objects in an empty scene and sometimes inside City1's
 * GameContainer, then steps them frame by frame through the engine host. Each test checks how a
 * hazard moves, fires, switches its collider or changes the copter. The base class resets the host
 * before each test, so everything made with Scenes.Make starts in a fresh scene. Copies of prefabs
 * are counted and found by their "(Clone)" names.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
	/// <summary>
	/// Null until a loaded scene holds a GameContainer. Hazards made under it sit with the level's
	/// own objects.
	/// </summary>
	static GameObject Container { get { return Find("GameContainer"); } }

	/// <summary>
	/// Matches exact names, so copies named "X(Clone)" are counted apart from the "X" they came
	/// from.
	/// </summary>
	static int Count(string name) { return EngineHost.sceneObjects.Count(o => o.name == name); }

	[Fact]
	public void TheCannonFiresPastItsTriggerAndItsMissilesFlyAtThePlayerUntilBehindOrOffTheFloor()
	{
		GameObject player = Scenes.Make("Player");
		player.tag = "Player";
		// The floor spans y from -1.5 to -0.5 and z from -100 to 100. Disabling it later takes it
		// out of both overlaps and ray casts, because the physics skips disabled colliders.
		BoxCollider floor = Scenes.Box(Scenes.Scaled(Scenes.Make("Floor", null, 0, -1, 0), 10, 1, 200));
		GameObject missile = EngineHost.Prefab(Scenes.Make("Missile"));
		Scenes.Add<Missile>(missile);
		GameObject cannon = Scenes.Make("Cannon", null, 0, 1, 40);
		cannon.transform.rotation = Quaternion.Euler(0, 0, -90);
		Cannon script = Scenes.Add<Cannon>(cannon);
		script.m_missile = missile;
		script.m_launchTiming = 1;
		script.m_speed = 20;
		script.m_triggerDistance = 20;
		// The player is at the origin, about 40 from the cannon at (0, 1, 40), which is well past
		// the trigger distance of 20, so no missile may appear.
		EngineHost.Run(1.5f);
		Assert.Equal(0, Count("Missile(Clone)"));
		// From z 25 the cannon is sqrt(1 + 225), about 15.03, away, which is inside the 20 trigger
		// distance.
		player.transform.position = new Vector3(0, 0, 25);
		// Starts at the cannon's z, so any missile that has moved toward the player lowers it.
		float lowest = 40;
		for (int i = 0; i < 150; i++)
		{
			Frame();
			foreach (GameObject m in EngineHost.sceneObjects.Where(o => o.name == "Missile(Clone)"))
				lowest = Mathf.Min(lowest, m.transform.position.z);
		}
		// Two copies after 150 frames, with the furthest reach held between 9.6 and 11 (about 15
		// beyond the player at 25), checks that old missiles leave instead of piling up.
		Assert.Equal(2, Count("Missile(Clone)"));
		Assert.True(lowest < 11 && lowest >= 9.6f);
		floor.enabled = false;
		for (int i = 0; i < 150; i++)
		{
			Frame();
			// Without the floor, at most one missile copy may exist at any frame.
			Assert.True(Count("Missile(Clone)") <= 1);
		}
	}

	[Fact]
	public void AFlamePipeBurnsGoesOutStartsAgainAndStopsForGoodWhenKilled()
	{
		GameObject pipe = Scenes.Make("Pipe");
		Scenes.Box(pipe);
		FlamePipe flame = Scenes.Add<FlamePipe>(pipe);
		flame.m_flameParticle = Scenes.Make("Flame", pipe);
		ParticleEmitter emitter = Scenes.Add<ParticleEmitter>(flame.m_flameParticle);
		// With these settings the checks fall on either side of each switch. The pipe is off at
		// 0.45 s and on at 0.55 s, off again by 1.55 s, and on again by 2.55 s.
		flame.m_emitTiming = 1;
		flame.m_startTiming = 0.5f;
		flame.m_emitLength = 1;
		EngineHost.Run(0.45f);
		Assert.False(flame.GetActive() || pipe.collider.enabled || emitter.emit);
		EngineHost.Run(0.1f);
		Assert.True(flame.GetActive() && pipe.collider.enabled && emitter.emit);
		EngineHost.Run(1f);
		Assert.False(flame.GetActive() || pipe.collider.enabled);
		EngineHost.Run(1f);
		Assert.True(flame.GetActive());
		flame.KillFlame();
		EngineHost.Run(2f);
		Assert.False(pipe.collider.enabled || emitter.emit);
	}

	[Fact]
	public void ABurningPipeAndALaserSetTheCopterOnFireOnceAndCutItsLift()
	{
		// City1 is reloaded for each hazard, so the second run starts from a fresh level, copter
		// and smoke count.
		foreach (string hazard in new[] { "FlamePipe", "LazerBody" })
		{
			Load("City1");
			// A size 4 box centred at height 4.5 and 8 along z, across the path the copter climbs.
			// Only the flame pipe carries its own tag.
			GameObject thing = Thing(hazard, hazard == "FlamePipe" ? "FlamePipe" : "Untagged", Container, 0, 4.5f, 8, 4);
			if (hazard == "FlamePipe")
				Scenes.Add<ParticleEmitter>(Scenes.Add<FlamePipe>(thing).m_flameParticle = Scenes.Make("Flame", thing));
			Do("wait 0.5", "hold space 0.6");
			// Short presses, up to 60 of them, continue only until the first FireSmoke copy shows
			// that the copter has touched the hazard.
			for (int i = 0; i < 60 && Count("FireSmoke(Clone)") == 0; i++)
				Do("hold space 0.05");
			Assert.False(thing.collider.enabled);
			Do("hold space 0.3");
			Assert.True(Copter.GetHover() < 0);
			// Exactly one smoke copy, parented to the copter, means a second touch does not set it
			// on fire again.
			Assert.Equal(1, Count("FireSmoke(Clone)"));
			Assert.Equal(Copter.transform, Find("FireSmoke(Clone)").transform.parent);
		}
	}

	[Fact]
	public void TheLaserBodyClimbsAndTurnsAtItsCaps()
	{
		GameObject body = Scenes.Make("LazerBody", null, 0, 2, 0);
		Scenes.Box(body);
		// Kinematic, so the physics gives it no gravity, yet it still counts as a body and gets
		// overlap messages with the trigger caps.
		Scenes.Add<Rigidbody>(body).isKinematic = true;
		Lazer lazer = Scenes.Add<Lazer>(body);
		lazer.m_lazerBody = body;
		lazer.m_move = true;
		lazer.m_speed = 2;
		// The caps are unit boxes. The body's half height of 0.5 meets the top cap's lower face at
		// y 4.5 when the body is at y 4, and meets the bottom cap's upper face at -0.5 when the
		// body is at 0. Those are the turning points asserted below.
		Scenes.Box(Scenes.Make("TopCap", null, 0, 5, 0), true).tag = "TopLazerCap";
		Scenes.Box(Scenes.Make("BottomCap", null, 0, -1, 0), true).tag = "BottomLazerCap";
		float highest = 2, lowest = 2;
		for (int i = 0; i < 300; i++)
		{
			Frame();
			highest = Mathf.Max(highest, body.transform.position.y);
			// The low point is tracked only after the body has reached the top, so the starting
			// height of 2 cannot count as the bottom turn.
			if (highest > 3.9f)
				lowest = Mathf.Min(lowest, body.transform.position.y);
		}
		Assert.True(highest < 4.1f && lowest < 0.1f && lowest > -0.1f);
	}

	[Fact]
	public void TeslaCoilsSwingAlongXAndZ()
	{
		TeslaCoil x = Scenes.Add<TeslaCoil>(Scenes.Make("CoilX"));
		x.m_xAxis = true;
		TeslaCoil z = Scenes.Add<TeslaCoil>(Scenes.Make("CoilZ"));
		z.m_zAxis = true;
		foreach (TeslaCoil coil in new[] { x, z })
		{
			coil.m_moveDistance = 2;
			coil.m_speed = 4;
		}
		float minX = 0, maxX = 0, minZ = 0, maxZ = 0;
		for (int i = 0; i < 180; i++)
		{
			Frame();
			minX = Mathf.Min(minX, x.transform.position.x);
			maxX = Mathf.Max(maxX, x.transform.position.x);
			minZ = Mathf.Min(minZ, z.transform.position.z);
			maxZ = Mathf.Max(maxZ, z.transform.position.z);
		}
		// Each swing must pass the 2 of m_moveDistance by less than 0.2, which leaves room for the
		// overshoot of one frame's step.
		Assert.True(minX < -2 && minX > -2.2f && maxX > 2 && maxX < 2.2f);
		Assert.True(maxZ > 2 && maxZ < 2.2f && minZ < -2 && minZ > -2.2f);
		Assert.Equal(0f, x.transform.position.z);
	}

	[Fact]
	public void ARoofSpikeShakesWhenTheCopterIsNearFallsWhenCloserAndBreaksOnImpact()
	{
		Load("City1");
		GameObject spike = Thing("Spike", "Untagged", Container, 0, 9, 12, 1);
		Scenes.Add<Rigidbody>(spike).isKinematic = true;
		RoofSpike script = Scenes.Add<RoofSpike>(spike);
		script.m_triggerDistance = 4;
		script.m_fallSpeed = 10;
		Do("wait 0.5", "hold space 0.6");
		bool shook = false;
		// Short presses until the copter's z reaches 8, which is 4 short of the spike's z of 12.
		for (int i = 0; i < 60 && Copter.transform.position.z < 8; i++)
		{
			Do("hold space 0.05");
			// Shaking means a sideways offset while the spike is still at its start height of 9.
			shook |= spike.transform.position.x != 0 && spike.transform.position.y == 9;
		}
		Assert.True(shook);
		Do("wait 0.2");
		Assert.True(spike.transform.position.y < 9 && spike.transform.position.x == 0);
		Do("wait 1");
		// A destroyed object tests false, so this checks that the spike is gone after it hits.
		Assert.False(spike);
	}

	[Fact]
	public void TheRoofPushesTheCopterDownAndSlowsIt()
	{
		Load("City1");
		GameObject sensor = Scenes.Make("RoofSensor", Find("Player"));
		Scenes.Box(sensor, true);
		Scenes.Add<RoofCollision>(sensor);
		Do("wait 0.2");
		Vector3 before = Copter.transform.position;
		Thing("Roof", "Roof", Container, 0, 1, 0, 2);
		Frame();
		// One frame with the roof overlapping the sensor drops the copter by exactly 0.5 and sets
		// its speeds.
		Assert.Equal(before.y - 0.5f, Copter.transform.position.y, 3);
		Assert.Equal(5.5f, Copter.GetAccelSpeed());
		Assert.Equal(0f, Copter.GetHover());
	}

	[Fact]
	public void FansSpinsStarsFlameRingsRocksAndStageTexturesAreSetUp()
	{
		GameObject fan = Scenes.Make("Fan");
		FanScript fanScript = Scenes.Add<FanScript>(fan);
		fanScript.m_fanBase = Scenes.Make("FanBase", fan);
		fanScript.m_fanSpeed = 90;
		SpinObject[] spins = Enumerable.Range(0, 4).Select(axis => Scenes.Add<SpinObject>(Scenes.Make("Spin" + axis))).ToArray();
		for (int axis = 0; axis < 4; axis++)
		{
			// Axis indices 0, 1, 2, 0. The expected angles below show that 0 turns about z, 1
			// about y and 2 about x. Spinning left gives +45 after one second, and spinning right
			// gives -45, which reads as 315.
			spins[axis].m_axis = axis % 3;
			spins[axis].m_spinSpeed = 45;
			spins[axis].m_spinLeft = axis == 0;
		}
		GameObject star = Scenes.Make("Star");
		Scenes.Add<StarScript>(star);
		GameObject ring = EngineHost.Prefab(Scenes.Make("Ring"));
		FlameRing rings = Scenes.Add<FlameRing>(Scenes.Make("Rings", null, 0, 3, 0));
		rings.m_flameRing1 = rings.m_flameRing2 = ring;
		GameObject rock = Scenes.Scaled(Scenes.Make("Rock"), 8, 4, 12);
		Scenes.Box(rock);
		// Six face children of the 8 by 4 by 12 rock. The texture scales checked below equal the
		// rock's size along each face divided by 4: face 4 gives 8/4 and 12/4, and face 2 gives
		// 12/4 and 4/4.
		float[,] faces = { { 0.5f, 0.5f, 0.01f }, { 1, 1, 0.01f }, { 0.01f, 1, 1 }, { 0.01f, 1, 1 }, { 1, 0.01f, 0.25f }, { 1, 0.01f, 1 } };
		for (int i = 0; i < 6; i++)
			Scenes.Add<Renderer>(Scenes.Scaled(Scenes.Make("Face" + i, rock), faces[i, 0], faces[i, 1], faces[i, 2]));
		RockTextureScript rockScript = Scenes.Add<RockTextureScript>(rock);
		rockScript._topTexture = new Texture { name = "top" };
		StageTextureController texture = Scenes.Add<StageTextureController>(Scenes.Make("Tex", Scenes.Make("3Stage")));
		EngineHost.Run(1f);
		Assert.Equal(new Vector3(0, 0, 270), Round(fan.transform.rotation.eulerAngles));
		Assert.Equal(Vector3.zero, Round(fanScript.m_fanBase.transform.rotation.eulerAngles));
		Assert.Equal(new[] { new Vector3(0, 0, 45), new Vector3(0, 45, 0), new Vector3(45, 0, 0), new Vector3(0, 0, 315) },
			spins.Select(s => Round(s.transform.rotation.eulerAngles)));
		Assert.Equal(new Vector3(0, 0, 0), Round(star.transform.rotation.eulerAngles));
		GameObject[] copies = EngineHost.sceneObjects.Where(o => o.name == "Ring(Clone)").ToArray();
		Assert.Equal(new[] { 0f, 10f }, copies.Select(c => (float)System.Math.Round(c.transform.rotation.eulerAngles.y)));
		Assert.Equal(3f, copies[0].transform.position.y);
		Assert.Equal(new Vector2(2, 3).ToString(), rock.transform.GetChild(4).renderer.material.GetTextureScale("_MainTex").ToString());
		Assert.Equal("top", rock.transform.GetChild(5).renderer.material.mainTexture.name);
		Assert.Equal(new Vector2(3, 1).ToString(), rock.transform.GetChild(2).renderer.material.GetTextureScale("_MainTex").ToString());
		Assert.True(new Vector3(0.5f, 0.5f, 0.25f) == rock.GetComponent<BoxCollider>().size);
		// The private index is read by reflection. The parent named 3Stage is the only input the
		// controller is given.
		Assert.Equal(3, typeof(StageTextureController).GetField("index", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(texture));
	}

	/// <summary>
	/// Whole degrees modulo 360, so an angle that rounds to 360 compares equal to 0.
	/// </summary>
	static Vector3 Round(Vector3 v) { return new Vector3((float)System.Math.Round(v.x) % 360, (float)System.Math.Round(v.y) % 360, (float)System.Math.Round(v.z) % 360); }
}
