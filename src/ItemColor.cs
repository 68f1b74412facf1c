/// <summary>
/// Goods quality colours as Goodscfg.color holds them (ConfigGroup.GOODS_COLOR_*).
/// </summary>
public enum ItemColor
{
    Orange = Config.ConfigGroup.GOODS_COLOR_ORANGE,
}
