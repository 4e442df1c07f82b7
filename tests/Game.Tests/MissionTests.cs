/*
 * Tests of the mission nodes, run frame by frame through EngineLoop in a scene built by
 * IngameScene. Level assembles the shared fixture and stores it in the instance fields, and the
 * task helpers (Ladder, Release, Thrower, CheckPoints) call it first, so Task, Count of people and
 * the MissionCamera check only work after one of them. Run steps the loop in Dt frames, can stop
 * early on a condition, and fails the test if the console shows an "Error:" line from a script
 * error the engine caught. Tree and the jump tests build their own bare node hierarchy and need no
 * scene. Most tests check progress through the names the nodes give themselves, such as
 * "Task--Running..." and "Task--Done".
 */
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Jump = MissionNode.JumpType;

// The mission tree, the level start, checkpoints, the mission tasks, the skip button
// and the free-mode task cycle, in the "ingame" scene the host builds.
public class MissionTests : GameTest
{
	const float Dt = 0.02f;
	/// <summary>
	/// Set by Level or by a test that builds the scene itself; the other fields here are set only
	/// by Level.
	/// </summary>
	IngameScene scene;
	HelicopterCtrl ctrl;
	ParkArea pad;
	PeoplePositions spots;
	GameObject person, missionCam;

	// Runs frames (until done, if given) and fails on any error the engine caught.
	float Run(float seconds, Func<bool> done = null)
	{
		float t = 0;
		// The half-frame margin absorbs float drift in t: Run(0.1f) steps 5 frames (t = 0, 0.02,
		// ... 0.08), and the drifted t of about 0.1 fails 0.1 < 0.09. Without the margin a drifted
		// 0.0999 < 0.1 would run a sixth frame. done is checked before each step, so a condition
		// already true returns 0 without stepping.
		string log = Logged(() => { for (; t < seconds - Dt / 2 && (done == null || !done()); t += Dt) EngineLoop.Step(Dt); });
		// The captured log is the failure message, so a failing test shows what the engine
		// printed.
		Assert.False(log.Contains("Error:"), log);
		return t;
	}

	// The level scene with the helicopter's hidden ladder, hook and water spray, the mission camera,
	// a way out for people, the person prefab, waiting and drop-off spots, and a pad under the
	// helicopter, which starts flying as the inspector sets it.
	void Level(ModeTypes mode = ModeTypes.LevelMode)
	{
		scene = IngameScene.Build(mode);
		var heli = scene.helicopter;
		// Set before the first frame, as in the inspector, so the helicopter starts in the air
		// without a take-off.
		heli.state = Helicopter.HelicoperState.Fly;
		heli.transform.position = new Vector3(0, 2, 0);
		ctrl = heli.GetComponent<HelicopterCtrl>();
		// Each part is a hidden child at a fixed drop below the helicopter: ladder 0.5, hook 1,
		// water 5.
		ctrl.ladder = Part(heli, "Ladder", -0.5f).AddComponent<HelicopterLadder>();
		ctrl.hook = Part(heli, "Hook", -1).AddComponent<HelicopterHook>();
		ctrl.water = Part(heli, "Water", -5);
		// A trigger 4 x 10 x 4 centred 5 below the helicopter reaches from the helicopter down 10
		// units. Hovering at y 6, as the fire test expects, that covers y -4 to 6 and so the fire
		// at 0.5.
		var spray = ctrl.water.AddComponent<BoxCollider>();
		spray.isTrigger = true;
		spray.size = new Vector3(4, 10, 4);
		var road = heli.transform.Find("ParkCube").GetComponent<BusRoadInfo>();
		road.getOutList.Add(road.list[0]);
		// MissionCamera reads this object's active flag against the rule's MainCamera child.
		missionCam = IngameScene.Child(scene.rule.gameObject, "Camera_Ladder", Vector3.zero);
		// The template stays named "Person", so People(), which looks for "Person(Clone)", counts
		// only spawned copies.
		person = Prefab("Person", new Vector3(500, 0, 500));
		person.AddComponent<DancePeople>();
		person.AddComponent<LookAtCamera>();
		var loader = new GameObject("Loader").AddComponent<PeoplePrefabLoader>();
		loader.dancePeoplePrefabs.Add(person.GetComponent<DancePeople>());
		// Set on the BusContainer singleton, not on the scene.
		BusContainer.GetSington().peoplePrefabLoader = loader.gameObject;
		spots = new GameObject("Spots").AddComponent<PeoplePositions>();
		// People waiting to board stand at x 6, and people dropped off go to x -8; the ladder and
		// release tests assert these positions.
		spots.emptyGetInPosition.Add(IngameScene.Child(spots.gameObject, "Wait", new Vector3(6, 0, 0)).transform);
		spots.getOffPosition.Add(IngameScene.Child(spots.gameObject, "Off", new Vector3(-8, 0, 0)).transform);
		// The pad is at the origin, straight under the helicopter at (0, 2, 0).
		pad = Pad(Vector3.zero);
	}

