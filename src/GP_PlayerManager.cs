/// <summary>
/// Function ids (function-open table) used with PlayerManager.CheckOwnFunction / GetFmOpenLv.
/// </summary>
public static class GP_PlayerManager
{
    public enum Func
    {
        /// <summary>The PK-king activity; DungeonsManager checks the same id (84) before it.</summary>
        KingPK = 84,
    }
}
