/*
 * Storage slot on the sell page: clicking a filled slot opens an item tip with one button keyed
 * "sj". That button closes the tip, opens the sell config panel and hands it this slot's item.
 */
using UnityEngine;

public class SellItemSlot : UIStorageSlot
{
    void clickbt(string key, NewNormalTips nnt)
    {
        switch (key)
        {
            case "sj":
                ManagerTemplate<UIManager>.instance.CloseTips();
                GameObject panelObj = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.SELL_SOLD_CONFIG_PANEL, false);
                SellSoldPanel panel = panelObj.GetComponent<SellSoldPanel>();

                // SetData is skipped when the opened panel has no SellSoldPanel.
                if (panel != null)
                {
                    panel.SetData(slotItem);
                }
                break;
        }
    }

    protected override void OnClickbtnCusSlot(GameObject go)
    {      
        if (slotItem != null)
        {
            NewNormalTips newtip = ManagerTemplate<UIManager>.instance.CreateTips();
            newtip.CreateBtList(new string[] { "上  架" }, new string[] { "sj" }, clickbt);
            newtip.ShowTips(slotItem, null);
        }
    }
}
