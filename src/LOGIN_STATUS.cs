/// <summary>
/// Login status of another player (MemberInfo.status: 0 offline, 1 online).
/// </summary>
public static class LOGIN_STATUS
{
    public const byte offline = 0;
}
