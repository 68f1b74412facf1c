/// <summary>Function ids of the two daily escorts (EscortManagerRefreshRedPoint checks 99 and 100).</summary>
public enum OwnFunction
{
    day_escort_common = 99,
    day_escort_info = 100
}
