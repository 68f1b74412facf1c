/// <summary>
/// State of a VIP level reward (VipRewardInfo.state).
/// </summary>
public enum VipStatue
{
    VIP_AWAR_AVAILABLE = 1,
}
