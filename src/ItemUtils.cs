/// <summary>
/// Names of the bag events: BACKPACK_STORAGE_VIEW_RESET is raised on ItemManager.instance,
/// BACKPACK_UPDATE on EventManager.instance.
/// </summary>
public static class ItemUtils
{
    public static class EVENT
    {
        public const string BACKPACK_STORAGE_VIEW_RESET = ItemManager.BACKPACK_STORAGE_VIEW_RESET;
        public const string BACKPACK_UPDATE = "BACKPACK_UPDATE";
    }
}
