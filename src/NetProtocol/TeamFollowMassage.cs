namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum TeamFollowMassage
    {
        S_TEAM_INVITE = 13032,
    }
}
