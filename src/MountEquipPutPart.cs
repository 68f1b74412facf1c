/// <summary>
/// Cell of a mount equipment piece (MountPutOnEquipReq.cell), chosen by the goods subtype
/// 1301-1304 in that order.
/// </summary>
public enum MountEquipPutPart
{
    EQUIP_WINGS = 1,
    EQUIP_RIDE = 2,
    EQUIP_SAFE = 3,
    EQUIP_MEMOIRY = 4,
}
