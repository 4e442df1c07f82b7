using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "ingame" scene of level mode, built in code as the game wires it: ground, the player's
/// helicopter, the rules, a landing task and a pass-through node under a root mission, the Up and
/// Down buttons on a joystick, and the fuel check and gauge. The tests reuse it.
/// </summary>
public class IngameScene
{
	public const int GroundLayer = 10, ParkCubeLayer = 14;
	public Helicopter helicopter;
	public CarParkGameRule rule;
	public MissionNode root;
	public Task_Land land;
	public Up up;
	public Down down;
	public OiShowlPanel gauge;

	public static IngameScene Build(ModeTypes mode = ModeTypes.LevelMode)
	{
		Application.LoadLevel("ingame");
		ModeInfo.GetSington().nowModeType = mode;
		var scene = new IngameScene();

		var ground = new GameObject("Ground");
		ground.layer = GroundLayer;
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);

		// The rules come first: the scene's other parts read CarParkGameRule.single.
		var ruleObj = new GameObject("CarParkGameRule");
		scene.rule = ruleObj.AddComponent<CarParkGameRule>();
		scene.rule.cameraList = new[] { "MainCamera" };
		scene.rule.followCamera = ruleObj.AddComponent<FollowCamera>();
		Child(ruleObj, "MainCamera", Vector3.zero).AddComponent<Camera>().gameObject.tag = "MainCamera";

		scene.helicopter = BuildHelicopter();
		scene.rule.userCar = scene.helicopter;

		scene.root = new GameObject("Level").AddComponent<MissionNode>();
		scene.root.nodeName = "Level";
		scene.root.isParent = true;
		scene.rule.missionRoot = scene.root;
		scene.land = Child(scene.root.gameObject, "LandOnPad", Vector3.zero).AddComponent<Task_Land>();
		scene.land.nodeName = "LandOnPad";
		scene.land.parkArea = BuildPad(new Vector3(0, 0, 30));
		var next = Child(scene.root.gameObject, "Next", Vector3.zero).AddComponent<NoUseNode>();
		next.nodeName = "Next";

		var joystick = new GameObject("Joystick").AddComponent<SimpleJoystick>();
		joystick.VerticalAxisName = "LeftVertical";
		scene.up = Child(joystick.gameObject, "Up", Vector3.zero).AddComponent<Up>();
		scene.up.SimpleJoystick = joystick;
		scene.down = Child(joystick.gameObject, "Down", Vector3.zero).AddComponent<Down>();
		scene.down.SimpleJoystick = joystick;

		new GameObject("FlyOilUseCheck").AddComponent<FlyOilUseCheck>();
		var gaugeObj = new GameObject("OilPanel");
		scene.gauge = gaugeObj.AddComponent<OiShowlPanel>();
		scene.gauge.pesentText = Child(gaugeObj, "Pesent", Vector3.zero).AddComponent<Text>();
		scene.gauge.pesentImage = Child(gaugeObj, "Fill", Vector3.zero).AddComponent<Image>();
		scene.gauge.button = Child(gaugeObj, "OilButton", Vector3.zero);
		scene.gauge.oilPropertys = new List<PropertyDisplayer>();
		for (int i = 0; i < 10; i++)
			scene.gauge.oilPropertys.Add(Child(gaugeObj, "Segment" + i, Vector3.zero).AddComponent<PropertyDisplayer>());
		return scene;
	}

	// Body with its Center and Up parts (Up holds the upper colliders), the ParkCube that pads
	// detect, and a rigidbody whose roll and pitch are held as the prefab holds them.
	static Helicopter BuildHelicopter()
	{
		var obj = new GameObject("Helicopter");
		obj.transform.position = new Vector3(0, 0.5f, 0);
		obj.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		var body = Rigidbody(obj);
		body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		body.drag = 1;
		var bodyObj = Child(obj, "Body", Vector3.zero);
		Child(bodyObj, "Center", Vector3.zero);
		Child(bodyObj, "Up", new Vector3(0, 1, 0)).AddComponent<BoxCollider>().size = new Vector3(6, 0.5f, 6);
		var parkCube = Child(obj, "ParkCube", Vector3.zero);
		parkCube.layer = ParkCubeLayer;
		var cube = parkCube.AddComponent<BoxCollider>();
		cube.isTrigger = true;
		cube.size = new Vector3(2, 1, 4);
		var road = parkCube.AddComponent<BusRoadInfo>();
		road.list.Add(Child(parkCube, "Door", new Vector3(1.5f, -0.5f, 0)).transform);
		obj.AddComponent<HelicopterCtrl>();
		var heli = obj.AddComponent<Helicopter>();
		heli.isCanUse = true;
		heli.body = bodyObj.transform;
		heli.groundLayer = 1 << GroundLayer;
		return heli;
	}

	static Rigidbody Rigidbody(GameObject obj)
	{
		var body = obj.AddComponent<Rigidbody>();
		body.useGravity = true;
		return body;
	}

	// A pad with its centre trigger, which keeps the ParkCube, and its stop point.
	public static ParkArea BuildPad(Vector3 position)
	{
		var pad = new GameObject("Pad");
		pad.transform.position = position;
		var area = pad.AddComponent<ParkArea>();
		area.needLanded = true;
		var center = Child(pad, "Center", new Vector3(0, 1, 0));
		var box = center.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(8, 3, 8);
		area.center = center.AddComponent<HookTrigger>();
		area.center.groundLayer = 1 << ParkCubeLayer;
		area.bestStopPosition = Child(pad, "BestStop", new Vector3(0, 6, 0)).transform;
		area.AutomaticStopPosition = area.bestStopPosition;
		return area;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		var obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		obj.transform.localPosition = localPosition;
		return obj;
	}

	// The mission chain as a player would follow it: each node's name carries its state.
	public string Missions()
	{
		var names = new List<string>();
		foreach (var node in root.GetComponentsInChildren<MissionNode>())
			if (node != root)
				names.Add(node.name);
		return string.Join(" > ", names);
	}
}