	static GameObject Part(Helicopter heli, string name, float y)
	{
		var part = IngameScene.Child(heli.gameObject, name, new Vector3(0, y, 0));
		part.SetActive(false);
		return part;
	}

	static GameObject Prefab(string name, Vector3 at)
	{
		var obj = new GameObject(name);
		obj.transform.position = at;
		return obj;
	}

	static ParkArea Pad(Vector3 at)
	{
		var area = IngameScene.BuildPad(at);
		// needLanded is cleared on the pad itself; a task that wants a landing sets its own
		// needLand instead.
		area.needLanded = false;
		return area;
	}

	// The task T first under the level's root mission, so it is the one the level starts.
	T Task<T>() where T : MissionNode
	{
		T task = Node<T>(scene.root, "Task");
		// Index 0 puts it before the root's existing children, so Missions() reads "Task >
		// LandOnPad > Next".
		task.transform.SetSiblingIndex(0);
		return task;
	}

	static T Node<T>(Component parent, string name) where T : MissionNode
	{
		T node = IngameScene.Child(parent.gameObject, name, Vector3.zero).AddComponent<T>();
		// Start later turns nodeName into the node's displayed name, with its state suffix added.
		node.nodeName = name;
		return node;
	}

	int Count(string name)
	{
		// The true argument includes inactive objects, so hidden effects and people who finished
		// their walk are counted too.
		return UnityEngine.Object.FindObjectsOfType<Transform>(true).Count(t => t.name == name);
	}

	DancePeople[] People()
	{
		return UnityEngine.Object.FindObjectsOfType<DancePeople>(true).Where(p => p.name == "Person(Clone)").ToArray();
	}

	/// <summary>
	/// Completion is read from the name the node shows, e.g. "Task--Done".
	/// </summary>
	bool Done(MissionNode node) { return node.name.EndsWith("--Done"); }
	/// <summary>
	/// True only while the ladder camera is active and the main camera is not.
	/// </summary>
	bool MissionCamera { get { return missionCam.activeSelf && !scene.rule.transform.Find("MainCamera").gameObject.activeSelf; } }

	// --- 1. The mission tree ---

	// A parent over children A, B (a NoUseNode) and C; one frame runs their Start, which names them.
	static MissionNode[] Tree(bool parallel = false, bool autoComplete = false)
	{
		// The parent is made directly, not through Node, so only its children get names from
		// nodeName.
		var parent = new GameObject("Level").AddComponent<MissionNode>();
		parent.isParent = true;
		parent.isParallel = parallel;
		// B is a NoUseNode; the expected names show it marked done once the sequence passes it,
		// while a parallel start leaves it done at once.
		var kids = new[] { Node<MissionNode>(parent, "A"), Node<NoUseNode>(parent, "B"), Node<MissionNode>(parent, "C") };
		kids[0].isAutoComplete = autoComplete;
		// A single frame runs every Start, which gives the names the assertions compare.
		EngineLoop.Step(Dt);
		return kids;
	}

	static string Names(params MissionNode[] nodes) { return string.Join(",", nodes.Select(n => n.name)); }

	[Fact]
	public void MissionTree_SequentialParentStartsFirstChildThenTheNextOnCompletion()
	{
		var kids = Tree();
		kids[0].transform.parent.GetComponent<MissionNode>().MissionStart();
		Assert.Equal("A--Running...,B,C", Names(kids));
		kids[0].MissionComplete();
		// Completing A passes over B, which is marked done, and starts C.
		Assert.Equal("A--Done,B--Done,C--Running...", Names(kids));
		Assert.True(kids[0].isComplete && !kids[0].isActive && kids[2].isActive);
	}

