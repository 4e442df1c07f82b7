/*
 * A hook mission: the helicopter parks over an area, then either lowers its hook to pick up a
 * spawned object (isLoading) or releases the object it already carries. When loading, MissionStart
 * shows the area and views and spawns hangObj[objNumber] 10 units above objTransform. Update runs
 * ParkOK once on park success. ParkOK moves the helicopter to the stop point, and
 * ChangePosisionOver then times the hook steps with Invoke. The steps end in DelayComplete, which
 * hands control back and completes.
 */
using UnityEngine;
using DG.Tweening;
using EasyEditor;
public class Task_MoveObjs : MissionNode {
	public Transform objTransform;
	public float personPositionx;
	public float personPositiony;
	public float personPositionz;
	private GameObject objInstance;
	public GameObject[] hangObj;
	[Range(0,5)]
	public int objNumber;

	HelicopterCtrl helicopterCtrl;
	public ParkArea parkArea;
	public GameObject[] view;
	public bool isLoading = true;
	[Header("摄像机名字",order =1)]
    [Header("----------------------------------------------------------------------------------------------------------------------------------------------------")]
    public string cameraName = "Camera_Ladder";
	private bool doOnce = true;

	/// <summary>
	/// Copies objTransform's world position into three floats, which GetExData registers as extra
	/// data.
	/// </summary>
	public void SavePosition()
	{
		personPositionx = objTransform.position.x;
		personPositiony = objTransform.position.y;
		personPositionz = objTransform.position.z;
	}

	public override void MissionInit ()
	{
		base.MissionInit ();
		parkArea.gameObject.SetActive (false);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (false);
			}
		}
	}

	public override void MissionStart ()
	{
		CarParkGameRule.single.ingameMission.mainTarget.Add (transform);
		base.MissionStart ();
		parkArea.gameObject.SetActive (true);
		for (int i = 0; i < view.Length; i++) {
			if (view [i] != null) {
				view [i].SetActive (true);
			}
		}
		// Cached for the hook steps, which run after parking.
		helicopterCtrl = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>();
		// Only a loading run spawns an object; an unloading run uses whatever the hook holds.
		if (isLoading == true) {
            CreatObj();
		}
	}

	public override void GetExData ()
	{
		base.GetExData ();
        RegisterValue(personPositionx, "personPositionx");
		RegisterValue(personPositiony, "personPositiony");
		RegisterValue(personPositionz, "personPositionz");
		RegisterValue(objNumber, "objNumber");
	}

    public void CreatObj()
    {
        // objNumber indexes hangObj, so the array needs at least objNumber+1 entries; objNumber 2
        // spawns hangObj[2].
        objInstance = Instantiate(hangObj[objNumber]);
        objInstance.transform.position = new Vector3(objTransform.position.x, objTransform.position.y + 10f, objTransform.position.z);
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
		}
	}

	void ParkOK( GameObject obj )
	{
        CarParkGameRule.single.userCar.isCanUse = false;
		CarParkGameRule.single.decreaseTime = false;
		CarParkGameRule.single.ChangeCameraTo (cameraName, true);
        // Moves to the stop point; ChangePosisionOver runs when the move ends.
        CarParkGameRule.single.userCar.gameObject.GetComponent<HelicopterCtrl>().SetToPosition(parkArea.bestStopPosition, 0f, ChangePosisionOver, false,1.5f);

    }
    public void ChangePosisionOver()
    {
        if (isLoading == true)
        {
            helicopterCtrl.hook.gameObject.SetActive(true);
            helicopterCtrl.hook.HookPlayDown();
            // The object is attached 2.667 seconds after the hook starts down, and completion
            // follows 0.5 seconds later.
            Invoke("DoHook", 2.667f);
        }
        else
        {
            Invoke("DoThrow", 2f);
        }

    }
    public void DoHook()
    {
        objInstance.GetComponent<HangObj>().SetHooked();
        Invoke("DelayComplete", 0.5f);
    }

    public void DoThrow()
    {
        // Release first, then raise the hook; 2.667 seconds later the hook is hidden and the
        // mission completes.
        helicopterCtrl.hook.HookedObj.GetComponent<HangObj>().SetUnHooked();
        helicopterCtrl.hook.HookPlayUp();
        DOVirtual.DelayedCall(2.667f, delegate {
            helicopterCtrl.hook.gameObject.SetActive(false);
            DelayComplete();
        });
    }

    public void DelayComplete()
    {
        // Returns control and the timer to the player before completing.
        CarParkGameRule.single.userCar.isCanUse = true;
        CarParkGameRule.single.decreaseTime = true;
        MissionComplete();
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
		base.MissionComplete ();
	}
}
