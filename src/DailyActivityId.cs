/// <summary>
/// Daily activity ids (CfgDailyActivity.id) by name: the PK scene is the PK King activity,
/// EscortManager.DailyActivityType.KingOfPK.
/// </summary>
public static class DailyActivityId
{
    public const int PK_SCENE = (int)EscortManager.DailyActivityType.KingOfPK;
}
