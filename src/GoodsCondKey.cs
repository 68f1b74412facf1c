/// <summary>Use-condition keys of goods; 8 is the gold condition ItemManager.myGoldGift looks for.</summary>
public enum GoodsCondKey
{
    CONDITION_GOLD = 8
}
