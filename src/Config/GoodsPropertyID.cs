namespace Config
{
    /// <summary>Outlook property ids of goods.</summary>
    public enum GoodsPropertyID
    {
        強化 = 1
    }
}
