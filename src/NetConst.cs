/// <summary>
/// Constants of the login messages: AccountLoginReq.login_type.
/// </summary>
public static class NetConst
{
    public enum LoginType
    {
        SDK = 1,
    }
}
