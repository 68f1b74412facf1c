/// <summary>Status of a cumulative recharge/consume reward: 1 can be claimed, 2 claimed (as AccumulativeActItem reads it).</summary>
public enum ActState
{
    Reward = 1
}
