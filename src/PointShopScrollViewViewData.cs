/*
 * Per-row scroll data: the exchange item id, plus Type, the sort key that PointShopView derives
 * from the id.
 */
using Config;
using PrireLin.Managers;

public class PointShopScrollViewViewData : LoopScrollViewItemData
{
    public int mItemId;
    public int Type;
    public void SetItemId(int value)
    {
        mItemId = value;
    }
    public int GetItemId()
    {
        return mItemId;
    }
}
