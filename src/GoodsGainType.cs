/// <summary>Goods type of equipment in the guild storage (1).</summary>
public enum GoodsGainType
{
    Equip = 1
}