	[Theory]
	[InlineData(true, false, "A--Running...,B--Done,C--Running...")]
	[InlineData(false, true, "A--Done,B--Done,C--Running...")]
	public void ParallelAndAutoCompleteParents_StartTheirChildren(bool parallel, bool autoComplete, string names)
	{
		var kids = Tree(parallel, autoComplete);
		kids[0].transform.parent.GetComponent<MissionNode>().MissionStart();
		// Parallel starts A and C together. With autoComplete, A completes as soon as it starts,
		// so the sequence goes straight on to C.
		Assert.Equal(names, Names(kids));
	}

	[Theory]
	[InlineData(1, Jump.BACK, 0, "A--Running...,B--Done,C")]
	[InlineData(0, Jump.JUMP, 2, "A--Done,B,C--Running...")]
	[InlineData(0, Jump.JUMP, 3, "A--Done,B,C")]
	[InlineData(2, Jump.NEXT, 0, "A,B,C--Done")]
	public void MissionJump_StartsTheSiblingItNames(int from, Jump jump, int jumpTo, string names)
	{
		var kids = Tree();
		kids[from].jumpType = jump;
		kids[from].JumpTo = jumpTo;
		kids[from].MissionComplete();
		Assert.Equal(names, Names(kids));
	}

	[Fact]
	public void CompleteParent_CompletesTheParentFirstAndBothJump()
	{
		var root = new GameObject("Root").AddComponent<MissionNode>();
		root.isParent = true;
		var group = Node<MissionNode>(root, "Group");
		group.isParent = true;
		var after = Node<MissionNode>(root, "After");
		var first = Node<MissionNode>(group, "First");
		first.isCompleteParent = true;
		var second = Node<MissionNode>(group, "Second");
		EngineLoop.Step(Dt);
		root.MissionStart();
		// First completes Group, which starts After. First then continues in Group and starts
		// Second, so four states change from one call.
		first.MissionComplete();
		Assert.Equal("Group--Done,After--Running...,First--Done,Second--Running...", Names(group, after, first, second));
	}

	// --- 2. The level start ---

	[Fact]
	public void LevelStart_StartsTheMissionTreeAfterTheNodesInit()
	{
		scene = IngameScene.Build();
		Run(Dt);
		// After one frame the nodes are initialised but not started, and the pad is still hidden.
		// The second frame starts the tree.
		Assert.Equal("LandOnPad > Next", scene.Missions());
		Assert.False(scene.land.parkArea.gameObject.activeSelf);
		Run(Dt);
		Assert.Equal("LandOnPad--Running... > Next", scene.Missions());
		Assert.True(scene.land.parkArea.gameObject.activeSelf);
	}

	// --- 3. Checkpoints ---

	// A checkpoint prefab as the scene holds it (inactive): its trigger, its view, the front and
	// back counters and the pickup reward with its eat effect.
	static GuidePointNode CheckPointPrefab()
	{
		var obj = new GameObject("CheckPoint");
		// The template is inactive so that its components do not run; only the copies the manager
		// makes run.
		obj.SetActive(false);
		var node = obj.AddComponent<GuidePointNode>();
		node.nodeName = "CheckPoint";
		// The outer trigger is 6 wide and the front and back triggers are 3 wide, 1 unit ahead and
		// behind. A pickup needs both counters, so moving the back trigger (backZ) away leaves
		// only the front one touched.
		Trigger(obj, 6);
		node.view = IngameScene.Child(obj, "View", Vector3.zero);
		node.view.AddComponent<MiniMapPoint>();
		node.view.AddComponent<MeshRenderer>();
		node.forwardTrigger = Trigger(IngameScene.Child(obj, "Front", new Vector3(0, 0, 1)), 3).gameObject.AddComponent<TriggerCount>();
		node.backTrigger = Trigger(IngameScene.Child(obj, "Back", new Vector3(0, 0, -1)), 3).gameObject.AddComponent<TriggerCount>();
		node.guideNodeReward = obj.AddComponent<GuideNodeReward>();
		node.guideNodeReward.eatEffect = new GameObject("Eat");
		node.guideNodeReward.eatEffect.SetActive(false);
		return node;
	}

