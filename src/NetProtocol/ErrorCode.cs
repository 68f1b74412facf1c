namespace NetProtocol
{
    /// <summary>
    /// Result codes of the game-server login (AccountLoginResp.result, AccountEnterResp.code).
    /// NO_ROLE, ROLE_RIGHT and NEW_ROLE are the enter codes LoginView keeps loading for (101-103,
    /// in the order GameState lists them); the codes that send the player back to the login view
    /// are shown as LOGIN_OPER_HINT_&lt;code&gt;.
    /// </summary>
    public enum ErrorCode
    {
        SUCCESS = 0,
        ERR_SUCCEED = 0,
        PLATFORM_INVALID = 1,
        AGENT_INVALID = 2,
        LOGIN_FAILED = 3,
        IN_UPDATING = 4,
        BLACK_VERSION = 5,
        MAINTENANCE = 6,
        NO_ROLE = 101,
        ROLE_RIGHT = 102,
        NEW_ROLE = 103,
    }
}
