/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum PROTOCALBACK
{
    GUILD_MATCH_REQ = 40016,
}
