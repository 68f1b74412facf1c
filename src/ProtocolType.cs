/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtocolType
{
    OpenDailyEscort = 21004,
    RefreshDailyEscort = 21006,
    StartDailyEscort = 21005,
}
