namespace NetProtocol
{
    /// <summary>Types of new recharge/consume activities.</summary>
    public enum ActType
    {
        DailyRechargeType = 1,
        CumulativeRechargeType = 2
    }
}
