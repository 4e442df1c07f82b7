using System.Collections;
using UnityEngine;

/// <summary>
/// The rules of one run in the ingame scene: the player's helicopter, its cameras, the mission
/// targets and the end of the run.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
	public static CarParkGameRule single;

	public Helicopter userCar;
	public FollowCamera followCamera;
	public IngameMission ingameMission = new IngameMission();
	// Root of the level's mission tree, started in level mode.
	public MissionNode missionRoot;
	// The fail panel's tween, shown when the run ends.
	public milaTor.Widget.UITween failTween;
	public string[] cameraList;
	public int nowCameraIndex;
	public bool m_up = true;
	public bool usehand = true;
	public bool decreaseTime = true;

	public bool isFreeMode
	{
		get { return ModeInfo.GetSington().nowModeType != ModeTypes.LevelMode; }
	}

	void Awake()
	{
		single = this;
	}

	void Start()
	{
		// The helicopter's crash ends the run.
		userCar.OnDestroy += CarDead;
		if (isFreeMode) {
			// An unsaved position reads as zero.
			if (ModeInfo.GetSington().oldCarPosition() != Vector3.zero) {
				userCar.transform.position = ModeInfo.GetSington().oldCarPosition();
				userCar.transform.eulerAngles = ModeInfo.GetSington().oldCarAngle();
			}
		} else if (missionRoot != null) {
			StartCoroutine(StartMission());
		}
	}

	// A frame later, so every node's Start (MissionInit) has run first.
	IEnumerator StartMission()
	{
		yield return null;
		missionRoot.MissionStart();
	}

	void Update()
	{
		ingameMission.FreshArrow();
	}

	public float GetHeithValue(Transform t)
	{
		return userCar.transform.position.y - t.position.y;
	}

	public void ChangeCameraTo(string cameraName, bool flag)
	{
		followCamera.ChangeCameraByNameWithFade(cameraName, 0f, flag ? 1f : 0f);
	}

	public void ChangeCameraBack()
	{
		followCamera.ChangeCameraByNameWithFade(cameraList[nowCameraIndex], 1.5f, 0f);
	}

	public void CheckPointStoreCarPosition()
	{
		ModeInfo.GetSington().StoreCarPosition(userCar.transform.position, userCar.transform.eulerAngles);
	}

	public void OnFreeModeCheckPointEnter()
	{
		if (NodeCalculate.GetInstance != null)
			NodeCalculate.GetInstance.NodeChange();
	}

	public void CarDead()
	{
		userCar.isCanUse = false;
		if (failTween != null)
			failTween.Show();
	}
}
