namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum CS
    {
        GET_FIRST_RECHARGE_STATE = 20067,
        GIFT_LIST_RESP = 46004,
        GROW_FUND_BUY_REQ = 13351,
        GROW_FUND_RESP = 13350,
        GROW_FUND_REWARD_REQ = 13352,
    }
}
