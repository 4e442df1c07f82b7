/*
 * Skips the mission point whose name contains "Running". After a camera fade it completes that
 * point by its MissionNumber (1 is a ladder task, 2 is a release task), then clears its people and
 * raises the ladder.
 */
using System.Collections.Generic;
using UnityEngine;

public class skipButton : MonoBehaviour {

    public GameObject TargetMissionPoint;
    public GameObject[] MissionPoints;

    public void OnSkipMission()
    {
        // The search runs again on each press, so the current running point is found.
        MissionPoints = GameObject.FindGameObjectsWithTag("MissionPoint");

        for(int i=0;i<MissionPoints.Length;i++)
        {
            if(MissionPoints[i].name.Contains("Running"))
            {
                TargetMissionPoint = MissionPoints[i];
                if(TargetMissionPoint==null)
                {
                    Debug.LogError("targetmission is null");
                }
                // The MissionNumber value picks which task component is completed.
                if(TargetMissionPoint.GetComponent<MissionNumber>().i==1)
                {
                    CarParkGameRule.single.followCamera.ChangeCameraByNameWithFade(CarParkGameRule.single.cameraList[CarParkGameRule.single.nowCameraIndex], 1.5f, 0);
					TargetMissionPoint.GetComponent<Task_LadderNode>().MissionComplete();
                    ClearPeople();
                }
                else if(TargetMissionPoint.GetComponent<MissionNumber>().i==2)
                {
                    CarParkGameRule.single.followCamera.ChangeCameraByNameWithFade(CarParkGameRule.single.cameraList[CarParkGameRule.single.nowCameraIndex], 1.5f, 0);
					TargetMissionPoint.GetComponent<Task_ReleasePeopleNode>().MissionComplete();
                    ClearPeople();
                }
                else
                {
                    Debug.LogError("Missoin is not current");
                }
                // Runs even when the number is unknown, and the return ensures that at most one
                // point is skipped per press.
                milaTor.Widget.UITween.HideTween("SkipButton", true);
                return;
            }
        }

    }

    /// <summary>
    /// After a skip no one else comes out, the skipped task's people vanish and the ladder goes up.
    /// </summary>
    private void ClearPeople()
    {
        // Cancels pending NextPeople invokes, so no more people spawn.
        TargetMissionPoint.GetComponent<MissionNode>().CancelInvoke("NextPeople");
        Task_LadderNode ladderNode = TargetMissionPoint.GetComponent<Task_LadderNode>();
        // A ladder task uses its in-list; otherwise the release node's out-list is used.
        List<DancePeople> people = ladderNode != null ? ladderNode.getInList : TargetMissionPoint.GetComponent<Task_ReleasePeopleNode>().getOutList;
        for (int i = 0; i < people.Count; i++)
        {
            people[i].walkToTarget = false;
            people[i].gameObject.SetActive(false);
        }
        // Stops the move to the pad where it is, so its callback lowers no ladder later.
        CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().SetToPosition(CarParkGameRule.single.userCar.transform, 0f, null, false, 0f, true);
        HelicopterLadder ladder = CarParkGameRule.single.userCar.GetComponent<HelicopterCtrl>().ladder;
        // PlayUp runs only when the ladder is active.
        if (ladder.gameObject.activeSelf)
            ladder.PlayUp();
    }
}
