/// <summary>Goods types (Goodscfg.type) by BackPackMediator's names (1 equipment, 11 fashion).</summary>
public enum GoodsConfigType
{
    ItemType_1 = (int)GoodsType.EQUIP,
    ItemType_11 = (int)GoodsType.FASHION,
    TYPE_Core = 34,
    Type_SpirituBallStove = 35
}
