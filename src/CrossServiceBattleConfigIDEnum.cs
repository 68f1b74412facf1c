/// <summary>Row id of the cross-server battle config.</summary>
public static class CrossServiceBattleConfigIDEnum
{
    public const int ConfigID = 1;
}
