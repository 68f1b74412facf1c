/// <summary>New-activity index of the recharge-for-day activity.</summary>
public enum ActiveType
{
    RechargeForDay = 1
}
