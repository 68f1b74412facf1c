/// <summary>
/// Item notification names that the role screen listens to; the values are the RoleNotes names
/// that ItemManager and MapSceneManager send.
/// </summary>
public static class ItemCommand
{
    public const string EQUIP_CHANGE = RoleNotes.ROLE_EQUIP_CHANGE;
    public const string ROLE_WING_UPDATE = RoleNotes.ROLE_WING_UPDATE;
}
