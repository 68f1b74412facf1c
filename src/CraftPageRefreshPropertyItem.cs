/*
 * One selectable property row: SetInfo shows an equipment's random property at the row's index,
 * and the toggle reports whether the row is chosen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;

public class CraftPageRefreshPropertyItem : MonoBehaviour 
{
    public UIToggle nTogglebt;
    public UILabel nPropertyLabel;
    public bool isEmpty = false;

    private int indexInfo = 0;

    void OnEnable()
    {
        ReSet();
    }

    /// <summary>
    /// Rows beyond the formatted properties show the empty mark for the first equipment (isFirst 1)
    /// and are hidden for the other. Rows within range need rand_property_list to have at least as
    /// many entries as the formatted list.
    /// </summary>
    public void SetInfo(InvGameItem item, int index, byte isFirst)
    {
        if (item != null)
        {
            this.ReSet();

            this.indexInfo = index;

            if (item.miteminfo != null)
            {
                //sGoods.miteminfo.rand_property_list按道理来说顺序是里索引顺序一致的，但是在实际运用发现会有奇怪的现象，所以还是以最初始的方式显示
                RandPropertyList rpl;

                // A copy of the list is formatted, and the label joins each property's key and
                // value.
                List<RandPropertyList> items = new List<RandPropertyList>(item.miteminfo.rand_property_list);

                List<ItemManager.ItemProperty> itemProperties = ManagerTemplate<ItemManager>.instance.FormatItemRandomProperty(items, item);


                // 显示toggleBox
                nTogglebt.gameObject.SetActive(true);
                if (index < itemProperties.Count)
                {
                    rpl = item.miteminfo.rand_property_list[index];

                    if (rpl != null)
                    {
                        nPropertyLabel.text = itemProperties[index].key + itemProperties[index].value;
                        nPropertyLabel.gameObject.SetActive(true);
                        gameObject.SetActive(true);
                    }

                    isEmpty = false;
                }
                else
                {
                    nPropertyLabel.text = (isFirst == 1) ? "空" : string.Empty;
                    isEmpty = true;

                    if (isFirst != 1)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public bool IsChoose()
    {
        // A toggle hidden in the hierarchy counts as not chosen, even if its value is true.
        if (!nTogglebt.gameObject.activeInHierarchy)
            return false;
        else
            return nTogglebt.value;
    }

    public int GetIndex()
    {
        return indexInfo;
    }

    public void ReSet()
    {
        // OnEnable and SetInfo both call this, so a row that is shown or filled starts unchosen.
        nTogglebt.value = false;
        nTogglebt.Set(false);
    }
}
