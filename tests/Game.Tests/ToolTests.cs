/*
 * Exercises the level-layout and road-editing components by building objects and Curvy splines in
 * code, calling their public methods, and checking transforms, control points, generated meshes
 * and log output. Obj and Node place objects by local position. Spline and Maker fill a spline's
 * control points in the order given. SamePoints compares a spline against an expected list using
 * Near's tolerant equality. Tests that rely on Start or Update run one engine step through Frame
 * or EngineLoop.Step, and the rest call the method under test directly; where an error is
 * expected, Logged captures the output in place of Frame's no-error check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

// The level and road tools (editor calls), run from their public methods on objects built in code.
public class ToolTests : GameTest
{
	// One frame that must log no error.
	static void Frame()
	{
		// Logged returns the text written while the 0.02 s step runs, and any "Error:" in it fails
		// the test, so a frame that logs an error cannot pass unnoticed.
		Assert.DoesNotContain("Error:", Logged(() => EngineLoop.Step(0.02f)));
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Unity's Vector3 == allows a tiny difference, so float rounding in the code under test
		// does not fail exact-looking expectations; the message prints both values.
		Assert.True(expected == actual, "expected " + expected + " got " + actual);
	}

	static GameObject Obj(string name, Transform parent, Vector3 localPos)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		// This is set after SetParent so the position is relative to the parent; with no parent it
		// is the world position.
		go.transform.localPosition = localPos;
		return go;
	}

	static CurvySpline Spline(string name, Transform parent, params Vector3[] points)
	{
		CurvySpline s = new GameObject(name).AddComponent<CurvySpline>();
		if (parent != null) s.transform.SetParent(parent);
		// Each Add appends a control point, so the points keep the order given. The mesh tests
		// show these positions are in world space, with generated vertices relative to the object.
		foreach (Vector3 p in points) s.Add().Position = p;
		return s;
	}

	static Vector3[] Points(CurvySpline s)
	{
		return s.ControlPoints.Select(cp => cp.Position).ToArray();
	}

	static void SamePoints(Vector3[] expected, CurvySpline s)
	{
		Vector3[] got = Points(s);
		// The lengths are checked first so an extra or missing point fails clearly rather than by
		// index.
		Assert.Equal(expected.Length, got.Length);
		for (int i = 0; i < got.Length; i++) Near(expected[i], got[i]);
	}

	// ---- 46: EasyPrefabNode and MoveThingsHelp ----

	static EasyPrefabNode Node(string name, Transform parent, Vector3 localPos, bool selfMade = false)
	{
		EasyPrefabNode n = Obj(name, parent, localPos).AddComponent<EasyPrefabNode>();
		n.CreatBySelf = selfMade;
		n.FreashAssetName();
		return n;
	}

	/// <summary>
	/// Saves a small hierarchy with GetNowData, points the saved entries at prefabs built here,
	/// edits one saved point and rebuilds with LoadAsset.
	/// </summary>
	[Fact]
	public void PrefabNodeSavesLayoutAndRebuildsIt()
	{
		EasyPrefabNode root = Obj("Level", null, Vector3.zero).AddComponent<EasyPrefabNode>();
		EasyPrefabNode a = Node("A", root.transform, new Vector3(1, 0, 0));
		a.transform.localEulerAngles = new Vector3(0, 90, 0);
		MissionNode m = a.gameObject.AddComponent<MissionNode>();
		m.jumpType = MissionNode.JumpType.JUMP;
		m.JumpTo = 3;
		a.gameObject.AddComponent<EasyPrefabPoint>();
		Obj("Spot", a.transform, new Vector3(0, 0, 5));
		Node("A1", a.transform, new Vector3(0, 2, 0));
		EasyPrefabNode b = Node("B", root.transform, new Vector3(0, 0, 7), true);
		Node("B1", b.transform, Vector3.one);
		// Plain has no EasyPrefabNode, and B is marked CreatBySelf.
		Obj("Plain", root.transform, Vector3.zero);

		root.GetNowData();

		// The expected walk is depth-first, with depth counting nesting under the root: A, its
		// child A1, then B. Plain is left out, and so is B1 under the CreatBySelf node B.
		Assert.Equal(new[] { "A:0", "A1:1", "B:0" }, root.nodeList.Select(d => d.name + ":" + d.depth));
		Near(new Vector3(1, 0, 0), root.nodeList[0].position);
		Near(new Vector3(0, 90, 0), root.nodeList[0].angle);
		Near(new Vector3(0, 2, 0), root.nodeList[1].position);
		// Component settings travel as name/value text pairs: the MissionNode's jumpType is stored
		// by its enum name, alongside the node's name.
		Assert.Contains(root.nodeList[0].exData, d => d.Name == "jumpType" && d.value == "JUMP");
		Assert.Contains(root.nodeList[0].exData, d => d.Name == "nodeName" && d.value == "A");
		// Spot is not a node but a child of A, which carries an EasyPrefabPoint, so it is recorded
		// as point data with its local position.
		Near(new Vector3(0, 0, 5), root.nodeList[0].pointDataList[0].position);

		// The inspector gives each entry its prefab; the spot was moved on the saved layout.
		GameObject prefabA = Obj("PrefabA", null, new Vector3(50, 0, 0));
		// The prefab carries the same components as A, so the saved mission values and point data
		// have somewhere to land. Its own position (50,0,0) and its Spot at zero must both be
		// overridden by the saved layout.
		prefabA.AddComponent<MissionNode>();
		prefabA.AddComponent<EasyPrefabPoint>();
		Obj("Spot", prefabA.transform, Vector3.zero);
		GameObject plain = Obj("PrefabPlain", null, new Vector3(60, 0, 0));
		root.nodeList[0].prefab = prefabA;
		root.nodeList[1].prefab = plain;
		// A1 and B share one plain prefab.
		root.nodeList[2].prefab = plain;
		root.nodeList[0].pointDataList[0].position = new Vector3(0, 0, 9);

		root.LoadAsset();
		// Frame runs one step before the children are counted, so objects the rebuild removes are
		// gone by then.
		Frame();

		// The earlier A and B are replaced, while Plain, which was never saved, stays first. The A
		// entry's instance takes the saved name, but B's keeps the clone name.
		Assert.Equal(new[] { "Plain", "A", "PrefabPlain(Clone)" }, Enumerable.Range(0, root.transform.childCount).Select(i => root.transform.GetChild(i).name));
		Transform newA = root.transform.GetChild(1);
		MissionNode newM = newA.GetComponent<MissionNode>();
		Assert.Equal(MissionNode.JumpType.JUMP, newM.jumpType);
		Assert.Equal(3, newM.JumpTo);
		Near(new Vector3(1, 0, 0), newA.localPosition);
		Near(new Vector3(0, 90, 0), newA.localEulerAngles);
		// Spot gets the edited saved position (0,0,9), not its prefab value.
		Near(new Vector3(0, 0, 9), newA.GetChild(0).localPosition);
		// A1, saved at depth 1, is rebuilt under the new A, after Spot.
		Transform a1 = newA.GetChild(1);
		Assert.Equal("PrefabPlain(Clone)", a1.name);
		Near(new Vector3(0, 2, 0), a1.localPosition);
		Near(new Vector3(0, 0, 7), root.transform.GetChild(2).localPosition);
		// The entry keeps a reference to the object it built.
		Assert.Same(newA.gameObject, root.nodeList[0].instance);
	}

	[Fact]
	public void PrefabNodeSkipsEntryWithoutPrefab()
	{
		EasyPrefabNode root = Obj("Level", null, Vector3.zero).AddComponent<EasyPrefabNode>();
		GameObject prefab = Obj("Box", null, Vector3.zero);
		root.nodeList.Add(new EasyPrefabNodeData { name = "Lost", depth = 0 });
		root.nodeList.Add(new EasyPrefabNodeData { name = "Box", depth = 0, prefab = prefab, position = new Vector3(0, 3, 0) });

		string log = Logged(() => root.LoadAsset());

		// The missing prefab is only logged; the loop goes on and builds the next entry at its
		// saved position.
		Assert.Contains("Error: Prafab :Lost is null", log);
		Assert.Equal(1, root.transform.childCount);
		Near(new Vector3(0, 3, 0), root.transform.GetChild(0).localPosition);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void PrefabNodeBuildsOnStartOnlyWithAutoCreat(bool autoCreat, int built)
	{
		EasyPrefabNode root = Obj("Level", null, Vector3.zero).AddComponent<EasyPrefabNode>();
		// AutoCreat decides whether Start, run by the Frame below, does the rebuild.
		root.AutoCreat = autoCreat;
		root.nodeList.Add(new EasyPrefabNodeData { name = "Box", prefab = Obj("Box", null, Vector3.zero) });

		Frame();

		Assert.Equal(built, root.transform.childCount);
	}

	[Fact]
	public void MoveThingsHelpSavesHookTaskPosition()
	{
		GameObject task = Obj("Hook task", null, Vector3.zero);
		Task_MoveObjs move = task.AddComponent<Task_MoveObjs>();
		move.objTransform = Obj("Crate", null, new Vector3(4, 5, 6)).transform;
		// SavePosition reads the Crate's position (4,5,6) into the Task_MoveObjs on the same
		// object, and GetExData then exports it.
		task.AddComponent<MoveThingsHelp>().SavePosition();

		move.GetExData();

		// The three coordinates are separate entries named with the personPosition prefix, stored
		// as text in x, y, z order.
		Assert.Equal(new[] { "4", "5", "6" }, move.dataList.Where(d => d.Name.StartsWith("personPosition")).Select(d => d.value));
	}

	// ---- 47: CurvySetTool ----

	static CurvySetTool SetTool()
	{
		return Obj("Roads", null, Vector3.zero).AddComponent<CurvySetTool>();
	}

	/// <summary>
	/// Worked example: the lane (0,1,0)→(20,1,0) offset by 2 lies at z = 2 on the left and runs
	/// back from x 20 to 0. On the right it lies at z = -2 and keeps its direction. isAutoUpdate is
	/// varied too but changes neither result.
	/// </summary>
	[Theory]
	[InlineData(true, true, 2, new float[] { 20, 10, 0 })]
	[InlineData(false, false, -2, new float[] { 0, 10, 20 })]
	public void SetToolMakesOffsetLane(bool left, bool autoUpdate, float z, float[] xs)
	{
		CurvySetTool tool = SetTool();
		tool.copiedCurvy = Spline("Lane", tool.transform, new Vector3(0, 1, 0), new Vector3(10, 1, 0), new Vector3(20, 1, 0));
		tool.offsetDistance = 2;
		tool.isAutoUpdate = autoUpdate;

		tool.GetOneSide(null, left);

		// The new lane is parented under the tool.
		Assert.Same(tool.transform, tool.newCurvy.transform.parent);
		SamePoints(xs.Select(x => new Vector3(x, 1, z)).ToArray(), tool.newCurvy);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SetToolMakesLaneForEachListedSpline(bool left)
	{
		CurvySetTool tool = SetTool();
		tool.copiedCurvy = Spline("Main", tool.transform, Vector3.zero, new Vector3(0, 0, 10));
		tool.copiedListCurvy = new List<CurvySpline> { Spline("X", tool.transform, Vector3.zero, new Vector3(4, 0, 0)), Spline("Z", tool.transform, Vector3.zero, new Vector3(0, 0, 4)) };
		tool.offsetDistance = 1;
		tool.isAutoUpdate = false;

		if (left) tool.GetAllLeftSide(); else tool.GetAllRightSide();

		// There are Main, X and Z plus one lane per listed spline. copiedCurvy gets no lane, and
		// the new lanes come last, in list order.
		Assert.Equal(5, tool.transform.childCount);
		float s = left ? 1 : -1;
		// X heads along +x, so its left lane is at z = +1 and its right lane at -1. Z heads along
		// +z, so its left lane is at x = -1. Unlike GetOneSide's left lane, these keep the point
		// order.
		SamePoints(new[] { new Vector3(0, 0, s), new Vector3(4, 0, s) }, tool.transform.GetChild(3).GetComponent<CurvySpline>());
		SamePoints(new[] { new Vector3(-s, 0, 0), new Vector3(-s, 0, 4) }, tool.transform.GetChild(4).GetComponent<CurvySpline>());
	}

	[Fact]
	public void SetToolWithoutSourceLogsAndMakesNothing()
	{
		CurvySetTool tool = SetTool();

		string log = Logged(() => tool.GetOneSide());

		// The error is logged, and no lane is created anywhere in the scene, not even an empty
		// spline.
		Assert.Contains("Error: 缺少赋值---copiedCurvy", log);
		Assert.Null(tool.newCurvy);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CurvySpline>());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SetToolPutsPointsOnGround(bool oneLine)
	{
		// The ground's top is at y 0 (centre -1, height 2); it is on layer 8 and spans x -10..10.
		GameObject ground = Obj("Ground", null, new Vector3(0, -1, 0));
		ground.layer = 8;
		ground.transform.localScale = new Vector3(20, 2, 20);
		ground.AddComponent<BoxCollider>();
		// The roof is on layer 0, outside the mask set below, so it must not catch the points even
		// though it sits between them and the sky.
		GameObject roof = Obj("Roof", null, new Vector3(0, 3, 0));
		roof.transform.localScale = new Vector3(20, 1, 20);
		roof.AddComponent<BoxCollider>();
		CurvySetTool tool = SetTool();
		CurvySpline road = Spline("Road", null, new Vector3(0, 5, 0), new Vector3(5, -4, 0), new Vector3(30, 5, 0));
		// oneLine picks which field holds the road; both paths must give the same result.
		if (oneLine) tool.curvyLists = road; else tool.copiedListCurvy = new List<CurvySpline> { road };
		tool.isCopyOneLine = oneLine;
		tool.layers = 1 << 8;
		tool.upAdd = 10;
		tool.distanceDetach = 20;
		tool.offsetToGround = 0.5f;

		tool.SetCuryposition();

		// The two points over the ground land on its top plus offsetToGround, at y 0.5, including
		// the one that started below it at y -4. The point at x 30 is past the ground's edge and
		// keeps its height.
		SamePoints(new[] { new Vector3(0, 0.5f, 0), new Vector3(5, 0.5f, 0), new Vector3(30, 5, 0) }, road);
	}

	[Fact]
	public void SetToolLinksEndsToNearStarts()
	{
		CurvySetTool tool = SetTool();
		// A ends at (10,0,0). B starts 3 units away, Close 0.5 away heading -z, and Far 6 away.
		CurvySpline a = Spline("A", tool.transform, Vector3.zero, new Vector3(10, 0, 0));
		CurvySpline b = Spline("B", tool.transform, new Vector3(13, 0, 0), new Vector3(13, 0, 20));
		Spline("Close", tool.transform, new Vector3(10.5f, 0, 0), new Vector3(10.5f, 0, -9));
		Spline("Far", tool.transform, new Vector3(16, 0, 0), new Vector3(30, 0, 0));

		tool.GetNextPoint();

		// Only B's start is linked from A's end; Close, though nearest, is not.
		Assert.Equal(new[] { b.ControlPoints[0] }, a.ControlPoints[1].GetComponent<TrafficPointInfo>().nextSegments);
		// Ends with no following start get no TrafficPointInfo, and neither do starting points.
		Assert.Null(b.ControlPoints[1].GetComponent<TrafficPointInfo>());
		Assert.Null(a.ControlPoints[0].GetComponent<TrafficPointInfo>());
	}

	[Fact]
	public void SetToolReportsEndsWithoutLink()
	{
		CurvySetTool tool = SetTool();
		Spline("A", tool.transform, Vector3.zero, new Vector3(10, 0, 0));
		Spline("B", tool.transform, new Vector3(13, 0, 0), new Vector3(13, 0, 20));
		tool.GetNextPoint();

		string log = Logged(() => tool.CheckPointError());

		// After linking, only B's end lacks a link, so exactly one error line is written, naming
		// B.
		Assert.Equal(new[] { "Error: No TrafficPointInfo : B" }, log.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
	}

	// ---- 48: CurvySplineSegmentManager ----

	[Fact]
	public void SegmentManagerGathersChildSplines()
	{
		CurvySplineSegmentManager manager = Obj("Roads", null, Vector3.zero).AddComponent<CurvySplineSegmentManager>();
		manager.results.Add(Spline("Elsewhere", null));
		CurvySpline a = Spline("A", manager.transform);
		CurvySpline b = Spline("B", Obj("Group", manager.transform, Vector3.zero).transform);

		// Reset is called directly here. It rebuilds results from the splines under the manager at
		// any depth, dropping what the list held before.
		manager.Reset();

		Assert.Equal(new[] { a, b }, manager.results);
	}

	[Fact]
	public void SegmentManagerRemovesNearStraightPoints()
	{
		CurvySplineSegmentManager manager = Obj("Roads", null, Vector3.zero).AddComponent<CurvySplineSegmentManager>();
		// Bend's (3,0,0) and (6,0,5) lie on straight lines between their neighbours, while (6,0,0)
		// is a right-angle corner. Tail's (20,0,0) sits on the line from (0,0,0) to (25,0,0).
		CurvySpline bend = Spline("Bend", manager.transform, Vector3.zero, new Vector3(3, 0, 0), new Vector3(6, 0, 0), new Vector3(6, 0, 5), new Vector3(6, 0, 30));
		CurvySpline tail = Spline("Tail", manager.transform, Vector3.zero, new Vector3(20, 0, 0), new Vector3(25, 0, 0));
		manager.Reset();

		manager.DecreaseSegmentCount();

		// Collinear middle points are removed; corners and both ends stay.
		SamePoints(new[] { Vector3.zero, new Vector3(6, 0, 0), new Vector3(6, 0, 30) }, bend);
		SamePoints(new[] { Vector3.zero, new Vector3(25, 0, 0) }, tail);
	}

	[Fact]
	public void SegmentManagerSplitsLongGaps()
	{
		CurvySplineSegmentManager manager = Obj("Roads", null, Vector3.zero).AddComponent<CurvySplineSegmentManager>();
		manager.maxDistance = 4;
		CurvySpline road = Spline("Road", manager.transform, Vector3.zero, new Vector3(20, 0, 0), new Vector3(25, 0, 0));
		CurvySpline mid = Spline("Mid", manager.transform, Vector3.zero, new Vector3(0, 0, 7));
		manager.Reset();

		manager.IncreaseSegmentCount();

		// The 20-unit gap becomes five 4-unit steps and the 7-unit gap two 3.5 halves. The 5-unit
		// gap stays whole even though it is longer than maxDistance.
		SamePoints(new[] { 0f, 4, 8, 12, 16, 20, 25 }.Select(x => new Vector3(x, 0, 0)).ToArray(), road);
		SamePoints(new[] { Vector3.zero, new Vector3(0, 0, 3.5f), new Vector3(0, 0, 7) }, mid);

		// A maxDistance of 0 must leave the spline as it is rather than split it without end.
		manager.maxDistance = 0;
		manager.IncreaseSegmentCount();
		Assert.Equal(3, mid.ControlPointCount);
	}

	// ---- 49: CurvySplineSelector ----

	[Fact]
	public void SelectorFindsSplinesUnderKeyedParents()
	{
		GameObject root = Obj("City", null, Vector3.zero);
		Transform roadA = Obj("Road_A", root.transform, Vector3.zero).transform;
		CurvySpline s1 = Spline("S1", roadA);
		CurvySpline s2 = Spline("S2", roadA);
		Spline("Inner", Obj("Road_In", s1.transform, Vector3.zero).transform);
		Spline("S3", Obj("Park", root.transform, Vector3.zero).transform);
		CurvySpline s4 = Spline("S4", Obj("Road_B", Obj("Block", root.transform, Vector3.zero).transform, Vector3.zero).transform);
		CurvySplineSelector selector = Obj("Selector", null, Vector3.zero).AddComponent<CurvySplineSelector>();
		selector.root = root.transform;
		selector.parentKeyStr = "Road";
		// s4 is already listed before the search.
		selector.childrenSpline.Add(s4);

		selector.SearchChildrenSpline();

		// The expected result holds the splines under the keyed Road_A and Road_B, however deep
		// those parents sit, in search order. s4 appears once. S3 under Park is left out, and so
		// is Inner, whose keyed parent lies under another spline.
		Assert.Equal(new[] { s1, s2, s4 }, selector.childrenSpline);
	}

	// ---- 50: CurvySplineFenceMaker and CurvySplinePlaneMaker ----

	static T Maker<T>(Vector3 at, params Vector3[] points) where T : CurvySplineMeshMaker
	{
		CurvySpline s = Spline("Shape", null);
		s.transform.position = at;
		foreach (Vector3 p in points) s.Add().Position = p;
		s.gameObject.AddComponent<MeshFilter>();
		s.gameObject.AddComponent<MeshRenderer>();
		T maker = s.gameObject.AddComponent<T>();
		// MeshFilter and MeshRenderer are added first and Reset is called explicitly, so the
		// targetMeshFilter and targetCurvySpline read by the tests are wired before any frame
		// runs.
		maker.Reset();
		return maker;
	}

	[Fact]
	public void FenceMakerBuildsStripWithCollider()
	{
		// The object sits at (10,0,0), so the first point is at its origin and the vertices come
		// out in local space.
		CurvySplineFenceMaker fence = Maker<CurvySplineFenceMaker>(new Vector3(10, 0, 0), new Vector3(10, 0, 0), new Vector3(13, 0, 0), new Vector3(13, 0, 4));
		fence.fenceHeight = 2;

		Frame();

		Mesh mesh = fence.targetMeshFilter.sharedMesh;
		// There are two vertices per point, bottom then top, at fenceHeight 2.
		Vector3[] v = { Vector3.zero, new Vector3(0, 2, 0), new Vector3(3, 0, 0), new Vector3(3, 2, 0), new Vector3(3, 0, 4), new Vector3(3, 2, 4) };
		Assert.Equal(v.Length, mesh.vertices.Length);
		for (int i = 0; i < v.Length; i++) Near(v[i], mesh.vertices[i]);
		// u is the distance along the fence (0, 3, then 3+4 = 7), and v is the height.
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 2), new Vector2(3, 0), new Vector2(3, 2), new Vector2(7, 0), new Vector2(7, 2) }, mesh.uv);
		// For segment i the quad is (2i, 2i+1, 2i+3) and (2i, 2i+3, 2i+2).
		Assert.Equal(new[] { 0, 1, 3, 0, 3, 2, 2, 3, 5, 2, 5, 4 }, mesh.triangles);
		Vector3 back = new Vector3(0, 0, -1);
		// The first segment runs along +x and faces -z; the shared points take the next segment's
		// facing, +x.
		Assert.Equal(new[] { back, back, Vector3.right, Vector3.right, Vector3.right, Vector3.right }, mesh.normals);
		Assert.Same(mesh, fence.GetComponent<MeshCollider>().sharedMesh);
		// Building clears refresh, so the mesh isn't rebuilt next frame without a change.
		Assert.False(fence.refresh);
	}

	[Fact]
	public void FenceMakerClosesLoopOnBothSides()
	{
		CurvySplineFenceMaker fence = Maker<CurvySplineFenceMaker>(Vector3.zero, Vector3.zero, new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2));
		fence.targetCurvySpline.Closed = true;
		fence.normalDirection = NormalDirection.Front | NormalDirection.Back;
		fence.meshColliderFlag = false;

		fence.UpdateMesh();

		Mesh mesh = fence.targetMeshFilter.sharedMesh;
		// There are five vertex pairs: one per point plus a repeat of the first at index 8. This
		// lets u end at the full perimeter, 8, instead of wrapping to 0.
		Assert.Equal(10, mesh.vertices.Length);
		Near(Vector3.zero, mesh.vertices[8]);
		Assert.Equal(8f, mesh.uv[9].x);
		// 48 indices come from four segments × two triangles × three indices × two faces.
		Assert.Equal(48, mesh.triangles.Length);
		// The closing quad uses the repeated pair 8 and 9, not 0 and 1.
		Assert.Equal(new[] { 6, 7, 9, 6, 9, 8 }, mesh.triangles.Skip(18).Take(6));
		// The back faces follow the front ones, with reversed winding.
		Assert.Equal(new[] { 0, 3, 1, 0, 2, 3 }, mesh.triangles.Skip(24).Take(6));
		Assert.Null(fence.GetComponent<MeshCollider>());
	}

	[Theory]
	[InlineData(CurvySplineFenceMaker.OffsetDirectionType.LocalDirection, -3, 0)]
	[InlineData(CurvySplineFenceMaker.OffsetDirectionType.WorldDirection, 0, 3)]
	public void FenceMakerLiftsByOffsetType(CurvySplineFenceMaker.OffsetDirectionType type, float x, float y)
	{
		CurvySplineFenceMaker fence = Maker<CurvySplineFenceMaker>(Vector3.zero, Vector3.zero, new Vector3(0, 0, 5));
		// Rolled 90° about z, the object's up points along world -x.
		fence.transform.eulerAngles = new Vector3(0, 0, 90);
		fence.fenceHeight = 3;
		fence.OffsetType = type;

		fence.UpdateMesh();

		Mesh mesh = fence.targetMeshFilter.sharedMesh;
		// LocalDirection lifts the top along the object's up, giving (-3,0,0) in world space;
		// WorldDirection keeps it on world up, giving (0,3,0).
		Near(new Vector3(x, y, 0), fence.transform.TransformPoint(mesh.vertices[1]) - fence.transform.TransformPoint(mesh.vertices[0]));
	}

	[Fact]
	public void PlaneMakerBuildsFanWithPlanarUv()
	{
		// The object is at (0,0,10) with a 4×2 rectangle, so vertex 2 is (4,0,2) locally.
		CurvySplinePlaneMaker plane = Maker<CurvySplinePlaneMaker>(new Vector3(0, 0, 10), new Vector3(0, 0, 10), new Vector3(4, 0, 10), new Vector3(4, 0, 12), new Vector3(0, 0, 12));
		plane.textureUnitSize = new Vector2(2, 1);
		plane.normalDirection = NormalDirection.Front | NormalDirection.Back;

		Frame();

		Mesh mesh = plane.targetMeshFilter.sharedMesh;
		Near(new Vector3(4, 0, 2), mesh.vertices[2]);
		// Planar UV divides x and z by textureUnitSize: (4,0,2) → (4/2, 2/1) = (2,2).
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) }, mesh.uv);
		// The mesh is a fan from vertex 0, (0,1,2) and (0,2,3); the back copies reverse each
		// triangle.
		Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 2, 1, 0, 3, 2, 0 }, mesh.triangles);
		Assert.Same(mesh, plane.GetComponent<MeshCollider>().sharedMesh);
	}

	[Theory]
	[InlineData(true, "Point Count Limit Large Than 1")]
	[InlineData(false, "Point Count Limit Large Than 2")]
	public void MakersNeedEnoughPoints(bool fence, string error)
	{
		// One point for the fence and two for the plane, one short of each limit.
		CurvySplineMeshMaker maker = fence ? Maker<CurvySplineFenceMaker>(Vector3.zero, Vector3.zero) : Maker<CurvySplinePlaneMaker>(Vector3.zero, Vector3.zero, Vector3.one);
		Mesh old = new Mesh();
		maker.targetMeshFilter.mesh = old;

		// Logged wraps a bare step instead of Frame, since an error is expected here.
		string log = Logged(() => EngineLoop.Step(0.02f));

		Assert.Contains("Error: " + error, log);
		// The old mesh stays in place and refresh stays set, so the maker tries again on a later
		// frame.
		Assert.Same(old, maker.targetMeshFilter.sharedMesh);
		Assert.True(maker.refresh);
	}

	[Theory]
	[InlineData(true, 6)]
	[InlineData(false, 3)]
	public void MakerRebuildsEveryFrameOnlyWithAutoRefresh(bool autoRefresh, float endX)
	{
		CurvySplineFenceMaker fence = Maker<CurvySplineFenceMaker>(Vector3.zero, Vector3.zero, new Vector3(3, 0, 0));
		fence.autoRefresh = autoRefresh;
		Frame();
		Mesh first = fence.targetMeshFilter.sharedMesh;

		// After the first build refresh is clear, and moving the point alone does not set it
		// again.
		fence.targetCurvySpline.ControlPoints[1].Position = new Vector3(6, 0, 0);
		Frame();

		Assert.Equal(endX, fence.targetMeshFilter.sharedMesh.vertices[2].x);
		// Unity's == null is true for a destroyed object, so the old mesh is expected to be
		// destroyed only when a rebuild replaced it.
		Assert.Equal(autoRefresh, first == null);
	}
}