	static BoxCollider Trigger(GameObject obj, float size)
	{
		var box = obj.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = Vector3.one * size;
		return box;
	}

	// Free mode's checkpoint manager with one checkpoint out of two spots; the farther one is
	// taken first (the second nearest to the helicopter).
	FreeModeNodeManage CheckPoints(float backZ = -1)
	{
		Level(ModeTypes.FreeMode1);
		// PlayedSounds is a static list; it is cleared so that the assertion sees only this test's
		// sounds.
		MasterAudio.PlayedSounds.Clear();
		var manage = new GameObject("FreeNodes").AddComponent<FreeModeNodeManage>();
		manage.checkPointPrefab = CheckPointPrefab().gameObject;
		manage.checkPointPrefab.GetComponent<GuidePointNode>().backTrigger.transform.localPosition = new Vector3(0, 0, backZ);
		manage.checkPointNumber = 1;
		// Near at z 30 and Far at z 60. The manager takes Far first, and the helicopter is then
		// moved straight into it at z 60.
		manage.notUsedPositions.Add(IngameScene.Child(manage.gameObject, "Near", new Vector3(0, 2, 30)).AddComponent<CheckPointPosition>());
		manage.notUsedPositions.Add(IngameScene.Child(manage.gameObject, "Far", new Vector3(0, 2, 60)).AddComponent<CheckPointPosition>());
		Run(1.5f);
		scene.helicopter.transform.position = new Vector3(0, 2, 60);
		return manage;
	}

	[Fact]
	public void CheckPoint_FlownThroughIsPickedUpOnceAndReplaced()
	{
		var manage = CheckPoints();
		var first = manage.GetComponentsInChildren<GuidePointNode>().Single();
		Assert.Equal("CheckPoint--Running...", first.name);
		Assert.True(first.view.activeSelf);
		Run(0.2f);
		Assert.Equal(1, Count("Eat(Clone)"));
		Assert.Equal(new[] { "Checkpoint" }, MasterAudio.PlayedSounds);
		// The pickup saves the helicopter's position at the checkpoint, z 60, as the restart
		// point.
		Assert.Equal(60, ModeInfo.GetSington().oldCarPosition().z, 1);
		Assert.False(first.view.activeSelf);
		Run(0.5f);
		// Unity-style null comparison: the destroyed checkpoint compares equal to null.
		Assert.True(first == null);
		var next = manage.GetComponentsInChildren<GuidePointNode>().Single();
		// The replacement takes the remaining spot, Near at z 30. Flying away from it gives no
		// second eat effect.
		Assert.Equal(30, next.transform.position.z, 3);
		Assert.Equal(1, Count("Eat(Clone)"));
	}

	[Fact]
	public void CheckPoint_WithOnlyTheFrontTriggerCountedIsNotPickedUp()
	{
		// With backZ -10 the back trigger sits at z 50, spanning 48.5 to 51.5, so a helicopter at
		// z 60 touches only the front one.
		var manage = CheckPoints(-10);
		Run(0.5f);
		Assert.Equal(0, Count("Eat(Clone)"));
		Assert.Equal("CheckPoint--Running...", manage.GetComponentsInChildren<GuidePointNode>().Single().name);
	}

	[Fact]
	public void CheckPoint_OtherTargetTurnsRedAndIsListedAsOther()
	{
		Level();
		var node = CheckPointPrefab();
		node.transform.SetParent(scene.root.transform);
		node.transform.SetSiblingIndex(0);
		node.transform.position = new Vector3(0, 2, 30);
		node.isOther = true;
		// isOther is set before activation, so Start sees it: the node turns red and goes into
		// othertarget instead of mainTarget.
		node.gameObject.SetActive(true);
		Run(0.2f);
		Assert.Equal(Color.red, node.view.GetComponent<MiniMapPoint>().uiColor);
		Assert.Equal(Color.red, node.view.GetComponent<Renderer>().material.GetColor("_Color"));
		Assert.Contains(node.transform, scene.rule.ingameMission.othertarget);
		Assert.DoesNotContain(node.transform, scene.rule.ingameMission.mainTarget);
	}

	// --- 4. Task_Land ---

