/*
 * Tests for world components, run in small hand-built scenes instead of loaded levels. The helpers
 * create GameObjects, colliders, materials, a grounded or flying helicopter under CarParkGameRule,
 * free-mode checkpoints and skin lists. Each test builds a scene and advances the engine with Run.
 * It then teleports the helicopter with MoveTo and runs again so that triggers react, and asserts
 * on the objects afterwards. Scene writes the mode into the ModeInfo singleton, and the oil-pump
 * test writes MasterAudio's static playlist volume, so each of these tests sets those values
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The world around the player: counters, random people, water, the oil rig, effects, triggers.
public class WorldTests : GameTest
{
	/// <summary>
	/// The ground and the hook test's wall share GroundLayer, so the hooks' mask 1 &lt;&lt;
	/// GroundLayer = 1024 matches them but not the crate left on layer 0.
	/// </summary>
	const int GroundLayer = 10, ParkCubeLayer = 14, WaterLayer = 4;

	// Runs the engine loop; a script error the engine logged fails the test.
	static void Run(float seconds, float dt = 0.02f)
	{
		// Logged captures the log for the whole run, so an error from any script during the run
		// fails the test, not only one from the object being checked.
		Assert.DoesNotContain("Error:", Logged(() => EngineLoop.Run(seconds, dt)));
	}

	static GameObject Obj(string name, Vector3 position, GameObject parent = null, int layer = 0)
	{
		var obj = new GameObject(name);
		obj.layer = layer;
		// SetParent with worldPositionStays false, followed by a world position assignment, means
		// the position argument is always a world position, with or without a parent.
		if (parent != null)
			obj.transform.SetParent(parent.transform, false);
		obj.transform.position = position;
		return obj;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger, GameObject parent = null, int layer = 0)
	{
		var obj = Obj(name, position, parent, layer);
		var box = obj.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return obj;
	}

	static Material Mat(string name)
	{
		// Reading .material from a fresh MeshRenderer yields a material instance; the throwaway
		// "Swatch" object stays in the scene, and the name is set so assertions can compare
		// materials by name.
		var mat = new GameObject("Swatch").AddComponent<MeshRenderer>().material;
		mat.name = name;
		return mat;
	}

	// Ground, CarParkGameRule.single and the player's helicopter as its prefab is wired: body with
	// Center and Up, the ParkCube trigger, a rigidbody held upright.
	static CarParkGameRule Scene(ModeTypes mode = ModeTypes.LevelMode, bool flying = false)
	{
		ModeInfo.GetSington().nowModeType = mode;
		// The ground's top face sits at y 0 (centre -0.5, height 1), so the helicopter box of
		// height 1 at y 0.5 rests on it.
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000), false, null, GroundLayer);
		var rule = new GameObject("CarParkGameRule").AddComponent<CarParkGameRule>();
		var obj = Box("Helicopter", new Vector3(0, 0.5f, 0), new Vector3(2, 1, 4), false);
		// Only pitch and roll are frozen, so collisions can still turn the helicopter about its
		// vertical axis.
		obj.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		var body = Obj("Body", obj.transform.position, obj);
		Obj("Center", body.transform.position, body);
		Obj("Up", body.transform.position + Vector3.up, body);
		// The ParkCube is a child trigger of the same size as the helicopter, so MoveTo carries it
		// into the other triggers.
		Box("ParkCube", obj.transform.position, new Vector3(2, 1, 4), true, obj, ParkCubeLayer);
		rule.userCar = obj.AddComponent<Helicopter>();
		rule.userCar.body = body.transform;
		rule.userCar.isCanUse = true;
		rule.userCar.state = flying ? Helicopter.HelicoperState.Fly : Helicopter.HelicoperState.Land;
		return rule;
	}

	static void MoveTo(CarParkGameRule rule, float x, float y, float z)
	{
		// Only the transform is moved; the next Run lets physics and triggers respond to the new
		// place.
		rule.userCar.transform.position = new Vector3(x, y, z);
	}

	// Free-mode checkpoints as the scene wires them: the manager with its spots and the checkpoint
	// prefab (GuidePointNode, GuideNodeReward, a view, forward and back TriggerCounts).
	static FreeModeNodeManage FreeCheckpoints(params float[] spotsZ)
	{
		var manage = new GameObject("FreeModeNodeManage").AddComponent<FreeModeNodeManage>();
		manage.checkPointNumber = 1;
		foreach (float z in spotsZ)
			Obj("Spot", new Vector3(0, 0, z), manage.gameObject).AddComponent<CheckPointPosition>();
		// GetPositions is called after the spots exist as children so it can collect them.
		manage.GetPositions();
		// The prefab is parked at z -500 and deactivated so the template itself takes part in no
		// trigger contact.
		var prefab = Box("CheckPoint", new Vector3(0, 0, -500), new Vector3(6, 4, 6), true);
		prefab.SetActive(false);
		var node = prefab.AddComponent<GuidePointNode>();
		node.view = Obj("View", prefab.transform.position, prefab);
		node.guideNodeReward = prefab.AddComponent<GuideNodeReward>();
		node.guideNodeReward.eatEffect = Obj("Eat", Vector3.zero);
		// The forward and back TriggerCounts are 1-deep slabs 2 ahead of and 2 behind the
		// checkpoint's centre.
		node.forwardTrigger = Box("Forward", prefab.transform.position + new Vector3(0, 0, 2), new Vector3(6, 4, 1), true, prefab).AddComponent<TriggerCount>();
		node.backTrigger = Box("Back", prefab.transform.position + new Vector3(0, 0, -2), new Vector3(6, 4, 1), true, prefab).AddComponent<TriggerCount>();
		manage.checkPointPrefab = prefab;
		return manage;
	}

	static int Count(string name)
	{
		// The true argument includes inactive objects; the match is exact, so "Splash" and
		// "Splash(Clone)" are counted apart.
		return UnityEngine.Object.FindObjectsOfType<Transform>(true).Count(t => t.name == name);
	}

	// 38
	[Fact]
	public void NodeCalculate_ShowsDoneOverRegistered_WithFreeModeCheckpointsCounted()
	{
		var rule = Scene(ModeTypes.FreeMode1);
		var counter = new GameObject("NodeCount").AddComponent<NodeCalculate>();
		counter.showtext = counter.gameObject.AddComponent<Text>();
		FreeCheckpoints(20, 60);
		// The first assertion waits until the counter and manager have started: none done, one
		// registered.
		Run(1.6f);
		Assert.Equal("0/1", counter.showtext.text);
		// The first checkpoint stands at the second-nearest spot; flying into it picks it up, and
		// the one spawned in its place is counted too.
		MoveTo(rule, 0, 0.5f, 60);
		Run(1f);
		Assert.Equal("1/2", counter.showtext.text);
	}

	[Fact]
	public void FreeCheckpointPickup_WithoutNodeCalculate_StillSpawnsTheNext()
	{
		var rule = Scene(ModeTypes.FreeMode1);
		var manage = FreeCheckpoints(20, 60);
		Run(1.5f);
		MoveTo(rule, 0, 0.5f, 60);
		Run(1f);
		// After the pickup at z 60 only one checkpoint is left, expected at the other spot, z 20,
		// within 3 decimals.
		var left = manage.GetComponentsInChildren<GuidePointNode>();
		Assert.Single(left);
		Assert.Equal(20f, left[0].transform.position.z, 3);
	}

	// 39
	[Fact]
	public void RandomMaterial_GivesEveryBodyOneSkinAndKeepsOneObjectOn()
	{
		var skins = new[] { Mat("Red"), Mat("Blue"), Mat("Green") };
		var person = new GameObject("Person").AddComponent<RandomMaterial>();
		person.skins = skins;
		var bodies = new[] { "Body", "Head" }.Select(n => Obj(n, Vector3.zero, person.gameObject).AddComponent<SkinnedMeshRenderer>()).ToArray();
		person.objs = new[] { "Hat", "Cap", "Bag" }.Select(n => Obj(n, Vector3.zero, person.gameObject)).ToArray();
		Run(0.02f);
		Assert.Contains(bodies[0].material, skins);
		// Assert.Same demands the very same material object on both renderers, not two equal
		// copies.
		Assert.Same(bodies[0].material, bodies[1].material);
		Assert.Single(person.objs, o => o.activeSelf);
	}

	[Fact]
	public void RandomChoices_ReachEverySkinObjectAndMesh()
	{
		var skins = new[] { Mat("Red"), Mat("Blue"), Mat("Green") };
		var seenSkins = new HashSet<string>();
		var seenObjs = new HashSet<string>();
		var seenMeshes = new HashSet<string>();
		// With three equally likely options, one option is missed in 60 tries with probability
		// (2/3)^60, about 3e-11, so the test is practically deterministic.
		for (int i = 0; i < 60; i++)
		{
			var person = new GameObject("Person").AddComponent<RandomMaterial>();
			person.skins = skins;
			var body = Obj("Body", Vector3.zero, person.gameObject).AddComponent<SkinnedMeshRenderer>();
			person.objs = new[] { "Hat", "Cap", "Bag" }.Select(n => Obj(n, Vector3.zero, person.gameObject)).ToArray();
			// Each pass leaves its objects in the scene; only the references made in this pass are
			// inspected.
			var people = People(true, "A", "B", "C");
			Run(0.02f);
			seenSkins.Add(body.material.name);
			seenObjs.Add(person.objs.First(o => o.activeSelf).name);
			seenMeshes.Add(people.skinMeshes.First(m => m.gameObject.activeSelf).name);
		}
		Assert.Equal(3, seenSkins.Count);
		Assert.Equal(3, seenObjs.Count);
		Assert.Equal(3, seenMeshes.Count);
	}

	static RandomPeople People(bool random, params string[] names)
	{
		var people = new GameObject("People").AddComponent<RandomPeople>();
		people.isAutoSet = true;
		people.isRandom = random;
		foreach (string n in names)
		{
			// Meshes and materials are added in pairs with the same name, so a correct pairing
			// shows as "X:X" in Shown.
			people.skinMeshes.Add(Obj(n, Vector3.zero, people.gameObject).AddComponent<SkinnedMeshRenderer>());
			people.skinMaterials.Add(Mat(n));
		}
		return people;
	}

	static string Shown(RandomPeople people)
	{
		var on = people.skinMeshes.Where(m => m.gameObject.activeSelf).ToArray();
		Assert.Single(on);
		// Asserts first that exactly one mesh is active, then reports it as "mesh:material".
		return on[0].name + ":" + on[0].material.name;
	}

	[Fact]
	public void RandomPeople_KeepsOneMeshOnWithItsMaterial_PairedBySortSkin()
	{
		// Meshes are B, A, C and materials after Reverse are C, A, B; the expected "B:B" at index
		// 1 matches both lists ordered A, B, C.
		var people = People(false, "B", "A", "C");
		people.skinMaterials.Reverse();
		people.SortSkin();
		people.index = 1;
		Run(0.02f);
		Assert.Equal("B:B", Shown(people));
		people.isRandom = true;
		people.AutoSetSkin();
		string shown = Shown(people);
		// With isRandom the chosen mesh may vary, but its material must still be its partner.
		Assert.Equal(shown.Split(':')[0], shown.Split(':')[1]);
	}

	// Wanted mesh (-1: none, 9: one outside the list) or the index.
	[Theory]
	[InlineData(true, 2, 0, "C:C")]
	[InlineData(false, 0, 1, "B:B")]
	[InlineData(false, 2, -1, "C:C")]
	[InlineData(false, 2, 9, "A:A")]
	public void RandomPeople_ChoosesByIndexOrWantedMesh(bool useNum, int index, int wanted, string expected)
	{
		var people = People(false, "A", "B", "C");
		people.useNUm = useNum;
		people.index = index;
		// Cases traced: useNUm true with index 2 gives C despite wanted A; otherwise wanted B
		// overrides index 0; no wanted leaves index 2 as C; the unlisted "D" falls back to A.
		if (wanted >= 0)
			people.skinWanted = wanted < 3 ? people.skinMeshes[wanted] : new GameObject("D").AddComponent<SkinnedMeshRenderer>();
		Run(0.02f);
		Assert.Equal(expected, Shown(people));
	}

	// 40
	static ObjOnWater Floater()
	{
		// The boat starts at y 5 above water whose top is at y 0 (centre -1, height 2), so it
		// falls in.
		var obj = Box("Boat", new Vector3(0, 5, 0), Vector3.one, false);
		obj.AddComponent<Rigidbody>();
		var floater = obj.AddComponent<ObjOnWater>();
		floater.waveParticle = Obj("Wave", obj.transform.position, obj).AddComponent<ParticleSystem>();
		floater.waterEffect = Obj("Splash", Vector3.zero);
		// The splash is an inactive template; Count looks for "Splash(Clone)", so only spawned
		// copies are counted.
		floater.waterEffect.SetActive(false);
		return floater;
	}

	[Fact]
	public void ObjOnWater_FreezesSplashesAndBobsOnTheWater()
	{
		Box("Water", new Vector3(0, -1, 0), new Vector3(20, 2, 20), true, null, WaterLayer);
		var floater = Floater();
		var body = floater.GetComponent<Rigidbody>();
		Run(0.1f);
		Assert.False(floater.waveParticle.gameObject.activeSelf);
		// Steps until the body turns kinematic, at most 200 steps of 0.02 s (4 s).
		for (int i = 0; i < 200 && !body.isKinematic; i++)
			Run(0.02f);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.True(floater.waveParticle.gameObject.activeSelf && floater.waveParticle.isPlaying);
		Assert.Equal(1, Count("Splash(Clone)"));
		// Over 60 steps (1.2 s) the highest point must be 0.3 above the resting height; 0.4 s
		// later the boat must be on its way down, at least 0.1 below that peak.
		float y0 = floater.transform.position.y, high = y0;
		for (int i = 0; i < 60; i++)
		{
			Run(0.02f);
			high = Math.Max(high, floater.transform.position.y);
		}
		Assert.Equal(y0 + 0.3f, high, 2);
		Run(0.4f);
		Assert.InRange(floater.transform.position.y, y0, high - 0.1f);
	}

	// The bob lifts the body out of the water and back in: a new entry each time.
	[Fact]
	public void ObjOnWater_SplashesTwiceAtMost()
	{
		Box("Water", new Vector3(0, -1, 0), new Vector3(20, 2, 20), true, null, WaterLayer);
		var floater = Floater();
		Run(6f);
		Assert.True(floater.GetComponent<Rigidbody>().isKinematic);
		// Over 6 s the test expects exactly two spawned splashes: the fall and one re-entry from
		// the bob.
		Assert.Equal(2, Count("Splash(Clone)"));
	}

	// 41
	[Fact]
	public void OilAnimController_StepsItsAnimatorAndSpawnsTheTwoBoxes()
	{
		var rig = new GameObject("OilRig");
		var anim = rig.AddComponent<Animator>();
		anim.SetInteger("animpoint", 1); // the controller's first state
		var ctrl = rig.AddComponent<oilAnimController>();
		ctrl.boxPosition1 = Obj("Crane", new Vector3(1, 2, 0), rig).transform;
		ctrl.boxPosition2 = Obj("Deck", new Vector3(5, 0, 0), rig).transform;
		ctrl.boxPrefab = Obj("Box", Vector3.zero);
		var steps = new List<string>();
		var boxes = new Dictionary<int, string>();
		// A sixteenth of a second adds up exactly to the timers' waits.
		for (int i = 1; i <= 16 * 13; i++)
		{
			int before = anim.GetInteger("animpoint");
			Run(1 / 16f, 1 / 16f);
			if (anim.GetInteger("animpoint") != before)
				steps.Add(anim.GetInteger("animpoint") + "@" + i / 16f);
			// Boxes are sampled on each whole second; FindObjectsOfType without true sees only
			// active boxes.
			if (i % 16 == 0)
				boxes[i / 16] = string.Join(",", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "Box(Clone)")
					.Select(t => (t.parent == ctrl.boxPosition1 ? "crane" : "") + t.position.x));
		}
		Assert.Equal("2@1.5 3@5 4@7 5@8.5 1@10.5 2@12", string.Join(" ", steps));
		Assert.Equal("", boxes[4]);
		Assert.Equal("crane1", boxes[6]);
		Assert.Equal("5", boxes[10]);
	}

	[Fact]
	public void OilAnimation_RunsAnimatorsAndLowersMusicWhileParkCubeInside()
	{
		var rule = Scene();
		// The playlist volume is static and shared across tests, so it is set to a known 1 first.
		MasterAudio.PlaylistMasterVolume = 1f;
		var pump = Box("OilPump", new Vector3(0, 1, 30), new Vector3(8, 4, 8), true);
		var audio = pump.AddComponent<AudioSource>();
		audio.volume = 0;
		var oil = pump.AddComponent<oilAnimation>();
		oil.animator = new[] { "Arm", "Wheel" }.Select(n => Obj(n, pump.transform.position, pump).AddComponent<Animator>()).ToArray();
		Run(0.1f);
		Assert.DoesNotContain(oil.animator, a => a.enabled);
		MoveTo(rule, 0, 0.5f, 30);
		Run(1f);
		Assert.All(oil.animator, a => Assert.True(a.enabled));
		// Inside the pump's trigger the playlist is expected to drop to 0.3 while the pump's own
		// source rises to between 0.9 and 1.
		Assert.Equal(0.3f, MasterAudio.PlaylistMasterVolume, 2);
		Assert.InRange(audio.volume, 0.9f, 1f);
		MoveTo(rule, 0, 0.5f, 0);
		Run(0.1f);
		Assert.DoesNotContain(oil.animator, a => a.enabled);
		Assert.Equal(1f, MasterAudio.PlaylistMasterVolume);
		Assert.Equal(0f, audio.volume);
	}

	// 42
	[Fact]
	public void LevelEffects_Show_GrowsAndFadesThenHidesAndRestoresColour()
	{
		var obj = new GameObject("LevelUp");
		// Scale starts at zero; at 0.2 s it must be mid-grow and partly faded, and by 0.5 s it
		// must be back to zero with the gold colour restored.
		obj.transform.localScale = Vector3.zero;
		var image = obj.AddComponent<Image>();
		var gold = new Color(1, 0.8f, 0, 1);
		image.color = gold;
		obj.AddComponent<LevelEffects>().Show();
		Run(0.2f);
		Assert.InRange(obj.transform.localScale.x, 0.3f, 0.99f);
		Assert.InRange(image.color.a, 0.01f, 0.99f);
		Run(0.3f);
		Assert.Equal(Vector3.zero, obj.transform.localScale);
		Assert.Equal(gold, image.color);
	}

	// 43
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AutomaticStopTrigger_SlidesHelicopterToStopThenLandsOrGivesHandBack(bool land)
	{
		var rule = Scene(flying: true);
		var pad = IngameScene.BuildPad(new Vector3(0, 0, 30));
		// The stop point hovers 4 above the pad's centre at z 30.
		pad.AutomaticStopPosition = Obj("Stop", new Vector3(0, 4, 30)).transform;
		var stop = Box("AutoStop", new Vector3(0, 1, 20), new Vector3(8, 3, 4), true).AddComponent<AutomaticStopTrigger>();
		stop.parkArea = pad;
		stop.land = land;
		Run(0.3f);
		Assert.False(rule.usehand);
		Assert.Equal(Helicopter.HelicoperState.Fly, rule.userCar.state);
		MoveTo(rule, 0, 1, 20);
		Run(0.5f);
		// 0.5 s after entering at z 20 the helicopter must be part way along, and by 1.1 s at z
		// 30.
		Assert.InRange(rule.userCar.transform.position.z, 21f, 29f);
		Run(0.6f);
		Assert.Equal(30f, rule.userCar.transform.position.z, 2);
		Assert.Equal(!land, rule.usehand);
		Assert.Equal(land ? Helicopter.HelicoperState.Land : Helicopter.HelicoperState.Fly, rule.userCar.state);
		Run(3f);
		// Landing ends on the ground at y 0.5; otherwise the helicopter stays at the stop height
		// of 4 and the player gets control back.
		Assert.Equal(land ? 0.5f : 4f, rule.userCar.transform.position.y, 1);
		Assert.Equal(land, pad.succeed);
	}

	// 44
	[Fact]
	public void TriggerCount_CountsParkCubeEntriesAndRestartsWhenDisabled()
	{
		var rule = Scene();
		var gate = Box("Gate", new Vector3(0, 1, 20), new Vector3(8, 3, 2), true).AddComponent<TriggerCount>();
		Run(0.1f);
		// Two full enter-and-leave passes, each with a Run so the trigger sees both.
		for (int i = 0; i < 2; i++)
		{
			MoveTo(rule, 0, 0.5f, 20);
			Run(0.1f);
			MoveTo(rule, 0, 0.5f, 0);
			Run(0.1f);
		}
		Assert.Equal(2, gate.hitPoint);
		gate.gameObject.SetActive(false);
		// Checked with no Run between, so the count must already be zero right after deactivation.
		Assert.Equal(0, gate.hitPoint);
		gate.gameObject.SetActive(true);
		MoveTo(rule, 0, 0.5f, 20);
		Run(0.1f);
		Assert.Equal(1, gate.hitPoint);
	}

	[Fact]
	public void HookTriggers_OfHoolLimit_KeepTouchingGroundAndClearOnExit()
	{
		var rule = Scene();
		var heli = rule.userCar.gameObject;
		var limit = rule.userCar.hoolLimit = heli.AddComponent<HoolLimit>();
		// Each hook is a 1-unit trigger child of the helicopter, masked to GroundLayer only.
		Func<string, Vector3, HookTrigger> hook = (n, at) =>
		{
			var h = Box(n, at, Vector3.one, true, heli).AddComponent<HookTrigger>();
			h.groundLayer = 1 << GroundLayer;
			return h;
		};
		limit.front = hook("Front", new Vector3(0, 1.1f, 3));
		limit.back = hook("Back", new Vector3(0, 1.1f, -3));
		limit.left = hook("Left", new Vector3(-2, 1.1f, 0));
		limit.right = hook("Right", new Vector3(2, 1.1f, 0));
		limit.down = hook("Down", new Vector3(0, -0.5f, 0));
		// The wall spans z 2.7 to 3.7 and x -5 to 5, overlapping the front hook; the crate
		// overlaps the left hook but is on layer 0.
		var wall = Box("Wall", new Vector3(0, 1, 3.2f), new Vector3(10, 2, 1), false, null, GroundLayer);
		Box("Crate", new Vector3(-2, 1, 0), Vector3.one, false);
		Run(0.1f);
		Assert.Equal(1, limit.front.hitCount);
		Assert.Same(wall.transform, limit.front.target);
		Assert.Equal("Ground", limit.down.target.name);
		Assert.Equal(0, limit.left.hitCount + limit.right.hitCount + limit.back.hitCount);
		Assert.Null(limit.left.target);
		// At x 50 the front hook is beyond the wall's x range, while the 1000-wide ground still
		// lies under the down hook.
		MoveTo(rule, 50, 0.5f, 0);
		Run(0.1f);
		Assert.Equal(0, limit.front.hitCount);
		// This goes through Unity's == so it passes for a null or a destroyed reference, which
		// Assert.Null would not.
		Assert.True(limit.front.target == null);
		Assert.Equal(1, limit.down.hitCount);
	}

	// 45
	[Fact]
	public void BusRoadInfo_AddsGetOutListReversedToGetOnList()
	{
		var info = new GameObject("Bus").AddComponent<BusRoadInfo>();
		info.getOnList.Add(Obj("Door", Vector3.zero, info.gameObject).transform);
		info.getOutList.AddRange(new[] { "A", "B", "C" }.Select(n => Obj(n, Vector3.zero, info.gameObject).transform));
		Run(0.02f);
		// The exits are appended reversed after the existing door, and the exit list keeps its
		// three entries.
		Assert.Equal(new[] { "Door", "C", "B", "A" }, info.getOnList.Select(t => t.name));
		Assert.Equal(3, info.getOutList.Count);
	}

	[Fact]
	public void StayWorldEular_KeepsWorldRotationUnderTurningParent()
	{
		var rotor = new GameObject("Rotor");
		var tail = Obj("Tail", new Vector3(0, 0, 2), rotor);
		tail.transform.rotation = Quaternion.Euler(0, 30, 0);
		tail.AddComponent<StayWorldEular>().rotation = tail.transform.rotation; // captured by Reset in the editor
		for (int i = 0; i < 10; i++)
		{
			// Ten turns of 15 degrees rotate the parent 150 degrees in all.
			rotor.transform.Rotate(0, 15, 0);
			Run(0.02f);
		}
		// The world yaw must stay at 30 even though the parent turned; x = 2·sin 150° = 1.
		Assert.Equal(30f, tail.transform.eulerAngles.y, 2);
		Assert.Equal(1f, tail.transform.position.x, 2); // carried round by the parent: 150 degrees
	}

	// Inactive for a while: the 3 s count from its Start.
	[Theory]
	[InlineData(0f)]
	[InlineData(2f)]
	public void DestorySelf_RemovesItsObject3SecondsAfterStart(float inactiveFor)
	{
		var splash = new GameObject("Splash");
		splash.AddComponent<DestorySelf>();
		if (inactiveFor > 0)
		{
			splash.SetActive(false);
			Run(inactiveFor);
			splash.SetActive(true);
		}
		// Alive 2.9 s after the object becomes active, gone by 3.1 s; the check uses Unity's ==,
		// which turns true once the object is destroyed.
		Run(2.9f);
		Assert.True(splash != null);
		Run(0.2f);
		Assert.True(splash == null);
	}

	[Fact]
	public void CameraSpcData_HandsItsCamerasToTheRule_ForChangeCameraBack()
	{
		var rule = Scene();
		rule.followCamera = rule.gameObject.AddComponent<FollowCamera>();
		var near = Obj("Near", Vector3.zero, rule.gameObject);
		var far = Obj("Far", Vector3.zero, rule.gameObject);
		var data = new GameObject("CameraData");
		// The component is added while inactive so its list is filled before its startup code runs
		// on activation.
		data.SetActive(false);
		data.AddComponent<CameraSpcData>().list = new[] { "Near", "Far" };
		data.SetActive(true);
		Run(0.1f);
		rule.ChangeCameraTo("Far", false);
		Assert.False(near.activeSelf);
		// Going back must restore the camera that was on before ChangeCameraTo and switch "Far"
		// off again.
		rule.ChangeCameraBack();
		Assert.True(near.activeSelf);
		Assert.False(far.activeSelf);
	}
}
