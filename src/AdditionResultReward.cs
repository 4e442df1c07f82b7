/*
 * Runs a result-panel reward offer with a normal side and a multiplied extra side. ShowInfo fills
 * both sides' detail rows and stores what the extra payout needs. DetectShowCondition decides
 * whether the extra side is offered and toggles the side tweens. Show plays the panel tweens and
 * schedules Finish itself when the offer is unavailable. GetAdditionReward pays the extra reward
 * after a delay, and Finish invokes the stored callback. DetectShowCondition must run before Show,
 * because Show reads the availability flag, which starts false.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using milaTor.Widget;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdditionResultReward : MonoBehaviour
{
    /// <summary>
    /// Set only by DetectShowCondition; while it is false, Show finishes the panel automatically.
    /// </summary>
    private bool isAvaliableNow = false;
    /// <summary>
    /// False pays a precomputed targetReward; true hands a pending reward to additionRewardResponse
    /// and later pays by multiplier.
    /// </summary>
    public bool showRewardNumberAnim = false;
    public string leftTweenId;
    public string rightTweenId;

    public List<GameObject> hideInNoAvaliableItems = new List<GameObject>();
    public UITweenList tweenList;


    public int targetReward = 0;
    public bool onlyAvalibleInAdReady = true;
    public float noAavaliableAutoFinishInDelay = 1f;

    public int additionMulti = 1;
    

    public RewardResponses additionRewardResponse;

    private Action finishCallback;

    public List<ResultInfoDetail> normalInfoDetail  = new List<ResultInfoDetail>();
    public List<ResultInfoDetail> additionRewardInfoDetail = new List<ResultInfoDetail>();

    public ResultInfoDetail normalTotalInfoDetail;
    public ResultInfoDetail additionRewardTotalInfoDetail;
   

    public void ShowInfo(ResultInfoDetailType infoType, int countValue, int ratioValue)
    {
        // Only the fixed mode shows the extra side at additionMulti+1 times the values:
        // additionMulti 2 gives 3, while animated mode shows 1.
        int multipleForReward = showRewardNumberAnim ? 1 : additionMulti+1;  

        if (infoType== ResultInfoDetailType.TotalReward)
        {
            normalTotalInfoDetail.ShowInfo(countValue, ratioValue, 1);
            additionRewardTotalInfoDetail.ShowInfo(countValue, ratioValue, multipleForReward);

            if (!showRewardNumberAnim)
            {
                // With count 10, ratio 5 and additionMulti 2, targetReward is 100.
                targetReward = countValue * ratioValue * additionMulti;
            }
            else
            {
                additionRewardResponse.pendingReward = countValue * ratioValue;
            }
        }
        else
        {
            ResultInfoDetail.ShowInfo(normalInfoDetail, infoType, countValue, ratioValue,1 );
            ResultInfoDetail.ShowInfo(additionRewardInfoDetail, infoType, countValue, ratioValue, multipleForReward);
        }
    }

    public void Show(Action callback)
    {
        finishCallback = callback;
        var delay = tweenList.ShowTweens();
        if (!isAvaliableNow)
        {
            // Only the unavailable case finishes here; otherwise Finish has to be called by
            // whatever handles the player's choice.
            Finish(delay + noAavaliableAutoFinishInDelay);
        }
    }
    public void DetectShowCondition()
    {
        isAvaliableNow = !onlyAvalibleInAdReady
            || SDKManager.Instance().IsRewardAdReady();

        if (isAvaliableNow)
        {
            ShowBothSide();
        }
        else
        {
            // Without the offer only the left side is shown, switched at once because withoutTween
            // is set.
            ShowSingleSide(true, true, 0);
        }

        UnlockTypePanel.ToggleOjectActive(hideInNoAvaliableItems, isAvaliableNow);

    }

    public void ShowBothSide()
    {
        UITween.SetTweenShow(new string[] { leftTweenId, rightTweenId });
    }

    public void ShowLeftSide(float delayTime)
    {
        ShowSingleSide(true, false, delayTime);
    }

    public void ShowRightSide(float delayTime)
    {
        ShowSingleSide(false, false, delayTime);
    }

    public void ShowSingleSide(bool isLeft,bool withoutTween,  float delayTime)
    {
        DOVirtual.DelayedCall(delayTime, () =>
        {
            // The last flag is set for the side being hidden, and for the shown side too when
            // withoutTween is true.
            UITween.ToggleToState(leftTweenId, isLeft, isLeft, isLeft == false || withoutTween);
            UITween.ToggleToState(rightTweenId, isLeft == false, isLeft == false, isLeft || withoutTween);
        });
    }
    public void GetAdditionReward(float delayTime)
    {
        if (!showRewardNumberAnim)
        {
            DOVirtual.DelayedCall(delayTime, () =>
            {
                additionRewardResponse.CoinReward(targetReward);
            });
        }
        else
        {
            DOVirtual.DelayedCall(delayTime, () =>
            {
                // In animated mode the multiplier is passed instead of targetReward, which is not
                // computed in this mode; it multiplies the reward ShowInfo handed on.
                additionRewardResponse.CoinReward_AdditionMulti(additionMulti);
            });
        }
        
   
    }
    
    public void Finish(float delayTime)
    {
        // The sound plays immediately; only the callback waits for the delay.
        MasterAudio.PlaySound("GetReward");
        Debug.Log(typeof(AdditionResultReward).Name+" : "+this.gameObject.name+" Finish With Delay :"+delayTime, this.gameObject);
        // The true argument makes the delay ignore Time.timeScale, so the callback still fires
        // while the game is paused.
        DOVirtual.DelayedCall(delayTime, () =>
        {
            if (finishCallback != null)
                finishCallback();
        },true);
    }



}
