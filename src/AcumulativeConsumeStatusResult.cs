/// <summary>State of an accumulative consume/recharge reward.</summary>
public enum AcumulativeConsumeStatusResult
{
    UNFINISHED = 0,
    FINISH = 1,
    GET_REWARD = 2
}