	[Fact]
	public void TaskLand_LandingOnThePadCompletesItAndStartsTheNext()
	{
		scene = IngameScene.Build();
		Run(0.1f);
		Assert.True(scene.land.parkArea.gameObject.activeSelf);
		Assert.Contains(scene.land.transform, scene.rule.ingameMission.mainTarget);
		// Pressing up starts the take-off; the first 11 seconds bring it into flight, as the
		// flight tests time it. Three seconds of forward stick follow, then six seconds of
		// pressing down and two seconds to settle.
		scene.up.OnPointerDown(new PointerEventData());
		Run(11);
		CnControls.CnInputManager.SetAxis("Vertical", 1);
		Run(3);
		scene.up.OnPointerUp(new PointerEventData());
		CnControls.CnInputManager.SetAxis("Vertical", 0);
		scene.down.OnPointerDown(new PointerEventData());
		Run(6);
		scene.down.OnPointerUp(new PointerEventData());
		Run(2);
		Assert.Equal(Helicopter.HelicoperState.Land, scene.helicopter.state);
		Assert.Equal("LandOnPad--Done > Next--Done", scene.Missions());
		Assert.False(scene.land.parkArea.gameObject.activeSelf);
		Assert.Empty(scene.rule.ingameMission.mainTarget);
	}

	// --- 5. Task_LadderNode ---

	Task_LadderNode Ladder(int people, bool needLand = false)
	{
		Level();
		var task = Task<Task_LadderNode>();
		task.parkArea = pad;
		task.peoplePositions = spots;
		task.waitPeopleCount = people;
		task.needLand = needLand;
		return task;
	}

	[Fact]
	public void Ladder_PeopleClimbTheLadderOneByOneThenTheMissionCompletes()
	{
		var task = Ladder(2);
		Run(0.1f);
		Assert.Equal(2, People().Length);
		// Both waiting people appear at the Wait spot, (6, 0, 0).
		Assert.All(People(), p => Assert.Equal(new Vector3(6, 0, 0), p.transform.position));
		Run(2.5f);
		Assert.True(MissionCamera);
		// By 2.6 s the helicopter hovers at y 6 with the mission camera on and the first person
		// walking. The ladder is down by 4.1 s and the second person follows.
		Assert.Equal(6, scene.helicopter.transform.position.y, 1);
		Assert.Equal(1, People().Count(p => p.walkToTarget));
		Run(1.5f);
		Assert.True(ctrl.ladder.gameObject.activeSelf);
		Assert.Equal(2, People().Count(p => p.walkToTarget));
		Run(10, () => Done(task));
		Assert.Equal("Task--Done > LandOnPad--Running... > Next", scene.Missions());
		// Boarded people finish their road and are hidden, and both are in the BusContainer list.
		Assert.All(People(), p => Assert.True(p.isCompleteRoad && !p.gameObject.activeSelf));
		Assert.Equal(2, BusContainer.GetSington().inbusPersons.Count);
		Assert.False(MissionCamera);
		Assert.True(scene.helicopter.isCanUse);
		// The ladder is still shown at completion and is hidden 1.5 s later.
		Run(1.5f);
		Assert.False(ctrl.ladder.gameObject.activeSelf);
	}

	[Fact]
	public void Ladder_WithNeedLandSetsTheHelicopterDownInsteadOfTheLadder()
	{
		var task = Ladder(1, true);
		Run(10, () => Done(task));
		Assert.True(Done(task));
		Assert.Equal(Helicopter.HelicoperState.Land, scene.helicopter.state);
		// With needLand the helicopter sits on the ground at y 0.5, while the pad's stop point
		// stays at y 6. The ladder is never shown.
		Assert.Equal(0.5f, scene.helicopter.transform.position.y, 1);
		Assert.Equal(6, pad.bestStopPosition.position.y, 3);
		Assert.False(ctrl.ladder.gameObject.activeSelf);
	}

	// --- 6. Task_ReleasePeopleNode ---

	Task_ReleasePeopleNode Release(int people)
	{
		Level();
		var task = Task<Task_ReleasePeopleNode>();
		task.parkArea = pad;
		task.peoplePositions = spots;
		task.ReleasePeopleCount = people;
		return task;
	}

