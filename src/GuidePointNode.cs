/*
 * A checkpoint node shows its view object in MissionStart and hides it in MissionInit and
 * MissionComplete. Outside free mode it adds its transform to ingameMission's mainTarget list, or
 * to othertarget when isOther is set, and removes it again on completion. In free mode the base
 * init, completion and ex-data calls are skipped. It completes when a collider named "ParkCube"
 * stays inside while both trigger counts report hit points above zero.
 */
using UnityEngine;
using UnityEngine.Events;

using DeadMosquito.AndroidGoodies.Sample;
using DeadMosquito.AndroidGoodies;
using Promot;

public class GuidePointNode : MissionNode
{

	public GameObject view;
	public bool isOther;
	public GuideNodeReward guideNodeReward;
	public TriggerCount forwardTrigger;
	public TriggerCount backTrigger;

    void Awake()
    {
		// Free mode skips the recolouring.
		if(CarParkGameRule.single.isFreeMode)return;

        // FreashColor runs 0.1 s after Awake rather than immediately.
        Invoke("FreashColor", 0.1f);
    }
    void FreashColor()
    {
        if (isOther)
        {
            // An isOther node is coloured red both on the minimap point and on its material.
            view.GetComponent<MiniMapPoint>().uiColor = Color.red;
            view.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
        }
    }
    public override void GetExData()
	{
        if(CarParkGameRule.single.isFreeMode)return;
        base.GetExData();
		// isOther is stored under the key "isOther" after the base data.
		RegisterValue(isOther, "isOther");
	}

	public override void MissionInit()
	{
        if (CarParkGameRule.single.isFreeMode) return;
        base.MissionInit();
		view.SetActive(false);
	}


	public override void MissionStart()
	{
		base.MissionStart();
		view.SetActive(true);
        // In free mode base.MissionStart still runs and the view is shown, but no target list is
        // updated.
        if(CarParkGameRule.single.isFreeMode)return;
		if (isOther)
			CarParkGameRule.single.ingameMission.othertarget.Add(transform);
		else
            CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
	}

	public override void MissionComplete()
	{
        // The view is hidden before the free-mode check, so in free mode completion only hides it.
        view.SetActive(false);
        if (CarParkGameRule.single.isFreeMode) return;
        base.MissionComplete();
        if (CarParkGameRule.single.isFreeMode) return;
        if (isOther)
            CarParkGameRule.single.ingameMission.othertarget.Remove(transform);
        else
            CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
	}

    void OnTriggerStay(Collider other)
    {
        // All four checks must pass while the collider stays inside. The reward call runs before
        // MissionComplete.
        if (isActive && other.gameObject.name == "ParkCube" && forwardTrigger.hitPoint > 0 && backTrigger.hitPoint > 0)
        {
            guideNodeReward.BusEnter(other);

            MissionComplete();
        }
    }

}
