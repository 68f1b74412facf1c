/// <summary>
/// State of one reward of a timed activity (p_state / status): 0 not reached, 1 can be claimed,
/// 2 claimed (BangHuiActHelpItem, AccumulativeActItem).
/// </summary>
public enum TimeActivityUnitState
{
    Efficacious = 1
}
