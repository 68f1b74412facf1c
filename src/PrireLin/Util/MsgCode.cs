namespace PrireLin.Util
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum MsgCode
    {
        ACCOUNT_CREATE_ROLE_REQ = 10001,
        ACCOUNT_ENTER_REQ = 10004,
        ACCOUNT_ENTER_RESP = 10004,
        ACCOUNT_LOGIN_REQ = 10000,
        ACCOUNT_LOGIN_RESP = 10000,
        ACCOUNT_QUICK_ENTER_REQ = 10005,
        CHANGEROLE_REQ = 10007,
        CHANGEROLE_RESP = 10007,
    }
}
