/// <summary>
/// PlayerReliveReq.relive_type: 1 revives in place, 2 in the town's safe area.
/// </summary>
public enum ReliveType
{
    ChengZhen = 2,
}
