/// <summary>Events CraftMediator listens to: the bag and equipment events of GameEvent, and the craft results, whose names are their values.</summary>
public static class ManagerEvent
{
    public const string BACKPACK_UPDATE = GameEvent.BACKPACK_UPDATE;
    public const string COMMON_STORAGE_UPDATE = GameEvent.COMMON_STORAGE_UPDATE;
    public const string CRAFT_STRENGTHEN_FAIL = "CRAFT_STRENGTHEN_FAIL";
    public const string CRAFT_STRENGTHEN_SUCCESS = "CRAFT_STRENGTHEN_SUCCESS";
    public const string CRAFT_ZHULING_FAIL = "CRAFT_ZHULING_FAIL";
    public const string CRAFT_ZHULING_SUCCESS = "CRAFT_ZHULING_SUCCESS";
    public const string EQUIPMENT_UPDATE = GameEvent.EQUIPMENT_UPDATE;
}
