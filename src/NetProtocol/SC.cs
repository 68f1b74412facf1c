namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum SC
    {
        CUMULATIVE_RECHARGE_RESP = 20078,
        LEVEL_FUND_RECHARGE_RESP = 20061,
        UPDATE_PLAYER_PROPERTY = 13018,
    }
}
