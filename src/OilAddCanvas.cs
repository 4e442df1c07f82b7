/*
 * Refill dialog for the current mode's oil. Start hooks the rewarded-ad button, sets the masks and
 * buttons from the purchase state, and shows the ad reward percentage and the price. Each frame it
 * redraws the timers and the rounded oil bar. A rewarded ad adds watchAdAwardPesent through
 * WatchADsdPlayerLife. A purchase either marks the mode's oil as bought for good or saves a
 * 24-hour end time, depending on usdBuyOilRewardType, and then adds MaxOil. Both close paths set
 * postOnBuyOil; OnClose destroys the dialog and OnGarage loads the garage.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class OilAddCanvas : SDKComponent
{
    /// <summary>
    /// A percentage: the default 50 is shown as "50%" and passed to WatchADsdPlayerLife.
    /// </summary>
    public float watchAdAwardPesent = 50;

    public enum UsdBuyOilRewardType
    {
        FullOilForever, FullOilForSomeTime
    }

    public RewardWatchAdButton WatchReward;
    public GameObject watchADsMask;
    public GameObject buyButtonMask;
    public GameObject buyButton;
    public GameObject waitBuyButton;

    /// <summary>
    /// 24小时之内可以购买的剩余时间
    /// </summary>
    public Text remainTime_24Hour;
    /// <summary>
    /// 一枚油可以使用的剩余时间
    /// </summary>
    public Text remainTime_OneLife;

    //广告恢复的油量所占的百分比
    public Text watchAdAwardPesentText;

    //显示当前状态的绿色进度条
    public List<PropertyDisplayer> oilStates = new List<PropertyDisplayer>();

    public GameObject garageButton;

    public Text realMoneyText;

    public string oilbuykey = "gas_0.99";

    /// <summary>
    /// Chooses which branch BuySucceeded takes, and whether waitBuyButton shows before a purchase.
    /// </summary>
    public UsdBuyOilRewardType usdBuyOilRewardType;

    public bool isBuyOilRewardForEverOil()
    {
        return usdBuyOilRewardType == UsdBuyOilRewardType.FullOilForever;
    }

    void Start()
    {
        if (WatchReward != null)
        {
            WatchReward.finishWatchAdAction = SuccessWatchADs;
            WatchReward.availableActionButton = OnClickWatchVideo;
        }
        CheckBuyState();
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
        StartFreshData();
    }

    /// <summary>
    /// 初始化显示
    /// </summary>
    public void StartFreshData()
    {
        watchAdAwardPesentText.text = watchAdAwardPesent.ToString() + "%";  //观看视频的回复百分数

        // Start replaces the inspector key with the current mode's oil purchase key.
        oilbuykey = ModeInfo.GetSington().nowModeData.oilData.usdBuyKey;

        realMoneyText.text = UnlockTypePanel.GetUsdPriceString(ModeInfo.GetSington().nowModeData.oilData.usdBuyPrice);
    }

    /// <summary>
    /// 检查购买状态
    /// </summary>
    public void CheckBuyState()
    {
        // Once the permanent purchase is saved, the waiting button and both masks are shown.
        if (ModeInfo.GetSington().nowModeData.oilData.usdBought)
        {
            waitBuyButton.SetActive(true);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(true);
        }
        else
        {
            // Not yet bought: waitBuyButton shows only for the time-limited reward, the purchase
            // mask is lifted, and the ad mask shows only while the tank is full.
            if (isBuyOilRewardForEverOil())
            {
                waitBuyButton.SetActive(false);
            }
            else
            {
                waitBuyButton.SetActive(true);
            }           
            buyButtonMask.SetActive(false);
            watchADsMask.SetActive(OilAdder.GetSington().OilIsFull());
        }
        //如果当前的场景是不自动恢复油量的场景，那么就现实进入车库的按钮
        if (Application.loadedLevelName == OilAdder.GetSington().dontUpdataOilScene)
        {
            garageButton.SetActive(true);
        }
        else
        {
            garageButton.SetActive(false);
        }
    }

    public void Update()
    {
        FreshTime();

        float _oilPesent = OilAdder.GetSington().OilPesent();

        // Like the gauge panel, the rounded percentage (0–100) becomes a 0–1 fraction.
        PropertyDisplayer.Fill(oilStates, Mathf.RoundToInt(_oilPesent) / 100f);
    }

    /// <summary>
    /// 刷新时间显示
    /// </summary>
    public void FreshTime()
    {
        // When the tank is full, the refill timer shows 0 instead of remainAddoilTime.
        if (!OilAdder.GetSington().OilIsFull())
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        else
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, 0);
        }
        OilAdder.GetSington().SetTime(remainTime_24Hour, OilAdder.GetSington().remainTime_someTime);
    }

    public void OnRealMoneyBuy()
    {
        Debug.Log("---->>" + ModeInfo.GetSington().nowModeData.oilData.usdBuyKey);
        SDKManager.Instance().BillItem(this, oilbuykey);
    }

    public override void BuySucceeded()
    {
        // FullOilForever saves usdBought on the current mode's OilData under its oilName key.
        // FullOilForSomeTime instead writes a flag and an end time under key names that OilAdder
        // provides.
        if (usdBuyOilRewardType == UsdBuyOilRewardType.FullOilForever)
        {
            ModeInfo.GetSington().nowModeData.oilData.usdBought = true; 
        }
        else if (usdBuyOilRewardType == UsdBuyOilRewardType.FullOilForSomeTime)
        {
            PlayerPrefs.SetInt(OilAdder.GetSington().fullOilForSomeTimeFlag, 1);
            // The end time, 24 hours on, is stored as seconds: day-of-year × 86400 plus the seconds
            // so far today. For example, bought on day 10 at 01:00 it gives 954000. The count resets
            // when the year changes.
            PlayerPrefs.SetString(OilAdder.GetSington().fullOil_SomeTime,
                          (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + 24 * 3600).ToString());
        }
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        // Both reward types then add MaxOil from the user data, through the same call the ad
        // reward uses.
        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime(); //关闭广告
        OilAdder.GetSington().showADsFlag = true;

        OnClose();
    }

    void SuccessWatchADs()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
        OilAdder.GetSington().showADsFlag = true;

        OnClose();
    }

    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void OnClose()
    {
        // OnClose and OnGarage both set postOnBuyOil before leaving the dialog.
        OilAdder.GetSington().postOnBuyOil = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// 进入车库的按钮
    /// </summary>
    public void OnGarage()
    {
        OilAdder.GetSington().postOnBuyOil = true;
        // Goes to Garage through the Loading scene.
        Loading.LoadScene("Garage", "Loading");
    }
}
