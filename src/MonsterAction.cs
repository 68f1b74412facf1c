/// <summary>
/// Monster states in MapRefreshObjResp.status.
/// </summary>
public enum MonsterAction
{
    dead = 1,
}
