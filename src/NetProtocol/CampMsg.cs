namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum CampMsg
    {
        ENTER_MANOR_WAR_REQ = 40046,
        GET_GUILD_MANOR_STAGE_RESP = 40045,
        GET_GUILD_MANOR_WAR_HP_RESP = 40048,
        GET_GUILD_MANOR_WAR_INFO_RESP = 40049,
        GET_GUILD_MANOR_WAR_RANK_RESP = 40047,
        NTF_GS_MANOR_WAR_PREPARED = 40056,
    }
}
