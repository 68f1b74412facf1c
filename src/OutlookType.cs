/// <summary>
/// Outlook slots (OutlookPopertyList.property_id) the turn-based player view draws; the values
/// are PlayerData.OutlookProperty's.
/// </summary>
public enum OutlookType
{
    WEAPON = PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON,
    CLOTHE = PlayerData.OutlookProperty.OUTLOOK_PROPERTY_CLOTHES,
    TITLE = PlayerData.OutlookProperty.OUTLOOK_PROPERTY_TITLE,
    WINE = PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING,
}
