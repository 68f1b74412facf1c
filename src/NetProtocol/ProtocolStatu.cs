namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum ProtocolStatu
    {
        C_DAILY_OFFER_TAKS_REWARD = 42018,
        C_TASK_LIST = 42000,
        S_DAILY_LIST = 42014,
        S_DAILY_OFFER_INFO = 42016,
        S_TASK_LIST = 42000,
    }
}
