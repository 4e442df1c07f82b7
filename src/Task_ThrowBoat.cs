/*
 * Mission node where waiting people stand at random get-in spots and the player parks on an area
 * to drop goods. Start and restart spawn the people, and Update checks parkArea.succeed each
 * frame. On success, ParkOK runs once per run: it switches the camera, tweens the car onto the
 * stop point over 1 s and levels it. When the tween ends, the Throw coroutine drops goodNumber
 * goods, here always 1, and MissionComplete is invoked goodNumber seconds later. Completion goes
 * to the base class in default mode and to the parent CareerMissionNode otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


//扔船节点

public class Task_ThrowBoat: MissionNode
{

    /// <summary>
    /// ParkOK's camera switch uses this camera name.
    /// </summary>
    [Header("------------------------------------------------------------------------------------------------")]
    [Header("摄像机名字",order = 1)]
    public string cameraName = "Camera_Ladder";

    /// <summary>
    /// Number of waiting people. MissionInit in level mode and MissionRestart redraw it with
    /// integer Random.Range(1, 5), which gives 1 to 4.
    /// </summary>
    [Range(1,5)]
    private int waitPeopleCount = 1;
    /// <summary>
    /// One of these prefabs is picked at random for each drop.
    /// </summary>
    public GameObject[] goodPrefab;
    /// <summary>
    /// People spawned by CreatePeople, destroyed by MissionDestroy.
    /// </summary>
    public List<DancePeople> getInList = new List<DancePeople>();
    public ParkArea parkArea;
    /// <summary>
    /// Goods dropped by Throw, destroyed by MissionDestroy.
    /// </summary>
    public List<GameObject> dropGoods = new List<GameObject>();

    //当前空余的上车位置
    public PeoplePositions peoplePositions;
    int nowindex;
    private bool doOnce = true;
    PeoplePrefabLoader peoplePrefabLoader;
    CarParkGameRule carParkGameRule;

    public GameObject[] view;

    private CareerMissionNode parentCareerMission;
    //等待接人的过度时间
    float nextPeopleTime = 1.5f;

    /// <summary>
    /// Goods left to drop; set to 1 on init, start and restart and counted down by Throw.
    /// </summary>
    private int goodNumber = 1;


    /// <summary>
    /// Runs only in level mode. It resets the good count, draws a people count, and hides the area,
    /// the views and the empty get-in markers.
    /// </summary>
    public override void MissionInit()
    {
        if (ModeInfo.GetSington().nowModeType == ModeTypes.LevelMode)
        {
            base.MissionInit();
            goodNumber = 1;
            waitPeopleCount = Random.Range(1, 5);
            parkArea.gameObject.SetActive(false);
            for (int i = 0; i < view.Length; i++)
            {
                if (view[i] != null)
                {
                    view[i].SetActive(false);
                }
            }
            for (int i = 0; i < peoplePositions.emptyGetInPosition.Count; i++)
            {
                peoplePositions.emptyGetInPosition[i].gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// The people count is not redrawn here. CreatePeople uses the value from the last level-mode
    /// init or restart, or 1 if neither has run.
    /// </summary>
    public override void MissionStart()
    {
        // A start after an earlier run (a jump back) parks and drops again.
        doOnce = true;
        goodNumber = 1;
        //设置为重点任务
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        peoplePrefabLoader = BusContainer.GetSington().peoplePrefabLoader.GetComponent<PeoplePrefabLoader>();
        base.MissionStart();



        parkArea.gameObject.SetActive(true);
        for (int i = 0; i < view.Length; i++)
        {
            if (view[i] != null)
            {
                view[i].SetActive(true);
            }
        }
        CreatePeople();
    }

    /// <summary>
    /// Unlike a start, a restart draws a new people count before CreatePeople and hides the empty
    /// get-in markers again.
    /// </summary>
    public override void MissionRestart()
    {
        base.MissionRestart();
        // A new run parks again.
        doOnce = true;
        goodNumber = 1;
        waitPeopleCount = Random.Range(1, 5);
        for (int i = 0; i < peoplePositions.emptyGetInPosition.Count; i++)
        {
            peoplePositions.emptyGetInPosition[i].gameObject.SetActive(false);
        }
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        peoplePrefabLoader = BusContainer.GetSington().peoplePrefabLoader.GetComponent<PeoplePrefabLoader>();



        parkArea.gameObject.SetActive(true);
        for (int i = 0; i < view.Length; i++)
        {
            if (view[i] != null)
            {
                view[i].SetActive(true);
            }
        }
        CreatePeople();
    }
    public override void MissionClose()
    {
        base.MissionClose();
        parkArea.gameObject.SetActive(false);

    }
    /// <summary>
    /// Destroys the spawned people and the goods Throw has recorded so far.
    /// </summary>
    public override void MissionDestroy()
    {
        base.MissionDestroy();
        for (int i = 0; i < getInList.Count; i++)
        {
            Destroy(getInList[i].gameObject);
        }
        for (int i = 0; i < dropGoods.Count; i++)
        {
            Destroy(dropGoods[i].gameObject);
        }
    }

    //生成自己需要等待的人
    public void CreatePeople()
    {

        // Each new person takes the position and rotation of a get-in spot chosen by
        // RandomGetInPosition.
        getInList.Clear();
        for (int i = 0; i < waitPeopleCount; i++)
        {

            GameObject go = Instantiate(peoplePrefabLoader.RandomDancePeoplePrefab().gameObject);
            Transform trans = peoplePositions.RandomGetInPosition();
            go.transform.position = trans.position;
            go.transform.rotation = trans.rotation;

            getInList.Add(go.GetComponent<DancePeople>());
        }
    }
    /// <summary>
    /// Takes control away and stops the time decrease; ChangePosisionOver gives both back.
    /// </summary>
    void ParkOK(GameObject obj)
    {
        CarParkGameRule.single.userCar.isCanUse = false;
        //无法释放火箭炮
        CarParkGameRule.single.decreaseTime = false;
        //移动视野
        CarParkGameRule.single.ChangeCameraTo(cameraName, true);
        //关闭人物LookAtCamera
        for (int i = 0; i < getInList.Count; i++)
        {
            getInList[i].GetComponent<LookAtCamera>().enabled = false;
        }



        // JustBody runs in the same frame, so the car is levelled at once while the 1 s move is
        // still under way.
        ChangePosision();
        JustBody();

    }

    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue(waitPeopleCount, "waitPeopleCount");
    }



    /// <summary>
    /// Only the first frame after a successful park does anything. doOnce then stays false until
    /// the next start or restart.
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


        }

    }
    /// <summary>
    /// Zeroes the body's local rotation and offset and the car's own local rotation, leaving the
    /// car level.
    /// </summary>
    public void JustBody()
    {
        CarParkGameRule.single.userCar.gameObject.GetComponent<Helicopter>().body.transform.localEulerAngles = new Vector3(0, 0, 0);
        CarParkGameRule.single.userCar.gameObject.GetComponent<Helicopter>().body.transform.localPosition = new Vector3(0, 0, 0);
        CarParkGameRule.single.userCar.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    public void ChangePosision()
    {
        // The car's velocity is zeroed in the same frame the 1 s tween starts, and
        // ChangePosisionOver runs when the tween completes.
        CarParkGameRule.single.userCar.gameObject.transform.DOLocalMove(parkArea.bestStopPosition.position, 1).OnComplete
            (   ChangePosisionOver);
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

    }
    public void ChangePosisionOver()
    {
        // Control comes back as soon as the move ends, while the goods are still dropping.
        StartCoroutine(Throw());
        CarParkGameRule.single.userCar.isCanUse = true;
        //可以释放火箭炮
        CarParkGameRule.single.decreaseTime = true;
        // StartCoroutine has already run Throw up to its first wait, but goodNumber only drops
        // after that wait. So this reads 1, and completion comes 1 s later, as the single drop's
        // wait ends.
        Invoke("MissionComplete", goodNumber * 1);
    }

    /// <summary>
    /// Drops one good at the car's position every second until goodNumber reaches 0. Each good is
    /// added to dropGoods only after its one-second wait.
    /// </summary>
    IEnumerator Throw()
    {
        //开始掉落物品
        while(goodNumber > 0)
        {
            GameObject _good = Instantiate(goodPrefab[Random.Range(0, goodPrefab.Length)]);
            _good.transform.position = CarParkGameRule.single.userCar.gameObject.transform.position;
            yield return new WaitForSeconds(1f);
            goodNumber--;
            dropGoods.Add(_good);
        }
        yield return null;
    }
    /// <summary>
    /// Reached by the Invoke in ChangePosisionOver or from the context menu. It removes the main
    /// target, turns the camera back, hides the area and views, then reports completion.
    /// </summary>
    [ContextMenu("CompleteMisson")]
    public override void MissionComplete()
    {

        //先把复杂的东西disactive再执行其他的函数
        CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);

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


        // The check compares integer values. The non-default path also turns off the waiting
        // people's LookAtCamera before reporting to the parent career node.
        if ((int)ModeInfo.GetSington().nowModeType == (int)Mode.Default)
        {
            base.MissionComplete();
        }
        else
        {
            for (int i = 0; i < getInList.Count; i++)
            {
                getInList[i].GetComponent<LookAtCamera>().enabled = false;
            }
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
