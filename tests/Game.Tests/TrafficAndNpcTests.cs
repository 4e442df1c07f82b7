/*
 * Runs traffic, NPC, culling, checkpoint, camera and HUD components through the engine loop, in
 * scenes built in code. Each test object redirects Console into a StringWriter for its lifetime;
 * NoErrors then checks every line logged so far, and Dispose restores the real console. Prefab
 * templates go under an inactive Prefabs object, so their scripts stay idle while the code under
 * test instantiates active copies. Helpers lay roads as spline children joined by TrafficPointInfo
 * links, place the player's helicopter under a CarParkGameRule, and put colliders on the layers
 * the NPC masks use. Tests then move the helicopter or camera, step time, and check positions,
 * states, animator flags and played sounds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DarkTonic.MasterAudio;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Traffic, NPC helicopters and people, culling, free-mode checkpoints, the camera's
// auto rotation, the mission arrow and the minimap height.
public class TrafficAndNpcTests : GameTest, IDisposable
{
	/// <summary>
	/// This is never cleared, so NoErrors sees everything logged since construction.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// The real console, put back in Dispose.
	/// </summary>
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// Set by Rule; tests that move the player call Rule first.
	/// </summary>
	Helicopter heli;
	GameObject prefabs;

	public TrafficAndNpcTests()
	{
		// From here on, engine log lines land in log.
		Console.SetOut(log);
		prefabs = new GameObject("Prefabs");
		// Objects parented here later are inactive templates.
		prefabs.SetActive(false);
	}

	void IDisposable.Dispose()
	{
		// The console is restored before the rest of the teardown.
		Console.SetOut(console);
		Dispose();
	}

	// The engine logs the game scripts' exceptions as "Error: ..." lines.
	void NoErrors()
	{
		Assert.DoesNotContain("Error:", log.ToString());
	}

	static GameObject Obj(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		// This is a world position, so parented helpers still land where given.
		go.transform.position = pos;
		return go;
	}

	static BoxCollider Box(string name, Vector3 pos, Vector3 size, Transform parent = null, bool trigger = false, int layer = 0)
	{
		BoxCollider box = Obj(name, pos, parent).AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		box.gameObject.layer = layer;
		return box;
	}

	// CarParkGameRule with the player's helicopter (kinematic here: the tests place it).
	CarParkGameRule Rule(Vector3 pos)
	{
		GameObject go = Obj("Helicopter", pos);
		// Kinematic so physics doesn't move it; the tests place it by hand.
		go.AddComponent<Rigidbody>().isKinematic = true;
		GameObject view = Obj("Body", pos, go.transform);
		Obj("Center", pos, view.transform);
		Obj("Up", pos, view.transform);
		heli = go.AddComponent<Helicopter>();
		heli.body = view.transform;
		CarParkGameRule rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
		rule.userCar = heli;
		return rule;
	}

	static CurvySpline Spline(Transform parent, params Vector3[] points)
	{
		CurvySpline spline = Obj("Road", Vector3.zero, parent).AddComponent<CurvySpline>();
		// Control points are child objects, in the given order, at world positions.
		foreach (Vector3 p in points)
			Obj("CP", p, spline.transform).AddComponent<CurvySplineSegment>();
		return spline;
	}

	static void Link(CurvySplineSegment from, CurvySplineSegment to)
	{
		// Makes to the point that follows from.
		from.gameObject.AddComponent<TrafficPointInfo>().nextSegments.Add(to);
	}

	static void Ground()
	{
		// Layer 10 matches the NPC ground masks below, and the top face is at y 0.
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000), null, false, 10);
	}

	// The traffic scene: ground, the player far away with its CarMainTrigger, and a loop of two roads
	// (roads[0] north from the origin, roads[1] east and back south) joined by TrafficPointInfo; the
	// trigger points laid by the editor's context menu item.
	EasyTrafficSystem Traffic(float mainTriggerSize, float pointDistance, int maxNpc)
	{
		Ground();
		// The player starts far from the roads, so no trigger point is under its CarMainTrigger
		// yet.
		Rule(new Vector3(500, 5, 500));
		// Centred on the helicopter and moving with it; the trigger points react when it enters
		// them.
		Box("CarMainTrigger", heli.transform.position, Vector3.one * mainTriggerSize, heli.transform, true);
		EasyTrafficSystem sys = new GameObject("Traffic").AddComponent<EasyTrafficSystem>();
		List<CurvySplineSegment> a = Spline(sys.transform, new Vector3(0, 0, 0), new Vector3(0, 0, 40)).ControlPoints;
		List<CurvySplineSegment> b = Spline(sys.transform, new Vector3(0, 0, 40), new Vector3(40, 0, 40), new Vector3(40, 0, 0)).ControlPoints;
		// Road a's end leads to road b's start, and b's end leads back to a's start, so a car can
		// circle.
		Link(a[1], b[0]);
		Link(b[2], a[0]);
		// The car's box has its bottom at y 0. The ray origin is just past its 2-unit half-length,
		// at half height.
		BoxCollider car = Box("Car", Vector3.zero, new Vector3(2, 1, 4), prefabs.transform);
		car.center = new Vector3(0, 0.5f, 0);
		car.gameObject.AddComponent<Rigidbody>();
		NpcCar npc = car.gameObject.AddComponent<NpcCar>();
		npc.ray = Obj("Ray", new Vector3(0, 0.5f, 2.1f), car.transform).transform;
		// Ground on layer 10 and barriers on layer 15, as the Ground helper and the barrier test
		// use.
		npc.groundLayer = 1 << 10;
		npc.barrierLayer = 1 << 15;
		sys.cars = new GameObject[] { car.gameObject };
		sys.creatPointDistance = pointDistance;
		sys.maxNpc = maxNpc;
		CreatPoints(sys);
		return sys;
	}

	static void CreatPoints(EasyTrafficSystem sys)
	{
		// CreatPoints is non-public, so it is called through reflection.
		typeof(EasyTrafficSystem).GetMethod("CreatPoints", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sys, null);
	}

	static NpcCar[] Cars()
	{
		return UnityEngine.Object.FindObjectsOfType<NpcCar>();
	}

	// The player flies off and back, so the CarMainTrigger enters the trigger points again.
	void Revisit(Vector3 pos)
	{
		heli.transform.position = new Vector3(500, 5, 500);
		// One step away and one at pos, so the trigger entry happens again.
		EngineLoop.Step(0.05f);
		heli.transform.position = pos;
		EngineLoop.Step(0.05f);
	}

	[Fact]
	public void TrafficSpawnsACarThatDrivesTheRoadsAndLeavesWithThePlayer()
	{
		EasyTrafficSystem sys = Traffic(30, 20, 1);
		EngineLoop.Run(0.05f, 0.05f);
		// The roads are active after the first step, but are deactivated within about a second
		// while the player is far away.
		Assert.True(sys.roads[0].gameObject.activeSelf);
		EngineLoop.Run(1.05f, 0.05f);
		Assert.False(sys.roads[0].gameObject.activeSelf);
		Assert.False(sys.roads[1].gameObject.activeSelf);

		// Spawning is random, so the player revisits the start of road 0 until a car appears, at
		// most 30 times.
		for (int i = 0; i < 30 && Cars().Length == 0; i++)
			Revisit(new Vector3(0, 5, -3));
		NpcCar car = Assert.Single(Cars());
		// The car spawns at the road start, facing +z toward the road's next point.
		Assert.Equal(0f, car.transform.position.z, 1);
		Assert.Equal(1f, car.transform.forward.z, 2);
		Assert.Same(sys.roads[0].ControlPoints[1], car.target);

		// The player flies alongside; the car turns onto roads[1] at the end of roads[0].
		bool onRoad2 = false;
		// 400 steps of 0.05 s is 20 s; keeping the player 5 above the car keeps the car inside its
		// trigger.
		for (int i = 0; i < 400; i++)
		{
			heli.transform.position = car.transform.position + Vector3.up * 5;
			EngineLoop.Step(0.05f);
			// x > 30 with z > 35 is reachable only along road 1, near (40,0,40).
			onRoad2 |= car.transform.position.x > 30 && car.transform.position.z > 35;
		}
		Assert.True(onRoad2);
		Assert.Equal(0f, car.transform.position.y, 1);
		Assert.Single(Cars());

		heli.transform.position = new Vector3(500, 5, 500);
		// Within two steps of the player leaving, the car is destroyed.
		EngineLoop.Run(0.1f, 0.05f);
		Assert.Empty(Cars());
		NoErrors();
	}

	[Fact]
	public void CreatPointsLaysTriggersAlongTheRoadButNotAtItsEnd()
	{
		Rule(Vector3.zero);
		EasyTrafficSystem sys = new GameObject("Traffic").AddComponent<EasyTrafficSystem>();
		Spline(sys.transform, new Vector3(0, 0, 5), new Vector3(30, 0, 5));
		CreatPoints(sys);
		// Called twice: the second call must replace the points, not add to them.
		CreatPoints(sys);
		CreatCarTrigger[] points = sys.GetComponentsInChildren<CreatCarTrigger>();
		// Points are laid every 10 units from the road start, but none at its end, x 30.
		Assert.Equal(new[] { 0f, 10f, 20f }, Array.ConvertAll(points, p => p.transform.position.x));
		foreach (CreatCarTrigger p in points)
		{
			// Trigger points use layer 21 and face along the road.
			Assert.Equal(21, p.gameObject.layer);
			Assert.Equal(1f, p.transform.forward.x, 3);
		}
		NoErrors();
	}

	[Fact]
	public void TrafficWaitsOneSecondThenKeepsAtMostMaxNpcLiveCars()
	{
		// 24 trigger points, all under the player's CarMainTrigger.
		EasyTrafficSystem sys = Traffic(200, 5, 2);
		// With pointDistance 5, road a gives 8 points (0..35) and road b gives 16 over its 80
		// units; the 200-unit trigger covers all 24.
		Vector3 over = new Vector3(20, 5, 20);
		// 0.8 s plus Revisit's 0.1 s is still inside the first second, so no car spawns.
		EngineLoop.Run(0.8f, 0.05f);
		Revisit(over);
		Assert.Empty(Cars());

		// Now past one second, all 24 triggers fire, but only maxNpc, 2, cars spawn.
		EngineLoop.Run(0.2f, 0.05f);
		Revisit(over);
		Assert.Equal(2, Cars().Length);
		EngineLoop.Run(2f, 0.05f);
		Assert.Equal(2, Cars().Length);

		// Both cars leave with the player; destroyed cars do not count against the cap.
		Revisit(over);
		Assert.Equal(2, Cars().Length);
		NoErrors();
	}

	[Fact]
	public void TrafficSpawnsOnAbout69In100Triggers()
	{
		// Run past the one-second wait before calling CreatCar directly.
		EasyTrafficSystem sys = Traffic(30, 20, 1000);
		EngineLoop.Run(1.05f, 0.05f);
		CreatCarTrigger point = sys.GetComponentsInChildren<CreatCarTrigger>()[0];
		for (int i = 0; i < 400; i++)
			sys.CreatCar(point);
		// 240..312 out of 400 is 60% to 78%, around the expected 69%.
		Assert.InRange(sys.npcList.Count, 240, 312);
	}

	// A car on road 0's start, as CreatCar places one.
	static NpcCar Car(EasyTrafficSystem sys)
	{
		// Instantiate without a parent gives an active copy at the origin, road 0's start.
		NpcCar car = UnityEngine.Object.Instantiate(sys.cars[0]).GetComponent<NpcCar>();
		car.target = sys.roads[0].ControlPoints[1];
		return car;
	}

	[Fact]
	public void NpcCarBrakesForABarrierAndDrivesOnWhenItIsGone()
	{
		NpcCar car = Car(Traffic(30, 20, 1));
		// Layer 15 is the car's barrierLayer. The barrier's near face is at z 14.5, across the
		// car's path.
		BoxCollider barrier = Box("Barrier", new Vector3(0, 0.5f, 15), new Vector3(4, 1, 1), null, false, 15);
		EngineLoop.Run(5f, 0.05f);
		float z = car.transform.position.z;
		// The car stops with its centre between 10 and 12.6, short of the barrier face.
		Assert.InRange(z, 10f, 12.6f);
		EngineLoop.Run(2f, 0.05f);
		Assert.Equal(z, car.transform.position.z, 2);
		UnityEngine.Object.Destroy(barrier.gameObject);
		EngineLoop.Run(3f, 0.05f);
		// Once the barrier is gone the car drives on.
		Assert.True(car.transform.position.z > 16);
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void NpcCarWaitsAfterAHitByABodyOnly(bool body)
	{
		NpcCar car = Car(Traffic(30, 20, 1));
		// The crate is on layer 0, not a barrier; the test expects it to stop the car only when it
		// has a Rigidbody.
		car.hitSleepTime = 3;
		BoxCollider crate = Box("Crate", new Vector3(0, 0.5f, 15), Vector3.one);
		if (body)
			crate.gameObject.AddComponent<Rigidbody>().useGravity = false;
		EngineLoop.Run(4f, 0.05f);
		// A hit stops the car short of the crate and sets its state to hit. Without a body the car
		// reaches z 14 or more.
		Assert.Equal(body, car.transform.position.z < 14);
		Assert.Equal(body, car.state == NpcCar.NpcCarState.hit);
		EngineLoop.Run(4f, 0.05f);
		// Once the hit wait ends, the car is past the crate in either case.
		Assert.True(car.transform.position.z > 16);
		NoErrors();
	}

	[Theory]
	[InlineData(1f)]
	[InlineData(0f)]
	public void NpcHelicopterFliesTheLinkedPointsAndRestsWithRestChance(float restChance)
	{
		// Three points at height 10, with the last linked back to the first.
		List<CurvySplineSegment> cps = Spline(null, new Vector3(0, 10, 0), new Vector3(0, 10, 20), new Vector3(20, 10, 20)).ControlPoints;
		Link(cps[2], cps[0]);
		NpcHelicopter npc = Obj("NpcHelicopter", new Vector3(0, 10, 0)).AddComponent<NpcHelicopter>();
		npc.targetCurvy = cps[1];
		npc.helicopterSpeed = 5;
		npc.restChance = restChance;
		npc.resetTime = 2;
		int rests = 0, flights = 0;
		npc.RestEvent.AddListener(() => rests++);
		npc.FlyEvent.AddListener(() => flights++);
		// Flies until the link at cps[2] turns it toward cps[0], within at most 10 s.
		for (int i = 0; i < 200 && npc.targetCurvy != cps[0]; i++)
			EngineLoop.Step(0.05f);
		Assert.True(Vector3.Distance(npc.transform.position, cps[2].Position) < 2.5f);
		Vector3 end = npc.transform.position;
		// restChance 1 makes it rest there; with resetTime 2 it is still resting 1.5 s later.
		EngineLoop.Run(1.5f, 0.05f);
		bool rest = restChance > 0;
		Assert.Equal(rest ? 1 : 0, rests);
		Assert.Equal(rest, npc.transform.position == end);
		// By 2.5 s the rest is over and FlyEvent has fired once. With restChance 0 neither event
		// fires and the helicopter never stops.
		EngineLoop.Run(1f, 0.05f);
		Assert.Equal(rest ? 1 : 0, flights);
		Assert.Equal(NpcHelicopter.HelicopterState.fly, npc.helicopterState);
		// Either way it ends more than 1 unit closer to cps[0].
		Assert.True(Vector3.Distance(npc.transform.position, cps[0].Position) < Vector3.Distance(end, cps[0].Position) - 1);
		NoErrors();
	}

	// A walker or an NPC helicopter heading for the second point turns back at a trigger.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void NpcTurnsBackOnATrigger(bool flying)
	{
		Ground();
		List<CurvySplineSegment> path = Spline(null, new Vector3(0, 0, 0), new Vector3(0, 0, 40)).ControlPoints;
		GameObject go = Box("Npc", new Vector3(0, 0, 5), Vector3.one).gameObject;
		// Kinematic so the trigger sees it without physics moving it.
		go.AddComponent<Rigidbody>().isKinematic = true;
		Func<CurvySplineSegment> target;
		if (flying)
		{
			NpcHelicopter npc = go.AddComponent<NpcHelicopter>();
			npc.targetCurvy = path[1];
			npc.helicopterSpeed = 10;
			target = () => npc.targetCurvy;
		}
		else
		{
			go.AddComponent<Animator>();
			NpcPerson npc = go.AddComponent<NpcPerson>();
			npc.targetCurvy = path[1];
			npc.personSpeed = 10;
			npc.ground = 1 << 10;
			target = () => npc.targetCurvy;
		}
		// The trigger wall spans z 19..21, between the NPC at z 5 and its target at z 40.
		Box("Wall", new Vector3(0, 0, 20), new Vector3(10, 10, 2), null, true);
		// At speed 10 the NPC meets the wall after about 1.4 s and heads back for the rest of the
		// time.
		EngineLoop.Run(2.2f, 0.05f);
		Assert.Same(path[0], target());
		Assert.InRange(go.transform.position.z, 5f, 15f);
		NoErrors();
	}

	[Fact]
	public void StaticNpcPersonAlternatesPosesWithSoundAndFacesTheCamera()
	{
		// With the camera at (10,5,0), the person should turn toward +x.
		Obj("Camera", new Vector3(10, 5, 0)).AddComponent<Camera>().gameObject.tag = "MainCamera";
		GameObject go = Obj("Person", Vector3.zero);
		Animator anim = go.AddComponent<Animator>();
		NpcPerson npc = go.AddComponent<NpcPerson>();
		npc.isStatic = true;
		npc.isFaceToCamera = true;
		npc.normalStateKey = "Idle";
		npc.nowStateKey = "Wave";
		npc.specialTIme = 1;
		npc.normalTime = 2;
		npc.useStateSound = true;
		npc.soundname = "Hello";
		// PlayedSounds records played sound names; it is cleared so the counts below start from
		// zero.
		MasterAudio.PlayedSounds.Clear();
		EngineLoop.Step(0.05f);
		// After one step the special pose, nowStateKey, is on.
		Assert.True(anim.GetBool("Wave") && !anim.GetBool("Idle"));
		// forward.x of 1 means it turned toward the camera only about the vertical axis, ignoring
		// the camera's height.
		Assert.Equal(1f, go.transform.forward.x, 3);
		EngineLoop.Run(1.1f, 0.05f);
		// After specialTIme of 1 s it switches to normalStateKey, and the sound has played once.
		Assert.True(anim.GetBool("Idle") && !anim.GetBool("Wave"));
		Assert.Equal(new[] { "Hello" }, MasterAudio.PlayedSounds);
		EngineLoop.Run(2.1f, 0.05f);
		// After normalTime, 2 s more, the special pose returns with a second sound.
		Assert.True(anim.GetBool("Wave") && !anim.GetBool("Idle"));
		Assert.Equal(2, MasterAudio.PlayedSounds.Count);
		NoErrors();
	}

	[Fact]
	public void WalkingNpcPersonKeepsToTheGroundAndRestsAtTheEnd()
	{
		Ground();
		List<CurvySplineSegment> path = Spline(null, new Vector3(0, 0, 0), new Vector3(0, 0, 6)).ControlPoints;
		Link(path[1], path[0]);
		// Starts 1 above the ground and 2 short of the first point.
		GameObject go = Obj("Walker", new Vector3(0, 1, -2));
		Animator anim = go.AddComponent<Animator>();
		NpcPerson npc = go.AddComponent<NpcPerson>();
		npc.targetCurvy = path[0];
		npc.ground = 1 << 10;
		npc.normalStateKey = "Idle";
		npc.nowStateKey = "Sit";
		npc.restChance = 1;
		npc.resetTime = 2;
		EngineLoop.Step(0.05f);
		Assert.True(anim.GetBool("IsWalking"));
		// After one step the walker sits on the ground top at y 0.
		Assert.Equal(0f, go.transform.position.y, 1);
		// It walks to path[0], then to path[1], whose link sends it back; the loop ends when it
		// rests.
		for (int i = 0; i < 200 && npc.npcState != NpcPerson.PersonState.rest; i++)
			EngineLoop.Step(0.05f);
		Assert.True(go.transform.position.z > 4.5f);
		Assert.True(anim.GetBool("Sit") && !anim.GetBool("IsWalking"));
		// While resting, the target is already the next linked point.
		Assert.Same(path[0], npc.targetCurvy);
		EngineLoop.Run(2.5f, 0.05f);
		// After resetTime of 2 s it walks back toward path[0].
		Assert.True(anim.GetBool("IsWalking") && !anim.GetBool("Sit"));
		Assert.True(go.transform.position.z < 4.5f);
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EnvironmentItemsShowOnlyNearTheCamera(bool everyFrame)
	{
		GameObject cam = Obj("Camera", new Vector3(0, 50, 0));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		EnvirenmentNpcManager manager = new GameObject("Manager").AddComponent<EnvirenmentNpcManager>();
		manager.isUseUpdate = everyFrame;
		EnvirenmentNpcItems[] items = new EnvirenmentNpcItems[2];
		for (int i = 0; i < 2; i++)
		{
			items[i] = Obj("Item" + i, new Vector3(90 + 60 * i, 0, 0)).AddComponent<EnvirenmentNpcItems>();
			items[i].items.Add(Obj("View", items[i].transform.position, items[i].transform));
		}
		EngineLoop.Run(1.1f, 0.05f);
		// From the camera at (0,50,0), item 0 is about 103 away and shown, and item 1 about 158
		// away and hidden.
		Assert.True(items[0].items[0].activeSelf);
		Assert.False(items[1].items[0].activeSelf);

		// Now item 0 is 110 away and item 1 is 50 away.
		cam.transform.position = new Vector3(200, 0, 0);
		EngineLoop.Run(0.5f, 0.05f);
		// With isUseUpdate the change shows at once; otherwise it waits for the next periodic
		// check, within the following 0.6 s.
		Assert.Equal(everyFrame, !items[0].items[0].activeSelf);
		EngineLoop.Run(0.6f, 0.05f);
		Assert.False(items[0].items[0].activeSelf);
		Assert.True(items[1].items[0].activeSelf);

		UnityEngine.Object.Destroy(items[0].gameObject);
		EngineLoop.Run(1.1f, 0.05f);
		// The destroyed item is dropped from the manager's list on a later check.
		Assert.Single(manager.npcItemsList);
		NoErrors();
	}

	static List<float> Shown()
	{
		List<float> xs = new List<float>();
		foreach (GuidePointNode n in UnityEngine.Object.FindObjectsOfType<GuidePointNode>())
		{
			// Only checkpoints with a visible view count, sorted by x so spawn order doesn't
			// matter.
			if (n.view.activeSelf)
				xs.Add(n.transform.position.x);
		}
		xs.Sort();
		return xs;
	}

	void PickUp(float x)
	{
		// Height 1 puts the helicopter and its ParkCube inside the checkpoint's 6-unit box, which
		// is centred on y 0.
		heli.transform.position = new Vector3(x, 1, 0);
		EngineLoop.Run(0.1f, 0.05f);
	}

	// Free mode: checkpoints around the player, each pickup brings another.
	[Fact]
	public void FreeModeCheckpointsSpawnNearTheHelicopterAndComeBackAfterPickups()
	{
		ModeInfo.GetSington().nowModeType = ModeTypes.FreeMode1;
		Rule(new Vector3(100, 5, 0));
		Box("ParkCube", heli.transform.position, Vector3.one, heli.transform);
		Vector3 size = Vector3.one * 6;
		GameObject point = Box("Checkpoint", Vector3.zero, size, prefabs.transform, true).gameObject;
		GuidePointNode node = point.AddComponent<GuidePointNode>();
		node.view = Obj("View", Vector3.zero, point.transform);
		node.guideNodeReward = point.AddComponent<GuideNodeReward>();
		node.guideNodeReward.eatEffect = Obj("Effect", Vector3.zero, prefabs.transform);
		node.forwardTrigger = Box("Forward", Vector3.zero, size, point.transform, true).gameObject.AddComponent<TriggerCount>();
		node.backTrigger = Box("Back", Vector3.zero, size, point.transform, true).gameObject.AddComponent<TriggerCount>();
		FreeModeNodeManage manage = new GameObject("FreeModeNodes").AddComponent<FreeModeNodeManage>();
		manage.checkPointPrefab = point;
		manage.checkPointNumber = 2;
		// The pool order is 40, 90, 60, 80.
		foreach (float x in new[] { 40f, 90f, 60f, 80f })
			manage.notUsedPositions.Add(Obj("Position", new Vector3(x, 0, 0), manage.transform).AddComponent<CheckPointPosition>());
		// Nothing appears during the first second.
		EngineLoop.Run(0.95f, 0.05f);
		Assert.Empty(Shown());
		EngineLoop.Run(0.1f, 0.05f);
		// The first checkpoint is at 80, not 90, even though 90 is nearer the helicopter at x 100.
		Assert.Equal(new List<float> { 80 }, Shown());
		EngineLoop.Run(0.3f, 0.05f);
		// The second follows 0.3 s later, up to checkPointNumber, 2.
		Assert.Equal(new List<float> { 60, 80 }, Shown());

		MasterAudio.PlayedSounds.Clear();
		PickUp(80);
		// Picking 80 hides it, brings in 40, plays the Checkpoint sound, and stores the
		// helicopter's position at pickup as oldCarPosition.
		Assert.Equal(new List<float> { 40, 60 }, Shown());
		Assert.Contains("Checkpoint", MasterAudio.PlayedSounds);
		Assert.Equal(new Vector3(80, 1, 0), ModeInfo.GetSington().oldCarPosition());
		PickUp(60);
		// With 60 picked, 90, the last unused position, comes in.
		Assert.Equal(new List<float> { 40, 90 }, Shown());
		// All four used: they come back in the order they were picked (80, 60, 40, 90).
		PickUp(40);
		Assert.Equal(new List<float> { 60, 90 }, Shown());
		EngineLoop.Run(0.5f, 0.05f);
		// FindObjectsOfType skips the inactive template, so this counts only live checkpoints:
		// picked ones don't pile up.
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<GuidePointNode>().Length);
		NoErrors();
	}

	// The shortest turn from a to b, in -180..180.
	static float Delta(float a, float b)
	{
		// C#'s % keeps the sign of b - a, so d lies in (-360,360) before folding. Example:
		// Delta(350,10) gives -340, folded to 20.
		float d = (b - a) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	[Theory]
	[InlineData(-30f, 30f, true)]
	[InlineData(0f, 360f, false)]
	public void AutoRotationBouncesWithinNarrowLimitsAndSpinsOtherwise(float low, float high, bool bounce)
	{
		AutoRotation rot = new GameObject("CameraPivot").AddComponent<AutoRotation>();
		rot.limit = new Vector2(low, high);
		rot.autoRotationSpeed = 30;
		// localEulerAngles.y wraps to 0..360, so total unwraps it by adding each step's shortest
		// turn.
		float total = 0, last = 0, min = 0, max = 0;
		for (int i = 0; i < 400; i++)
		{
			EngineLoop.Step(0.05f);
			float y = rot.transform.localEulerAngles.y;
			total += Delta(last, y);
			last = y;
			min = Math.Min(min, total);
			max = Math.Max(max, total);
		}
		// At 30°/s for 20 s, up to 600° is possible. The narrow limit must keep the swing within
		// about ±30° of the start, while 0..360 lets it spin past 500°.
		if (bounce)
		{
			Assert.InRange(min, -30.5f, -25f);
			Assert.InRange(max, 25f, 30.5f);
		}
		else
			Assert.True(total > 500);
		NoErrors();
	}

	[Fact]
	public void AutoRotationResetsOnNotificationAndTogglesFromTheCurrentAngle()
	{
		AutoRotation rot = new GameObject("CameraPivot").AddComponent<AutoRotation>();
		// angle is what ResetCamera returns to.
		rot.angle = new Vector3(0, 10, 0);
		rot.limit = new Vector2(-45, 45);
		rot.autoRotationSpeed = 20;
		EngineLoop.Run(2f, 0.05f);
		// 2 s at 20°/s from 10° takes it past 30°.
		Assert.True(rot.transform.localEulerAngles.y > 30);
		NotificationCenter.DefaultCenter.PostNotification(rot, "ResetCamera");
		EngineLoop.Step(0.05f);
		// The notification snaps it back to 10° within one step.
		Assert.Equal(10f, rot.transform.localEulerAngles.y, 0);

		EngineLoop.Run(1f, 0.05f);
		rot.ToggleCameraControl(false);
		rot.transform.localEulerAngles = new Vector3(0, -30, 0);
		EngineLoop.Run(1f, 0.05f);
		// With control off, the set -30° (read back as 330) stays unchanged for 1 s.
		Assert.Equal(330f, rot.transform.localEulerAngles.y, 3);
		rot.ToggleCameraControl(true);
		EngineLoop.Step(0.05f);
		// Back on, it continues from -30° rather than the reset angle; one 0.05 s step at 20°/s is
		// 1°.
		Assert.InRange(Delta(-30, rot.transform.localEulerAngles.y), -1.5f, 1.5f);
		NoErrors();
	}

	MissionArrow Arrow(CarParkGameRule rule)
	{
		GameObject go = new GameObject("MissionArrow");
		MissionArrow arrow = go.AddComponent<MissionArrow>();
		arrow.target = heli.transform;
		// material gives the renderer's own material, which ChangeColor is then checked against.
		arrow.arrowMat = go.AddComponent<MeshRenderer>().material;
		// The mission reads the arrow from here.
		rule.ingameMission.missionArrow = arrow;
		return arrow;
	}

	[Fact]
	public void MissionArrowStandsAtTheHelicopterAndPointsAtTheMainTarget()
	{
		CarParkGameRule rule = Rule(new Vector3(0, 10, 0));
		MissionArrow arrow = Arrow(rule);
		Transform goal = Obj("Goal", new Vector3(100, 0, 0)).transform;
		rule.ingameMission.mainTarget.Add(goal);
		EngineLoop.Run(0.1f, 0.05f);
		// The arrow stands at the helicopter's position.
		Assert.Equal(new Vector3(0, 10, 0), arrow.transform.position);
		// The goal lies along +x, so the yaw is 90.
		Assert.Equal(90f, arrow.transform.eulerAngles.y, 1);
		// Pointing across the helicopter's facing tilts it by value2 about z.
		Assert.Equal(20f, arrow.transform.eulerAngles.z, 1);
		// Shown at full scale; clearing the targets shrinks it to zero.
		Assert.Equal(Vector3.one, arrow.transform.localScale);
		arrow.ChangeColor(Color.red);
		Assert.Equal(Color.red, arrow.GetComponent<MeshRenderer>().material.color);

		rule.ingameMission.mainTarget.Clear();
		EngineLoop.Step(0.05f);
		Assert.Equal(Vector3.zero, arrow.transform.localScale);
		NoErrors();
	}

	/// <summary>
	/// From the helicopter at (0,10,0): the first goal is 100 away horizontally and shown, the
	/// second only 10 away and hidden, and the third 3001 away and hidden. The fourth is hidden
	/// because show is off.
	/// </summary>
	[Theory]
	[InlineData(0f, -100f, 100f, true, true)]
	[InlineData(0f, -100f, 10f, true, false)]
	[InlineData(0f, 0f, 3001f, true, false)]
	[InlineData(100f, 0f, 100f, false, false)]
	public void MissionArrowHidesNearFarOrSwitchedOff(float x, float y, float z, bool show, bool shown)
	{
		CarParkGameRule rule = Rule(new Vector3(0, 10, 0));
		MissionArrow arrow = Arrow(rule);
		arrow.show = show;
		rule.ingameMission.mainTarget.Add(Obj("Goal", new Vector3(x, y, z)).transform);
		EngineLoop.Run(0.1f, 0.05f);
		Assert.Equal(shown ? Vector3.one : Vector3.zero, arrow.transform.localScale);
		if (shown)
			Assert.Equal(15f, Delta(0, arrow.transform.eulerAngles.x), 1);
		NoErrors();
	}

	[Fact]
	public void MiniMapPointHeightShowsTheHelicopterHeightAboveTheTarget()
	{
		Rule(new Vector3(0, 14.6f, 0));
		MiniMap map = new GameObject("MiniMap").AddComponent<MiniMap>();
		heli.gameObject.AddComponent<MiniMapPoint>().type = MiniMapPointType.Car;
		MiniMapPoint pad = Obj("Pad", new Vector3(30, 2, 0)).AddComponent<MiniMapPoint>();
		pad.type = MiniMapPointType.Land;
		MiniMapPointHeight height = new GameObject("Height").AddComponent<MiniMapPointHeight>();
		height.miniMap = map;
		height.itemRoot = new GameObject("HeightItem");
		height.pointHeighText = height.itemRoot.AddComponent<Text>();
		EngineLoop.Step(0.05f);
		Assert.True(height.itemRoot.activeSelf);
		// 14.6 - 2 = 12.6 above the Land pad, shown rounded as "13".
		Assert.Equal("13", height.pointHeighText.text);

		// Disabling the pad's point hides the height item.
		pad.enabled = false;
		EngineLoop.Step(0.05f);
		Assert.False(height.itemRoot.activeSelf);
		NoErrors();
	}
}
