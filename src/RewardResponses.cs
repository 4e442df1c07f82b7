using UnityEngine;

// Pays the coins of a result panel.
public class RewardResponses : MonoBehaviour
{
	// The run's reward waiting to be multiplied, set by AdditionResultReward.ShowInfo in animated mode.
	public int pendingReward;

	public void CoinReward (int amount)
	{
		Main.EarnMoney (amount, true, false);
	}

	// Earns the pending reward times multi once; the pending reward is then spent.
	public void CoinReward_AdditionMulti (int multi)
	{
		Main.EarnMoney (pendingReward * multi, true, false);
		pendingReward = 0;
	}
}
