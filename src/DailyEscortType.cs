/// <summary>
/// Daily escort kinds (PlayerDailyEscortsResp daily_escorts[].type, CfgDailyEscort.type):
/// EscortManager treats type 1 as the common escort.
/// </summary>
public enum DailyEscortType
{
    common = 1,
    information = 2
}
