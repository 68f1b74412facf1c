/// <summary>
/// Data for one row of the tradeable-item list: an array of up to six entries, each pairing an item
/// with a selected flag. SetSelectInfo finds an entry by goods id and sets its flag, and the panel
/// uses it to mark items added to or removed from the trade.
/// </summary>
public class TransactionScrollViewData : LoopScrollViewItemData
{
    public TransactionItemData[] mInvGameItemArray;

    public TransactionScrollViewData()
    {
    }

    public void SetData(TransactionItemData[] arrayList)
    {
        this.mInvGameItemArray = arrayList;
        // A longer array is still stored; the only effect is the logged error.
        if (arrayList.Length > 6)
        {
            DaltaVo.LogError("You can not add length == " + arrayList.Length + " size data!!", string.Empty);
        }
    }
    public TransactionItemData[] GetData()
    {
        return this.mInvGameItemArray;
    }

    /// <summary>
    /// 设置选择状态
    /// </summary>
    /// <param name="item"></param>
    /// <param name="isActive"></param>
    /// <returns></returns>
    public bool SetSelectInfo(InvGameItem item, bool isActive)
    {
        // A row with no data never matches.
        if (mInvGameItemArray == null)
        {
            return false;
        }
        int iCount = mInvGameItemArray.Length;
        for (int i = 0; i < iCount; i++)
        {
            TransactionItemData transactionItemData = mInvGameItemArray[i];
            if (transactionItemData == null)
            {
                continue;
            }
            // Entries are matched by goods id, not by reference; only the first match is changed,
            // and true reports that this row held the item.
            if (transactionItemData.mItem.miteminfo.id == item.miteminfo.id)
            {
                transactionItemData.mIsSelect = isActive;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A null slot in the row array means an empty position in the last or padding rows.
    /// </summary>
    public class TransactionItemData
    {
        public InvGameItem mItem;
        public bool mIsSelect = false;
    }
}
