using PrireLin.Managers;

/// <summary>Engine-level events by the names the start states use; the values are GameEvent's and VersionManager's.</summary>
public static class EventConstants
{
    public const string DISCONNECT_SHOW_PANEL = GameEvent.DISCONNECT_SHOW_PANEL;
    public const string FIRST_ENTER_MAP = GameEvent.FIRST_ENTER_MAP;
    public const string VERSION_PREPARE_COMPLETE = VersionManager.VERSION_PREPARE_COMPLETE;
    public const string VERSION_UPDATE_RESOURCE_FAIL = VersionManager.VERSION_UPDATE_RESOURCE_FAIL;
}
