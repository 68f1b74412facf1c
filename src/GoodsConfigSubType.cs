/// <summary>Goods subtypes (Goodscfg.subtype); 402 is the gift ItemManager.myGoldGift finds.</summary>
public enum GoodsConfigSubType
{
    GIFT = 402,
    SPIRIT_BALL = 3201,
    CRYSTAL_FRAGMENT = 3301,
    CRYSTAL_PIECE = 3302,
    CRYSTAL_STONE = 3303
}
