/// <summary>
/// Goods subtypes (Goodscfg.subtype) of consumables that announce themselves when picked up.
/// ItemManager.ItemType names them inside ItemManager. No caller shows their numbers; they sit
/// next to 609, the PK-value consumable ItemManager looks up.
/// </summary>
public static class ItemType
{
    public const int CONSUMABLE_VIP_AWARD = 610;
    public const int CONSUMABLE_EXP_NEED = 611;
}
