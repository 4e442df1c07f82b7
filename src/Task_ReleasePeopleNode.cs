/*
 * Mission node where the player parks on an area and then lets passengers out. Update checks
 * parkArea.succeed each frame, and the first success runs ParkOK once per run. ParkOK either
 * hovers with the ladder down or lands, then spawns ReleasePeopleCount people hidden high in the
 * air. It brings them down one by one to walk a route taken from the parked object's BusRoadInfo.
 * A delayed call then sets peopleAllDown, after which Update raises the ladder, gives control back
 * and completes. Completion goes to the base class in default mode and to the CareerMissionNode on
 * the parent object otherwise.
 */
using System.Collections.Generic;
using milaTor.Widget;
using DG.Tweening;
using UnityEngine;

//释放人物节点-----------------------------------------------------

public class Task_ReleasePeopleNode: MissionNode
{
    /// <summary>
    /// Both camera switches in ParkOK use this camera name.
    /// </summary>
    [Header("摄像机名字")]
    public string cameraName = "Camera_Ladder";
    [Header("------------------------------------------------------------------------------------------------------------------------------------------")]
    public int       ReleasePeopleCount    = 1;
    /// <summary>
    /// True lands the helicopter on the stop point. False hovers there and lowers the ladder, which
    /// Update raises again before completion.
    /// </summary>
    public bool  needLand;
    /// <summary>
    /// Its succeed flag starts the release, its bestStopPosition is the stop point, and its
    /// center.target is the parked object passed to ParkOK.
    /// </summary>
    public ParkArea  parkArea;
    /// <summary>
    /// Supplies the random get-off spot added as each person's last waypoint, and the empty get-in
    /// markers that init and restart hide.
    /// </summary>
    public PeoplePositions peoplePositions;
    /// <summary>
    /// People built by CreatePeople and released in list order; MissionDestroy destroys those still
    /// listed.
    /// </summary>
    public List<DancePeople> getOutList = new List<DancePeople>();

    /// <summary>
    /// Shown while the mission runs and hidden on init and completion; null entries are skipped.
    /// </summary>
    public GameObject[] view;
   

    /// <summary>
    /// Seconds between one person starting to walk and the next one starting.
    /// </summary>
    private float nextPeopleTime = 1.5f;
    /// <summary>
    /// Index into getOutList of the person released most recently; it is reset to 0 on every start
    /// and restart.
    /// </summary>
    private int   nowindex;

    /// <summary>
    /// Route data read from the parked object in the first delayed release and reused by
    /// NextPeople.
    /// </summary>
    private BusRoadInfo                info;
    private PeoplePrefabLoader         peoplePrefabLoader;
    private CareerMissionNode parentCareerMission;
    //高度常数
    private Vector3 hightVctor3   = new Vector3(0,10000,0);
    /// <summary>
    /// A delayed call in ParkOK sets this, and Update holds completion back until it is true.
    /// </summary>
    public  bool    peopleAllDown = false;
    /// <summary>
    /// Makes sure Update runs ParkOK only once per run.
    /// </summary>
    private bool    doOnce        = true;

    /// <summary>
    /// Setup only runs in level mode; in any other mode the base init, hiding the park
    /// area, the views and the empty get-in markers are all skipped.
    /// </summary>
    public override void MissionInit()
    {
        if (ModeInfo.GetSington().nowModeType == ModeTypes.LevelMode)
        {
            base.MissionInit();
            parkArea.gameObject.SetActive(false);
            for (int i = 0; i < view.Length; i++)
            {
                if (view[i] != null)
                {
                    view[i].SetActive(false);
                }
            }
            
            for(int i=0;i< peoplePositions.emptyGetInPosition.Count; i++)
            {
                peoplePositions.emptyGetInPosition[i].gameObject.SetActive(false);
            }
        }
    }

