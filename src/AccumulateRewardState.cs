/// <summary>Status of an accumulation reward (NewActivityReward.status): 1 can be claimed, 2 claimed (AccumulativeActItem).</summary>
public enum AccumulateRewardState
{
    HasChance = 1
}
