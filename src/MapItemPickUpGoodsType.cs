/// <summary>
/// Kinds of ground item the auto-pick settings can select (MapItemManager keeps the chosen ones).
/// </summary>
public enum MapItemPickUpGoodsType
{
    Equip,
    Item,
    Card,
    Medicine,
    Coin,
}
