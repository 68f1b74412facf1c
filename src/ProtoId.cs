/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtoId
{
    MapCollectCancelReq = 12902,
    MapCollectReq = 12901,
    MapEnter_nty = 12001,
    MapEnter_req = 12001,
    PID_MOUNT_GET_REQ = 26000,
    PID_MOUNT_PRACTICE_REQ = 26004,
    PID_MOUNT_RES_LIST = 26000,
    PID_MOUNT_SKILL_PRACTICE_REC = 26006,
    PID_MOUNT_UP_DOWN_REQ = 26003,
    PID_MOUNT_UP_DOWN_RES = 26002,
    PID_MOUNT_UP_DOWN_WILLING_REQ = 26002,
    Relive_req = 13041,
    StartDailyEscortReq = 21005,
    TaskChatReq = 42014,
    TeamDropRandomReq = 12016,
}
