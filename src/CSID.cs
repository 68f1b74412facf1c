/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum CSID
{
    MOUNT_CHANGE_FASHION_REQ = 26022,
    MOUNT_UP_DOWNCMD_REQ = 26003,
    MOUNT_UP_DOWNCMD_WILLING = 26002,
    ONEARMBANDIT_MOUNT_FASHIONRIDE_REQ = 20062,
    ONEARMBANDIT_REQ = 20056,
    ONEARMBANDIT_REWARD_REQ = 20057,
    WING_CHANGE_FASHION_REQ = 27002,
}
