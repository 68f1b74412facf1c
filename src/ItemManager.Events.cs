public partial class ItemManager
{
    // Names of the events ItemManager raises on itself (EventManager.DispatchEvent(instance, ...)).
    public const string COMMON_STORAGE_UPDATE = "COMMON_STORAGE_UPDATE";
    public const string BACKPACK_STORAGE_VIEW_RESET = "BACKPACK_STORAGE_VIEW_RESET";
    public const string BACKPACK_GET_BETTER_EQUIP = "BACKPACK_GET_BETTER_EQUIP";
    public const string BACKPACK_GET_BUFF_ITEM = "BACKPACK_GET_BUFF_ITEM";
    public const string BACKPACK_REQUIRE_ITEM = "BACKPACK_REQUIRE_ITEM";
    public const string BACKPACK_GET_VIP_LEVEL_ITEM = "BACKPACK_GET_VIP_LEVEL_ITEM";
    public const string BACKPACK_GET_EXP_NEED_ITEM = "BACKPACK_GET_EXP_NEED_ITEM";
    public const string BACKPACK_GET_TAKE_EFFECT_ITEM = "BACKPACK_GET_TAKE_EFFECT_ITEM";

    /// <summary>
    /// Goods kinds the bag code names as ItemManager.ItemType: Bead is a goods type (Goodscfg.type);
    /// inside ItemManager this nested enum hides the global ItemType, so the consumable subtypes
    /// (Goodscfg.subtype) are that enum's values.
    /// </summary>
    public enum ItemType
    {
        Bead = Config.ConfigGroup.GOODS_TYPE_FRUIT,
        CONSUMABLE_VIP_AWARD = global::ItemType.CONSUMABLE_VIP_AWARD,
        CONSUMABLE_EXP_NEED = global::ItemType.CONSUMABLE_EXP_NEED,
    }
}
