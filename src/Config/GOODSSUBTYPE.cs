namespace Config
{
    /// <summary>Goods subtype of coins.</summary>
    public enum GOODSSUBTYPE
    {
        COIN1 = 401
    }
}