	[Fact]
	public void Release_PeopleWalkOutToTheDropOffAndTheMissionCompletes()
	{
		var task = Release(2);
		Run(2);
		Assert.Equal(2, People().Length);
		// After 2 s, one of the two spawned people is still held above y 1000 and only the other
		// is out.
		Assert.Equal(1, People().Count(p => p.transform.position.y > 1000));
		Assert.True(MissionCamera);
		Run(5);
		Assert.True(ctrl.ladder.gameObject.activeSelf);
		Assert.All(People(), p => Assert.True(p.isCompleteRoad && !p.gameObject.activeSelf));
		Assert.All(People(), p => Assert.Equal(-8, p.transform.position.x, 2));
		Assert.False(Done(task));
		float t = Run(5, () => Done(task));
		Assert.True(Done(task));
		// The task completes 0.2 to 2 s after every person has reached the drop-off, not at the
		// moment the last one arrives.
		Assert.InRange(t, 0.2f, 2);
		Assert.False(MissionCamera);
		Run(1.5f);
		Assert.False(ctrl.ladder.gameObject.activeSelf);
	}

	[Fact]
	public void Release_CopiesThePeopleAboard()
	{
		var task = Release(1);
		// The boarded person is a hidden copy named "Aboard". The task makes its own copy of it,
		// "Aboard(Clone)", and spawns no new Person copies.
		var aboard = UnityEngine.Object.Instantiate(person);
		aboard.name = "Aboard";
		aboard.SetActive(false);
		BusContainer.GetSington().inbusPersons.Add(aboard.GetComponent<DancePeople>());
		Run(2);
		var copy = task.getOutList.Single();
		Assert.Equal("Aboard(Clone)", copy.name);
		Assert.Contains(copy.gameObject, BusContainer.GetSington().ClonePersons);
		Assert.Empty(People());
	}

	// --- 7. Task_MoveObjs ---

	[Fact]
	public void MoveObjs_TheHookPicksUpTheLoadAndALaterTaskDropsIt()
	{
		Level();
		// The template is kinematic and far from the pad; the task works with a copy,
		// "Crate(Clone)".
		var crate = Prefab("Crate", new Vector3(300, 0.5f, 300));
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>().isKinematic = true;
		crate.AddComponent<HangObj>();
		var load = Task<Task_MoveObjs>();
		load.parkArea = pad;
		load.hangObj = new[] { crate };
		load.objTransform = pad.transform;
		var unload = Node<Task_MoveObjs>(scene.root, "Unload");
		unload.transform.SetSiblingIndex(1);
		unload.parkArea = Pad(new Vector3(0, 0, 40));
		unload.isLoading = false;
		// The stop points are high enough for the hook to come down to the load.
		pad.bestStopPosition.localPosition = unload.parkArea.bestStopPosition.localPosition = new Vector3(0, 21, 0);
		Run(0.1f);
		var load1 = GameObject.Find("Crate(Clone)");
		// The load copy is placed at (0, 10, 0) by the first 0.1 s.
		Assert.Equal(new Vector3(0, 10, 0), load1.transform.position);
		Run(2.6f);
		Assert.True(ctrl.hook.gameObject.activeSelf);
		Assert.Null(ctrl.hook.HookedObj);
		float t = Run(4, () => Done(load));
		// The load is hooked and the task completes 2.7 to 3.3 s after the hook appears, and the
		// load is parented to the hook.
		Assert.InRange(t, 2.667f, 3.3f);
		Assert.Equal(load1, ctrl.hook.HookedObj);
		Assert.Equal(ctrl.hook.transform, load1.transform.parent);
		Assert.Equal(10, load1.transform.position.y, 1);
		Assert.Equal("Unload--Running...", unload.name);

		// The helicopter is moved over the unload pad at z 40. Within 5 s the hook lets go, and
		// the load falls to rest at y 0.5.
		scene.helicopter.transform.position = new Vector3(0, 2, 40);
		Run(5);
		Assert.Null(ctrl.hook.HookedObj);
		Assert.Null(load1.transform.parent);
		Run(5, () => Done(unload));
		Assert.True(Done(unload));
		Assert.False(ctrl.hook.gameObject.activeSelf);
		Assert.Equal(0.5f, load1.transform.position.y, 1);
	}

	// --- 8. Task_PutOutFire ---

