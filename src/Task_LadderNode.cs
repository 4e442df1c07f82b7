/*
 * A mission in which the player's helicopter parks in an area and spawned people then walk to it
 * one after another and are counted aboard. Start and restart show the park area and views and
 * spawn waitPeopleCount people. Update waits for the park area to report success, runs ParkOK
 * once, and completes when every spawned person has hidden itself. Depending on needLand, ParkOK
 * either hovers and drops the ladder or lands, then starts a chain of NextPeople calls spaced by
 * nextPeopleTime. In level mode completion goes through the base class; otherwise it goes through
 * the parent career node.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

public class Task_LadderNode : MissionNode {
	public List<DancePeople> getInList = new List<DancePeople>();
	public bool needLand;
	[Header("------------------------------------------------------------------------------------------------------------------------------------------")]
	public int waitPeopleCount = 1;
	public ParkArea parkArea;
	public PeoplePositions peoplePositions;

	/// <summary>
	/// Seconds between one person setting off and the next.
	/// </summary>
	private float nextPeopleTime = 1.5f;

	[Header("摄像机名字")]
	public string cameraName = "Camera_Ladder";
	public GameObject[] view;

	/// <summary>
	/// Path data of the parked target, read in ParkOK's delayed call and reused by every later
	/// NextPeople walk.
	/// </summary>
	private BusRoadInfo info;
	/// <summary>
	/// Index of the person walking now; NextPeople advances it.
	/// </summary>
	private int nowindex;
	private PeoplePrefabLoader peoplePrefabLoader;
	/// <summary>
	/// Limits ParkOK to one call per run.
	/// </summary>
	private bool doOnce = true;


	public override void MissionInit ()
	{
		// Setup runs only in level mode; other modes leave the area and views as they
		// were.
		if (ModeInfo.GetSington ().nowModeType == ModeTypes.LevelMode) {
			base.MissionInit ();
			parkArea.gameObject.SetActive (false);
			for (int i = 0; i < view.Length; i++) {
				if (view [i] != null) {
					view [i].SetActive (false);
				}
			}
			for (int i = 0; i < peoplePositions.emptyGetInPosition.Count; i++) {
				peoplePositions.emptyGetInPosition [i].gameObject.SetActive (false);
			}
		}
	}

	public override void MissionStart ()
	{
		// A start after an earlier run (a jump back) parks and boards from the first person again.
		doOnce = true;
		nowindex = 0;
		// Registers this node as a main target; MissionComplete removes it again.
		CarParkGameRule.single.ingameMission.mainTarget.Add (transform);
		peoplePrefabLoader = BusContainer.GetSington ().peoplePrefabLoader.GetComponent<PeoplePrefabLoader> ();
		base.MissionStart ();
		parkArea.gameObject.SetActive (true);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (true);
			}
		}
		// CreatePeople needs the loader fetched above.
		CreatePeople ();
	}

	public override void MissionRestart ()
	{
		base.MissionRestart ();
		// A new run parks and boards from the first person again.
		doOnce = true;
		nowindex = 0;
		CarParkGameRule.single.ingameMission.mainTarget.Add (transform);
		for (int i = 0; i < peoplePositions.emptyGetInPosition.Count; i++) {
			peoplePositions.emptyGetInPosition [i].gameObject.SetActive (false);
		}
		peoplePrefabLoader = BusContainer.GetSington ().peoplePrefabLoader.GetComponent<PeoplePrefabLoader> ();
		parkArea.gameObject.SetActive (true);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (true);
			}
		}
		CreatePeople ();

	}

	public override void MissionClose ()
	{
		base.MissionClose ();
		parkArea.gameObject.SetActive (false);
	}

	public override void MissionDestroy ()
	{
		base.MissionDestroy ();
		// Destroys the spawned people, who are separate scene objects.
		for (int i = 0; i < getInList.Count; i++) {
			Destroy (getInList [i].gameObject);
		}
	}

	void ParkOK( GameObject obj )
	{
		if(needLand)
		{
			CarParkGameRule.single.userCar.state = Helicopter.HelicoperState.Land;
			CarParkGameRule.single.userCar.SetLand ();
		}
	
		CarParkGameRule.single.userCar.isCanUse = false;
		CarParkGameRule.single.decreaseTime = false;
		CarParkGameRule.single.ChangeCameraTo (cameraName, true);
		for (int i = 0; i < getInList.Count; i++) {
			getInList [i].GetComponent<LookAtCamera> ().enabled = false;
		}
		milaTor.Widget.UITween.ShowTween ("addtimescale", true);
		if (!needLand) {
			// Hover path: move to the stop point over 1 second, then show the ladder and lower it
			// once the move ends.
			CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl> ().SetToPosition (parkArea.bestStopPosition, 1f, delegate {
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl> ().ladder.gameObject.SetActive (true);
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl> ().ladder.PlayDown ();
			}, false,1.5f);
			parkArea.needLanded = false;
		} else {
			// Kinematic during the snap so physics does not push the helicopter; velocity is
			// cleared before and after.
			CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = true;
			CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// The stop point is lowered by 6 units for the snap and put back after it, so a later
			// landing run lands at the same place.
			parkArea.bestStopPosition.position -= new Vector3 (0f, 6f, 0f);
			CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl> ().SetToPosition ( parkArea.bestStopPosition, 0f, null, true, 0f, true);
			parkArea.bestStopPosition.position += new Vector3 (0f, 6f, 0f);
			parkArea.needLanded = true;
			CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
			CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = false;
		}
	
		// Landing waits 1 second before the first person walks, hovering 0.5 seconds.
		float wait = 0.5f;
		if(needLand)
			wait = 1f;
		DOVirtual.DelayedCall (wait, delegate {
			info = obj.GetComponent<BusRoadInfo>();
			// Each person hides itself on arrival and is aboard; Update treats all hidden as
			// boarding done.
			int index = nowindex;
			getInList[nowindex].WalkToTarget(info.list,1.5f,delegate {
				getInList[index].gameObject.SetActive(false);
				BusContainer.GetSington().inbusPersons.Add(getInList[index]);
			});
			// Each call starts one walk and schedules the next, so people set off nextPeopleTime
			// apart.
			Invoke("NextPeople",nextPeopleTime);
		});

	}

	void NextPeople()
	{
		nowindex++;
		// The chain stops at the end of the list or at a null slot. With 3 people, the calls walk
		// indexes 1 and 2, and the next call raises nowindex to 3 and stops.
		if(nowindex < getInList.Count && getInList[nowindex] != null)
		{
			int index = nowindex;
			getInList[nowindex].WalkToTarget(info.list,1.5f,delegate {
				getInList[index].gameObject.SetActive(false);
				BusContainer.GetSington().inbusPersons.Add(getInList[index]);
			});
			Invoke("NextPeople",nextPeopleTime);
		}
	}

	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (needLand, "needLand");
		RegisterValue (waitPeopleCount, "waitPeopleCount");
	}

	void Update()
	{
		if (isActive && parkArea.succeed)
		{
			if (doOnce)
			{
				doOnce = false;
				ParkOK (parkArea.center.target.gameObject);
				parkArea.gameObject.SetActive(false);
			}

			// Any person still active means boarding is not done; check again next frame.
			for (int i = 0; i < getInList.Count; i++) {
				if (getInList [i].gameObject.activeSelf)
					return;
			}
			// Only the hovering path raises the ladder again.
			if (!needLand) {
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl> ().ladder.gameObject.SetActive (true);
				CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl> ().ladder.PlayUp ();	
			} else {

			}

			CarParkGameRule.single.userCar.isCanUse = true;
			CarParkGameRule.single.decreaseTime = true;
			MissionComplete ();
		}

	}

	public void CreatePeople()
	{
		// The list is rebuilt from empty on each call.
		getInList.Clear ();
		for (int i = 0; i < waitPeopleCount; i++) {
			Transform item = peoplePositions.RandomGetInPosition ();
			GameObject p = Instantiate(peoplePrefabLoader.RandomDancePeoplePrefab ().gameObject);
			p.transform.position = item.position;
			p.transform.rotation = item.rotation;
			DancePeople dancePeople = p.GetComponent<DancePeople>();
			// Places each new person on the ground at its random get-in position.
			dancePeople.SetGroundPosition();
			getInList.Add (dancePeople);
		}
	}

	[ContextMenu("MissonComplete")]
	public override void MissionComplete ()
	{
		milaTor.Widget.UITween.HideTween ("addtimescale", true);
		var tmpObj = GameObject.FindGameObjectWithTag ("SkipButton");
		if (tmpObj) {
			milaTor.Widget.UITween.HideTween ("SkipButton", true);
		}
		// Every person is stopped and hidden, so completing early, through the context menu or
		// otherwise, also ends any walk in progress.
		for (int i = 0; i < getInList.Count; i++) {
			getInList [i].nowPoint = 2;
			getInList [i].walkToTarget = false;
			getInList [i].gameObject.SetActive (false);
		}
		CarParkGameRule.single.ingameMission.mainTarget.Remove (transform);
		CarParkGameRule.single.ChangeCameraBack ();
		CarParkGameRule.single.userCar.isCanUse = true;
		parkArea.gameObject.SetActive (false);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (false);
			}
		}
		CarParkGameRule.single.usehand = false;
		// Level mode uses the base completion; other modes mark completion directly and report to the
		// parent career node.
		if (ModeInfo.GetSington ().nowModeType == ModeTypes.LevelMode) {
			base.MissionComplete ();
		} else {
			isComplete = true;
			isActive = false;	
			ParentCareerMission.CompleteCareerMission(this);
		}
	}

	private CareerMissionNode parentCareerMission;
	/// <summary>
	/// Looks up the CareerMissionNode on the parent transform on first use and caches it; the
	/// lookup runs again while the cached value is null.
	/// </summary>
	public CareerMissionNode ParentCareerMission {
		get {
			if (parentCareerMission == null) {
				parentCareerMission = gameObject.transform.parent.GetComponent<CareerMissionNode> ();
			}
			return parentCareerMission;
		}
	}

	#region 编辑器方法
	public static void LogPosition ()
	{

	}
	#endregion
}
