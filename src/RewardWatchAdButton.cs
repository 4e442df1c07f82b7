using System;
using UnityEngine;

// Button that offers a rewarded ad. Its owner starts the ad in availableActionButton and pays the
// reward in finishWatchAdAction, which SDKManager calls when the ad has been watched.
public class RewardWatchAdButton : MonoBehaviour
{
	public Action<RewardWatchAdButton> availableActionButton;
	public Action finishWatchAdAction;

	// The button's click: while an ad is ready, its owner is asked to play it.
	public void OnClick ()
	{
		if (availableActionButton != null && SDKManager.Instance ().IsRewardAdReady ()) {
			availableActionButton (this);
		}
	}
}
