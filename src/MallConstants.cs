/// <summary>Paging of the point shops: page 0 is the first-open placeholder for page 1.</summary>
public static class MallConstants
{
    /// <summary>The page asked for on first open; the views turn it into REALLY_PAGES, the first real page.</summary>
    public const int FAKE_PAGES = 0;
    public const int REALLY_PAGES = 1;
    public const int ZERO_DIC = 0;
    /// <summary>Seconds between currency refreshes of the dungeon point shop.</summary>
    public const int ONE_DIC = 1;
    /// <summary>Row count handed to MallShopItem.SetDungeonMallInfo (which does not read it).</summary>
    public const int ITEM_ROW_COUNT = 2;

    public enum MallConstantsType
    {
        /// <summary>Probability-shop type of the cross-server shop (MallMgr treats 1 as the dungeon shop).</summary>
        CROSS_FIGHT_SHOP_TYPE = 2
    }
}