    public override void MissionStart()
    {
        // A start after an earlier run (a jump back) parks and releases from the first passenger
        // again.
        doOnce = true;
        peopleAllDown = false;
        nowindex = 0;
        //设置为重点任务
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        // CreatePeople uses this loader in both of its branches, so the loader must be set before
        // parking can succeed.
        peoplePrefabLoader = BusContainer.GetSington().peoplePrefabLoader.GetComponent<PeoplePrefabLoader>();
        base.MissionStart();
       
        

        // The park area is shown only from here on, and its success is what Update waits for.
        parkArea.gameObject.SetActive(true);
        for (int i = 0; i < view.Length; i++)
        {
            if (view[i] != null)
            {
                view[i].SetActive(true);
            }
        }

        
    }
    /// <summary>
    /// Unlike MissionStart, the resets here run after the base restart, and the empty get-in
    /// markers are hidden again.
    /// </summary>
    public override void MissionRestart()
    {
        base.MissionRestart();
        // A new run parks and releases from the first passenger again.
        doOnce = true;
        peopleAllDown = false;
        nowindex = 0;
        // Registered as a main target again; MissionComplete removes it.
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        for (int i = 0; i < peoplePositions.emptyGetInPosition.Count; i++)
        {
            peoplePositions.emptyGetInPosition[i].gameObject.SetActive(false);
        }
       
        
        peoplePrefabLoader = BusContainer.GetSington().peoplePrefabLoader.GetComponent<PeoplePrefabLoader>();

        parkArea.gameObject.SetActive(true);
        for (int i = 0; i < view.Length; i++)
        {
            if (view[i] != null)
            {
                view[i].SetActive(true);
            }
        }
        
    }
    public override void MissionClose()
    {
        base.MissionClose();
        parkArea.gameObject.SetActive(false);
    }
    public override void MissionDestroy()
    {
        base.MissionDestroy();
        // Released people are only deactivated when they reach their last waypoint, so they are
        // destroyed here.
        for (int i = 0; i < getOutList.Count;i++)
        {
            Destroy(getOutList[i].gameObject);
        }
    }
    /// <summary>
    /// obj is the parked object. People spawn 1 unit below it, and its BusRoadInfo gives their
    /// route.
    /// </summary>
    void ParkOK(GameObject obj)
    {
        // Puts the helicopter in its Land state and takes control away; Update and MissionComplete
        // give control back.
        CarParkGameRule.single.userCar.state  = Helicopter.HelicoperState.Land;
        CarParkGameRule.single.userCar.isCanUse = false;
        //无法释放火箭炮
        CarParkGameRule.single.decreaseTime     = false;
        //移动视野
        CarParkGameRule.single.ChangeCameraTo(cameraName, true);
        CarParkGameRule.single.followCamera.ChangeCameraByNameWithFade(cameraName, 0, 1);
        //运行倍速
        UITween.ShowTween("addtimescale",true);
        
        // Hover case: the ladder is shown and lowered in the callback passed to SetToPosition, not
        // straight away.
        if (!needLand)
        {
            //不需要着陆的情况
            CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().SetToPosition(parkArea.bestStopPosition, 
                1, () => {
                    CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.gameObject.SetActive(true);
                    CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.PlayDown();
                },false,1.5f);//停留时间
            // Records on the park area which kind of stop was made.
            parkArea.needLanded = false;
        }
        else {
            // Kinematic with zero velocity so physics does not move the car while it is snapped to
            // the stop point; both settings are undone right after the snap.
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = true;        
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity    = Vector3.zero;            

            // Moves the shared stop point down 6 units for the snap and back after it, so a later
            // landing lands at the same place.
            parkArea.bestStopPosition.position-=new Vector3(0,6,0);

            CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().SetToPosition(parkArea.bestStopPosition, 
                0,null,true,0, true);//坐下的时候不需要梯子,且屏幕停留时间为0，迅速停下
            parkArea.bestStopPosition.position+=new Vector3(0,6,0);

            parkArea.needLanded = true; 
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero ;
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic    = false;
                


        }
        //生成一堆需要下去的人
        CreatePeople(obj);
        //关闭人物LookAtCamera

        for(int i=0;i<getOutList.Count;i++)
        {
            getOutList[i].GetComponent<LookAtCamera>().enabled=false;
        }
        //把人藏到空中
        for(int i=0;i<getOutList.Count;i++)
        {
            // Lifts every person 10000 units so none is seen before its turn; each one is lowered
            // by the same amount when released.
            getOutList[i].gameObject.transform.position+=hightVctor3;
        }
        
        // Delay before the first person: 0.5 s, or 1.5 s when landing. With 3 people and a
        // landing, completion waits max(6.5, 1.5 + 3 × 1.5 = 6) = 6.5 s. With 5 people and no
        // landing it waits 0.5 + 7.5 = 8 s.
        float time = 0.5f;
        if(needLand)
        {
            time++;
        }
        //延迟0.5秒,先等摄像机到位，镜头切换后开始移动首位一名人物
         DOVirtual.DelayedCall(time, () => {
                // Cached so NextPeople can build the same route without obj.
                info = obj.GetComponent<BusRoadInfo>();
                // The route is the parked object's get-out points in order, followed by one random
                // get-off spot.
                List<Transform> getOutPositions = new List<Transform>();
                getOutPositions.AddRange(info.getOutList);
                getOutPositions.Add(peoplePositions.RandomGetOffPosition());
                getOutList[nowindex].gameObject.transform.position-=hightVctor3;
                // Placed 1 unit below the parked object, the same spot CreatePeople used.
                getOutList[nowindex].gameObject.transform.position = obj.transform.position - new Vector3(0, 1, 0);
                if (needLand)
                {
                    getOutList[nowindex].SetGroundPosition();
                }
                // Copied because nowindex advances before the walk ends; the callback must hide
                // this person and not whoever nowindex points to by then.
                int index = nowindex;
                getOutList[nowindex].WalkToTarget(getOutPositions, 4,()=> {  getOutList[index].gameObject.SetActive(false); });
                // Starts the chain: NextPeople releases the next person after nextPeopleTime and
                // schedules itself again.
                Invoke("NextPeople", nextPeopleTime);
            },true);
         // At least 6.5 s, and longer for more passengers, so the last one has walked for one
         // spacing before completion is allowed.
         DOVirtual.DelayedCall(Mathf.Max(6.5f, time + ReleasePeopleCount * nextPeopleTime), () => { peopleAllDown = true; }, true);
    }
    //下一个人
    void NextPeople()
    {
        nowindex++;
        // Each call releases one person in the same way as the first. Once nowindex reaches the
        // list count, nothing is scheduled and the chain stops.
        if (nowindex < getOutList.Count)
        {
            getOutList[nowindex].gameObject.transform.position -= hightVctor3;
            List<Transform> getOutPositions = new List<Transform>();
            getOutPositions.AddRange(info.getOutList);
            getOutPositions.Add(peoplePositions.RandomGetOffPosition());
            getOutList[nowindex].gameObject.transform.position = info.transform.position - new Vector3(0, 1, 0);
            if (needLand)
            {
                getOutList[nowindex].SetGroundPosition();
            }
            int index = nowindex;
            getOutList[nowindex].WalkToTarget(getOutPositions, 4,()=> { getOutList[index].gameObject.SetActive(false); });
            Invoke("NextPeople",nextPeopleTime);
        }
    }
    public override void GetExData()
    {
        base.GetExData();
        // Hands needLand and ReleasePeopleCount to RegisterValue under their field names.
        this.RegisterValue(needLand, "needLand");
        this.RegisterValue(ReleasePeopleCount,"ReleasePeopleCount");
    }
    /// <summary>
    /// Acts only while the node is active and parked. The first such frame starts ParkOK, and later
    /// frames return early until peopleAllDown is set, then finish.
    /// </summary>
    private void Update()
    {
        if (isActive && parkArea.succeed)
        {
            if (doOnce)
            {
                doOnce = false;
                ParkOK(parkArea.center.target.gameObject);
               //停机坪结束后cleab
               parkArea.gameObject.SetActive(false);
            }

            if (!peopleAllDown)
            {
                return;
            }
            // Only the hover case raises the ladder, because a landed stop never lowered it.
            if (!needLand)
            {
                CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.gameObject.SetActive(true);
                CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder.PlayUp();

            }
            
            CarParkGameRule.single.userCar.isCanUse = true;
            //可以释放火箭炮
            CarParkGameRule.single.decreaseTime = true;
            // Nothing clears isActive or parkArea.succeed in the default-mode branch, so
            // this call depends on the base MissionComplete to stop it from repeating on later
            // frames.
            MissionComplete();
        }
    }
    /// <summary>
    /// Builds ReleasePeopleCount people. It copies random bus passengers when there are any and
    /// uses random prefabs otherwise; every person starts idle at the parked object with its climb
    /// flag cleared.
    /// </summary>
    public void CreatePeople(GameObject obj)
    {
        getOutList.Clear();
        for (int i = 0; i < ReleasePeopleCount; i++)
        {
            GameObject go;
            // A passenger copy is activated if the original was inactive. It is added to
            // ClonePersons and has its road flag cleared as well.
            if(BusContainer.GetSington().inbusPersons.Count > 0)
            {
                go = Instantiate(BusContainer.GetSington().GetRandomInBusPerson().gameObject);
                if(!go.activeSelf)
                {
                    go.SetActive(true);
                }
                go.transform.position = obj.transform.position - new Vector3(0, 1, 0);
                go.transform.rotation = obj.transform.rotation;
                DancePeople danPeople =go.GetComponent<DancePeople>();
                peoplePrefabLoader.usedDancePeoplePrefabList.Remove(danPeople);
                BusContainer.GetSington().ClonePersons.Add(go);
                danPeople.SetGroundPosition();
                getOutList.Add(danPeople);
                danPeople.isClimpUp = false;
                danPeople.isCompleteRoad = false;
                danPeople.PlayIdle();
            }
            else
            {
                // Prefab path: the new object is not added to ClonePersons, and isCompleteRoad
                // keeps whatever value the prefab has.
                go = Instantiate(peoplePrefabLoader.RandomDancePeoplePrefab().gameObject);
                go.transform.position = obj.transform.position - new Vector3(0, 1, 0);

                go.transform.rotation = obj.transform.rotation;

                DancePeople danPeople = go.GetComponent<DancePeople>();
                danPeople.SetGroundPosition();
                getOutList.Add(danPeople);
                danPeople.isClimpUp = false;
                danPeople.PlayIdle();

                if(!go.activeSelf)
                {
                    go.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Reached from Update once everyone is down, or from the context menu. It undoes ParkOK's UI,
    /// camera and control changes, hides the area and views, then reports completion.
    /// </summary>
    [ContextMenu("MissionCompelet")]
    public override void MissionComplete()
    {
        UITween.HideTween("addtimescale", true);

        // The skip button's hide tween runs only when an object with that tag is found.
        GameObject tmp = GameObject.FindGameObjectWithTag("SkipButton");
        if(tmp)
        {
            UITween.HideTween("SkipButton", true);
        }
        CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
        //转视角回来
        CarParkGameRule.single.ChangeCameraBack();
        CarParkGameRule.single.userCar.isCanUse = true;
        parkArea.gameObject.SetActive(false);
        for (int i = 0; i < view.Length; i++)
        {
            if (view[i] != null)
            {
                view[i].SetActive(false);
            }
        }
        //先把复杂的东西disactive再执行其他的函数

        //全局变量需要改变


        CarParkGameRule.single.usehand = false;


        // The check compares integer values, so any mode whose number equals Mode.Default takes
        // the base path. Other modes mark the node done and inactive and report to the parent
        // career node.
        if((int)ModeInfo.GetSington().nowModeType == (int)Mode.Default )
        {
            base.MissionComplete();
        }
        else
        {
            isComplete = true;
            isActive = false;
            ParentCareerMission.CompleteCareerMission(this);
        }
    }
    /// <summary>
    /// Looks up CareerMissionNode on the immediate parent object and caches it; a null result is
    /// looked up again on the next access.
    /// </summary>
    public CareerMissionNode ParentCareerMission
    {
        get
        {
            if (parentCareerMission == null)
            {
                //经过测试，transform.parent是从直接父物体中的组件，因为我们需求是从再上一级中拿组件
                //所以应该在再上一级的物体上去获取
                parentCareerMission = this.gameObject.transform.parent.GetComponent<CareerMissionNode>();
            }
            return parentCareerMission;
        }
    }
}
