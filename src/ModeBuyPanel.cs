/*
 * Unlocks a mode through either a paid item or a rewarded ad. Start wires the buy button and the
 * ad button callbacks and shows the price. After 0.5 s, DelayStart fills a placeholder in the
 * unlock text. The ad reward and BuySucceeded both set the mode's saved unlock flag, hide the
 * panel and refresh the linked FreeModeLockInfo. The purchase path also closes interstitials and
 * fires buySucceedEvent.
 */
using UnityEngine;

using System;

using UnityEngine.UI;
using UnityEngine.Events;

using milaTor.Widget;


public class ModeBuyPanel : SDKComponent
{
    public ModeTypes modeType = ModeTypes.FreeMode1;

    public Text priceText;
    public Button usdBuyButton;

    public Text FreeModeUnlockWay1Text;
    public Text FreeModeUnlockTargetText;
    
    public UnityEvent buySucceedEvent;

    public FreeModeLockInfo M_FreeModeLockInfo;

    public string freemodekey = "freeflight_0.99";

    void Start()
    {
        usdBuyButton.onClick.AddListener(OnRealMoneyBuy);
        FreshInfo();
        Invoke("DelayStart", 0.5f);
        watchadButton.availableActionButton = OnClickWatchVideo;
        watchadButton.finishWatchAdAction = watchevent;
    }


    //观看视频的按钮
    public RewardWatchAdButton watchadButton;
    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }


    void watchevent()
    {
        ModeInfo.GetSington().GetModeData(modeType).unlock= true;
        HideFreePanel();
        M_FreeModeLockInfo.SetTipShow();

    }

    public void DelayStart()
    {
        if (FreeModeUnlockWay1Text != null && FreeModeUnlockTargetText != null)
        {
            // Replaces every "__" with the target text. For example, "Reach __ stars" with a
            // target of "36" becomes "Reach 36 stars".
            FreeModeUnlockWay1Text.text = FreeModeUnlockWay1Text.text.Replace("__", FreeModeUnlockTargetText.text);
        }
    }

    public void FreshInfo()
    {
        // The price comes from the ModeItem matching modeType, so it reflects the mode asset
        // rather than anything set on this panel.
        priceText.text = UnlockTypePanel.GetUsdPriceString(ModeInfo.GetSington().GetModeData(modeType).usdPrice);
    }

    public void HideFreePanel()
    {
        Debug.Log("HideFreePanel");

        UITween.HideTween("FreeModePanel", true);
    }

    public void OnRealMoneyBuy()
    {
        Debug.Log("---->>>" + ModeInfo.GetSington().GetModeData(modeType).usdBuyKey);
        // The item requested is the freemodekey field; the line above only logs the key from the
        // mode data.
        SDKManager.Instance().BillItem(this, freemodekey);

    }

    public override void BuySucceeded()
    {
        // The unlock property writes PlayerPrefs at once, so the unlock persists after the game is
        // closed.
        ModeInfo.GetSington().GetModeData(modeType).unlock = true;
        HideFreePanel();
        FreshInfo();
        M_FreeModeLockInfo.SetTipShow();
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime(); //关闭广告
        if (buySucceedEvent != null)
        {
            buySucceedEvent.Invoke();
        }
    }
}
