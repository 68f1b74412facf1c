/// <summary>Goods types (Goodscfg.type): 1 equipment, 11 fashion (TipsManager reads strengthening and properties of type 11), 13 mount equipment, 31 gem, 33 card.</summary>
public enum GoodsType
{
    EQUIP = 1,
    EQUIPMENT = 1,
    FASHION = 11,
    WINGS = 12
}
