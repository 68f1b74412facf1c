/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtoConfig
{
    PRO_WING_ACTIVITY_RESPONSE = 26020,
}
