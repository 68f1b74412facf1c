/*
 * Fills a grid with reward item slots, reusing slots from earlier calls and never removing any.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class ItemListView : MonoBehaviour
{
    public GameObject RewardTemplate;
    public UIGrid grid;
    public GameObject tipsPlace;
    private List<CommonItemSlot> rewardslotlist = new List<CommonItemSlot>();

    public void FillRewardList(List<InvGameItem> itemlist)
    {
        // Only the shortfall is instantiated from RewardTemplate before the grid repositions; e.g.
        // 3 existing slots and 5 items add 2.
        if (rewardslotlist.Count < itemlist.Count)
        {
            int add = itemlist.Count - rewardslotlist.Count;
            for (int i = 0; i < add; i++)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, RewardTemplate);
                CommonItemSlot cis = obj.GetComponent<CommonItemSlot>();
                rewardslotlist.Add(cis);
            }
            grid.Reposition();
        }


        // Slots beyond the item count are updated with id 0 and false, so they stay in the list
        // for reuse by a later, longer list.
        for (int i = 0; i < rewardslotlist.Count; i++)
        {
            if (i < itemlist.Count)
            {
                rewardslotlist[i].UpdateSlotWithLocalNameLabel(itemlist[i].itemcfg.id, itemlist[i].total, tipsPlace, true);
            }
            else
            {
                rewardslotlist[i].UpdateSlotWithLocalNameLabel(0, 0, null, false);
            }
        }
    }
}
