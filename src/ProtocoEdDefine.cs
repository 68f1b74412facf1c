/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtocoEdDefine
{
    CHONGLOU_SKIP_LAYERS_RESP_32070 = 32070,
    DUNGEONS_PICEKD_REQ_32067 = 32067,
    PLAYER_RELIVE_REQ_13041 = 13041,
}
