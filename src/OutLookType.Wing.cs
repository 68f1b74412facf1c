/// <summary>
/// Outlook slots (OutlookPopertyList.property_id, the keys of PlayerVO.OutLookDict) the wing
/// code reads; the values are PlayerData.OutlookProperty's.
/// </summary>
public enum OutLookType
{
    WING = PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING,
}
