namespace Config
{
    /// <summary>Goods id of the coin.</summary>
    public enum GOODSID
    {
        GOODSID_COIN1 = 1
    }
}
