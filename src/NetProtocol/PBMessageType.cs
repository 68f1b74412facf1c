namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum PBMessageType
    {
        LV_BUY_REQ = 20069,
        SINGLE_CHARGE_ACTIVITY_INFO_RESP = 20030,
        WEEK_CHARGE_RANK_RESP = 20032,
    }
}
