using System;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

public class LevelBuyPage : MonoBehaviour
{
    #region Members

    public PhalanxBox itemList;

    #endregion

    #region Methods

    public void UpdateContent(List<LvBuyItem> items)
    {
        // Sizes the grid to one column with one cell per entry. Each cell is then filled from the
        // entry at the same index, so the cell count must match items.Count.
        itemList.Reset(1, items.Count, items.Count);
        for (int i = 0; i < itemList.items.Count; i++)
        {
            itemList.items[i].GetComponent<LevelBuyItem>().UpdateContent(items[i]);
        }
    }

    #endregion
}
