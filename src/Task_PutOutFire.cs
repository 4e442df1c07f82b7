/*
 * A fire mission: the helicopter parks in an area, is set level and moved to the stop point, then
 * sprays water until the FirePoint reports hasOver. Update runs ParkOK once when the park area
 * succeeds, then polls firePoint each frame. Once the fire is done, it closes the water, returns
 * control and completes. ParkOK calls JustBody and ChangePosision; the move tween's OnComplete
 * then runs ChangePosisionOver, which opens the water. Completion goes through the base class in
 * level mode and otherwise through the parent career node.
 */
using UnityEngine;
using DG.Tweening;
using milaTor.Widget;

public class Task_PutOutFire : MissionNode {
	public ParkArea parkArea;
	public GameObject[] view;
	public FirePoint firePoint;
	public float personPositionx;
	public float personPositiony;
	public float personPositionz;
	HelicopterCtrl helicopterCtrl;
	[Header("摄像机名字",order =1)]
	[Header("----------------------------------------------------------------------------------")]
	public string cameraName = "Camera_Ladder";
	/// <summary>
	/// Cleared when ParkOK runs, so the park step happens once.
	/// </summary>
	private bool doOnce = true;

	[ContextMenu("保存火点位置")]
	public void SavePosition()
	{
		personPositionx = firePoint.transform.position.x;
		personPositiony = firePoint.transform.position.y;
		personPositionz = firePoint.transform.position.z;
	}

	public override void MissionInit ()
	{
		// Setup only in level mode, as in Task_LadderNode.
		if (ModeInfo.GetSington ().nowModeType == ModeTypes.LevelMode) {
			base.MissionInit ();
			parkArea.gameObject.SetActive (false);
		}
	}

	public override void MissionStart ()
	{
		// Registers this node as a main target; MissionComplete removes it.
		CarParkGameRule.single.ingameMission.mainTarget.Add (transform);
		base.MissionStart ();
		parkArea.gameObject.SetActive (true);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (true);
			}
		}
		helicopterCtrl = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>();
	}

	public override void MissionRestart ()
	{
		// Restart repeats the start steps after the base restart, without calling
		// base.MissionStart.
		base.MissionRestart ();
		CarParkGameRule.single.ingameMission.mainTarget.Add (transform);
		parkArea.gameObject.SetActive (true);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (true);
			}
		}
		helicopterCtrl = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>();

	}

	public override void MissionClose ()
	{
		base.MissionClose ();
		parkArea.gameObject.SetActive (false);
	}

	public override void MissionDestroy ()
	{
		base.MissionDestroy ();
		// Destroying the mission hides its views.
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (false);
			}
		}
	}

	void ParkOK( GameObject obj )
	{
		CarParkGameRule.single.userCar.isCanUse = false;
		CarParkGameRule.single.decreaseTime = false;
		CarParkGameRule.single.ChangeCameraTo (cameraName, true);
		// The body is levelled before the move starts, and the water opens only after the move
		// tween ends.
		JustBody ();
		ChangePosision ();	
	}
		
	public override void GetExData ()
	{
		base.GetExData ();
		RegisterValue (personPositionx, "personPositionx");
		RegisterValue (personPositiony, "personPositiony");
		RegisterValue (personPositionz, "personPositionz");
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

			// Still burning: keep the water on and check again next frame.
			if (!firePoint.hasOver) {
				return;
			}

			// Water is closed before control returns to the player.
			helicopterCtrl.CloseWater ();
			CarParkGameRule.single.userCar.isCanUse = true;
			CarParkGameRule.single.decreaseTime = true;
			MissionComplete ();
		}
	}
	public void JustBody()
	{
        // Zeroes the body's local rotation and position and the helicopter's own local rotation,
        // so it sits level while spraying.
        CarParkGameRule.single.userCar.gameObject.GetComponent<Helicopter>().body.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        CarParkGameRule.single.userCar.gameObject.GetComponent<Helicopter>().body.transform.localPosition = new Vector3(0f, 0f, 0f);
		CarParkGameRule.single.userCar.gameObject.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
	}

	public void ChangePosision()
	{
		// A 1-second tween to the stop point; clearing velocity at its start stops momentum from
		// earlier flight acting on the helicopter.
		CarParkGameRule.single.userCar.gameObject.transform.DOLocalMove (parkArea.bestStopPosition.position,1f).OnComplete (ChangePosisionOver);
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
    }

	public void ChangePosisionOver()
	{
		helicopterCtrl.OpenWater ();
	}

	public override void MissionComplete ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Remove (transform);
		CarParkGameRule.single.ChangeCameraBack ();
		CarParkGameRule.single.userCar.isCanUse = true;
		parkArea.gameObject.SetActive (false);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (false);
			}
		}
		// Level mode uses the base completion; other modes report to the parent career node.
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
}
