/*
 * Displays one row of the tradeable-item list. Each TransactionItem widget is filled from the
 * array entry at the same index, or reset when that entry is missing or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransactionScrollView : MonoBehaviour {

    public List<TransactionItem> mListSlotItem = new List<TransactionItem>();
    /// <summary>
    /// 刷新Item显示
    /// </summary>
    /// <param name="arrayList"></param>
    public void SetData(TransactionScrollViewData.TransactionItemData[] arrayList)
    {
        // The loop runs over widgets, not entries: widgets past the array end are reset, and
        // entries past the last widget are ignored.
        int iCount = mListSlotItem.Count;
        for (int i = 0; i < iCount; i++)
        {
            TransactionItem _transactioItem = mListSlotItem[i];
            if (i < arrayList.Length && arrayList[i] != null)
            {
                InitItem(_transactioItem, arrayList[i]);
            }
            else
            {
                mListSlotItem[i].ResetSlotStyle();
            }
        }
    }
    /// <summary>
    /// 刷新Item
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cfg"></param>
    public TransactionItem InitItem(TransactionItem item, TransactionScrollViewData.TransactionItemData cfg)
    {
        item.Item.ResetSlotStyle();
        item.Item.isShowCountOne = true;
        item.Item.UpdateCommonItemSlot(cfg.mItem, false, false, false, CommonItemSlot.ShowLevelType.strength, true);
        // The count label is hidden for items whose config type is 1.
        item.Item.txtItemNum.gameObject.SetActive(cfg.mItem.mitemcfg.type != 1);
        // Shows the entry's selected flag, which is kept in the row data so it survives rebinding.
        item.SetSelectState(cfg.mIsSelect);
        return item;
    }
}
