/// <summary>
/// Holds the string keys used as event and notification names for role panels. Each value equals
/// its constant's name except ROLE_EQUIP_CHANGE, which is "EQUIP_CHANGE". HeadImageView listens for
/// ROLE_PROPERTY, and RoleProxy relays ROLE_HIDE_PROPERTY_PAGE.
/// </summary>
public class RoleNotes
{
    public const string UPDATE_ROLE_INFO = "UPDATE_ROLE_INFO";

    public const string UNEQUIP_COMP = "UNEQUIP_COMP";

    public const string UNEQUIP_ITEM = "UNEQUIP_ITEM";

    public const string REPOSITION_ROLE_PANEL = "REPOSITION_ROLE_PANEL";

    public const string ROLE_SHOW_PANEL = "ROLE_SHOW_PANEL";

    public const string ROLE_UDPATE_PLAYER_INFO = "ROLE_UDPATE_PLAYER_INFO";

    public const string ROLE_EQUIP_CHANGE = "EQUIP_CHANGE";

    public const string ROLE_INT_PROPERTY_UPDATE = "ROLE_INT_PROPERTY_UPDATE";

    public const string ROLE_HIDE_PROPERTY_PAGE = "ROLE_HIDE_PROPERTY_PAGE";
    
    public const string ROLE_WING_UPDATE = "ROLE_WING_UPDATE";

    public const string ROLE_OUTLOOK_UPDATE = "ROLE_OUTLOOK_UPDATE";

    public const string ROLE_PROPERTY = "ROLE_PROPERTY";
}
