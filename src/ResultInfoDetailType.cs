// The lines of the result panel: what a run counts, and the total reward.
public enum ResultInfoDetailType
{
	Rescue,
	Time,
	TotalReward
}
