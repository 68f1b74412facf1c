/// <summary>Goods ids the bag treats specially.</summary>
public enum GoodsIds
{
    GUILD_BANNER = 100001,
    LUCK_OIL01 = 100011,
    LUCK_OIL02 = 100012,
    LUCK_OIL03 = 100013
}
