using UnityEngine;

// The bonus for the player's first real-money purchase, granted once (kept in PlayerPrefs).
public class FirstPurchaseSingleton
{
	static FirstPurchaseSingleton sington;

	public static FirstPurchaseSingleton instance {
		get {
			if (sington == null) {
				sington = new FirstPurchaseSingleton ();
			}
			return sington;
		}
	}

	// Coins of the first-purchase bonus.
	public int rewardCoin = 1000;

	public void GetFirstPurchaseReward ()
	{
		if (PlayerPrefs.GetInt ("FirstPurchaseRewarded", 0) == 1) {
			return;
		}
		PlayerPrefs.SetInt ("FirstPurchaseRewarded", 1);
		Main.EarnMoney (rewardCoin, true, false);
	}
}