	[Fact]
	public void PutOutFire_WaterSpraysUntilTheFireIsOut()
	{
		Level();
		var task = Task<Task_PutOutFire>();
		task.parkArea = pad;
		task.firePoint = Prefab("Fire", new Vector3(0, 0.5f, 0)).AddComponent<FirePoint>();
		Trigger(task.firePoint.gameObject, 1);
		// The body is tilted on purpose; during the task the test expects it to be levelled to
		// zero.
		scene.helicopter.body.localEulerAngles = new Vector3(20, 0, 10);
		Run(2.5f);
		Assert.Equal(Vector3.zero, scene.helicopter.body.localEulerAngles);
		Assert.Equal(6, scene.helicopter.transform.position.y, 1);
		Assert.True(ctrl.water.activeSelf);
		Assert.True(task.firePoint.gameObject.activeSelf);
		Run(5, () => Done(task));
		Assert.True(Done(task));
		Assert.True(task.firePoint.hasOver);
		Assert.False(task.firePoint.gameObject.activeSelf);
		Assert.False(ctrl.water.activeSelf);
		Assert.False(MissionCamera);
	}

	// --- 9, 10. Task_ThrowBoat, Task_ThrowGoods ---

	T Thrower<T>() where T : MissionNode
	{
		Level();
		var task = Task<T>();
		// Reflection sets fields that both thrower tasks have under the same names. A field
		// missing by that name makes GetField return null, and SetValue then throws.
		typeof(T).GetField("parkArea").SetValue(task, pad);
		typeof(T).GetField("peoplePositions").SetValue(task, spots);
		typeof(T).GetField("goodPrefab").SetValue(task, new[] { Prefab("Good", new Vector3(400, 0, 400)) });
		return task;
	}

	[Fact]
	public void ThrowBoat_DropsOneBoatAndCompletesOnce()
	{
		var task = Thrower<Task_ThrowBoat>();
		Run(0.1f);
		Assert.InRange(People().Length, 1, 4);
		Run(5, () => Done(task));
		Assert.Equal(1, Count("Good(Clone)"));
		// One boat is dropped at the hover height, y 6, and two more seconds bring no second one.
		Assert.Equal(6, GameObject.Find("Good(Clone)").transform.position.y, 1);
		Run(2);
		Assert.Equal(1, Count("Good(Clone)"));
		Assert.Equal("Task--Done > LandOnPad--Running... > Next", scene.Missions());
		// Only one main target is left, the next mission's pad.
		Assert.Single(scene.rule.ingameMission.mainTarget);
	}

	[Fact]
	public void ThrowGoods_DropsOneGoodASecondAndCompletesAfterThem()
	{
		var task = Thrower<Task_ThrowGoods>();
		Run(5, () => Count("Good(Clone)") > 0);
		float t = Run(5, () => Done(task));
		int drops = Count("Good(Clone)");
		Assert.InRange(drops, 1, 4);
		// Rounded to whole seconds, the time from the first drop to completion equals the number
		// of drops; 3 drops means completion after about 3 s.
		Assert.Equal(drops, t, 0);
		Run(2);
		Assert.Equal(drops, Count("Good(Clone)"));
		Assert.Equal("Task--Done > LandOnPad--Running... > Next", scene.Missions());
	}

