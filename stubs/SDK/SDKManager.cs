// Stands in for the ad and billing services (ad network and app store); a plain stand-in written
// from its callers: ads are ready and finish at once, and the store answers unpaid.
using UnityEngine;

public class SDKManager
{
	static SDKManager sington;

	// Test hook: while a test sets this true, the store answers every bill as paid. Nothing in the
	// game or the host sets it.
	public static bool paidForTests = false;

	// Test hook: while a test sets this true, no rewarded ad is loaded (as on a device offline).
	public static bool noRewardAdForTests = false;

	public static SDKManager Instance()
	{
		if (sington == null)
		{
			sington = new SDKManager();
		}
		return sington;
	}

	// The Close calls turn the ads off for good, so the switches are kept in PlayerPrefs.
	public bool isAdmobInterstitialOpen { get { return PlayerPrefs.GetInt("SDK_InterstitialClosed", 0) == 0; } }

	public bool IsRewardAdReady()
	{
		return !noRewardAdForTests;
	}

	// The ad is watched to the end at once, and the button is told.
	public void WatchRewardAd(RewardWatchAdButton button)
	{
		if (button.finishWatchAdAction != null)
		{
			button.finishWatchAdAction();
		}
	}

	public void BillItem(SDKComponent buyer, string productId)
	{
		if (paidForTests)
		{
			buyer.BuySucceeded();
		}
	}

	public void CloseAdMobeInterstitialAllTheTime()
	{
		PlayerPrefs.SetInt("SDK_InterstitialClosed", 1);
	}

	public void CloseAdMobeBannerAllTheTime()
	{
		PlayerPrefs.SetInt("SDK_BannerClosed", 1);
	}

	public void CloseHouseAdAllTheTime()
	{
		PlayerPrefs.SetInt("SDK_HouseAdClosed", 1);
	}
}