	// A task restarted after it completed, as the free-mode career restarts its tasks or a jump back
	// starts it, parks and runs again and is a main target again.
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, false)]
	[InlineData(2, false)]
	[InlineData(3, false)]
	[InlineData(0, true)]
	[InlineData(1, true)]
	[InlineData(2, true)]
	[InlineData(3, true)]
	public void Restart_AfterCompletingRunsTheTaskAgain(int kind, bool jumpBack)
	{
		MissionNode task = kind == 0 ? Ladder(1) : kind == 1 ? Release(1) : kind == 2 ? Thrower<Task_ThrowBoat>() : Thrower<Task_ThrowGoods>();
		Run(15, () => Done(task));
		// The helicopter is put back over the pad at the origin before the task runs again.
		scene.helicopter.transform.position = new Vector3(0, 2, 0);
		// A jump back restarts the task through MissionStart, and the career restarts it through
		// MissionRestart; the test covers both paths.
		if (jumpBack) task.MissionStart(); else task.MissionRestart();
		Assert.Contains(task.transform, scene.rule.ingameMission.mainTarget);
		float t = Run(15, () => !task.isActive);
		// At least 2.5 s shows the rerun actually parks and works again and does not end at once
		// from its earlier completion.
		Assert.InRange(t, 2.5f, 14);
	}

	// --- 11. skipButton ---

	skipButton SkipButton(MissionNode task, int number)
	{
		// The button finds its mission through the MissionPoint tag and MissionNumber.i, so number
		// must match for a skip to work.
		task.gameObject.tag = "MissionPoint";
		task.gameObject.AddComponent<MissionNumber>().i = number;
		var button = new GameObject("SkipButton");
		button.tag = "SkipButton";
		button.AddComponent<milaTor.Widget.UITween>();
		return button.AddComponent<skipButton>();
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void Skip_CompletesTheRunningRescueClearsItsPeopleAndTurnsTheCameraBack(int number)
	{
		MissionNode task = number == 1 ? Ladder(3) : Release(3);
		var skip = SkipButton(task, number);
		// At 4.2 s the ladder is down and someone is walking, so the skip has people to clear and
		// a camera to turn back.
		Run(4.2f);
		Assert.True(MissionCamera);
		Assert.True(ctrl.ladder.gameObject.activeSelf);
		Assert.Contains(People(), p => p.walkToTarget);
		// The skip completes the task at once, in the same call, before any frame runs.
		skip.OnSkipMission();
		Assert.True(Done(task));
		Assert.False(MissionCamera);
		Assert.False(skip.gameObject.activeSelf);
		Run(10);
		Assert.Equal("Task--Done > LandOnPad--Running... > Next", scene.Missions());
		// No one else comes out and the ladder is up.
		Assert.All(People(), p => Assert.False(p.walkToTarget || p.gameObject.activeSelf));
		Assert.False(ctrl.ladder.gameObject.activeSelf);
	}

	[Fact]
	public void Skip_BeforeTheLadderIsDownLeavesItUp()
	{
		var skip = SkipButton(Ladder(3), 1);
		Run(5, () => MissionCamera);
		skip.OnSkipMission();
		Run(5);
		Assert.False(ctrl.ladder.gameObject.activeSelf);
	}

	[Fact]
	public void Skip_WithAnotherMissionNumberCompletesNothing()
	{
		var task = Ladder(1);
		var skip = SkipButton(task, 3);
		Run(0.1f);
		// A number that matches no running task logs this message (spelled as the code logs it)
		// and leaves the task running.
		Assert.Contains("Missoin is not current", Logged(skip.OnSkipMission));
		Assert.Equal("Task--Running...", task.name);
	}

	// --- 12. Free-mode tasks ---

	[Fact]
	public void FreeMode_CareerTasksRunOneAfterAnother()
	{
		Level(ModeTypes.FreeMode1);
		// The career node is not under scene.root, so the level tree stays unstarted ("LandOnPad >
		// Next").
		var career = new GameObject("Career").AddComponent<CareerMissionNode>();
		career.nodeName = "Career";
		var fire = Node<Task_PutOutFire>(career, "Fire");
		fire.parkArea = pad;
		fire.firePoint = Prefab("Fire", new Vector3(0, 0.5f, 0)).AddComponent<FirePoint>();
		Trigger(fire.firePoint.gameObject, 1);
		var boat = Node<Task_ThrowBoat>(career, "Boat");
		boat.parkArea = Pad(new Vector3(0, 0, 40));
		boat.peoplePositions = spots;
		boat.goodPrefab = new[] { Prefab("Good", new Vector3(400, 0, 400)) };
		Run(0.1f);
		Assert.Equal("Career--Running...", career.name);
		Assert.Equal("LandOnPad > Next", scene.Missions());
		Assert.True(fire.isActive);
		Assert.False(boat.isActive);
		// No one is spawned until the boat task starts after the fire task.
		Assert.Empty(People());
		Run(10, () => fire.isComplete);
		Assert.True(fire.isComplete && !fire.isActive);
		Assert.False(fire.parkArea.gameObject.activeSelf);
		Assert.True(boat.isActive);
		Assert.True(boat.parkArea.gameObject.activeSelf);
		Assert.Contains(boat.transform, scene.rule.ingameMission.mainTarget);
		Assert.InRange(People().Length, 1, 4);
		// The career ends after its last task.
		scene.helicopter.transform.position = new Vector3(0, 2, 40);
		Run(10, () => boat.isComplete);
		Run(1);
		Assert.True(boat.isComplete && !fire.isActive && !boat.isActive);
	}
}
