/*
 * Shows the player's repurchasable equipment list. Opening the view listens for the
 * repurchase-info response and asks ItemManager to request it. A successful response hides every
 * existing row, then reuses or clones one row per entry and fills it. Rows are cloned from the
 * nItem template and kept in nRepList, so reopening reuses them.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// 保险回购
/// </summary>
public class InsurBuyBack : UIViewBase {

    public GameObject nItem;
    public UIScrollView nScRollView;

    private NetProtocol.GetPlayerRepurchaseEquipInfoResp bbResp;
    /// <summary>
    /// Row pool, index-aligned with the response entries; it grows but is never trimmed.
    /// </summary>
    private List<InsurBuyBackItem> nRepList = new List<InsurBuyBackItem>();

    void Start()
    {
        nItem.SetActive(false);
    }

    void OnEnable()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_PLAYER_REPURCHASE_EQUIP_INFO_RESP, BuyBackInfo);
        ManagerTemplate<ItemManager>.instance.BuyBackInfo();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_PLAYER_REPURCHASE_EQUIP_INFO_RESP , BuyBackInfo);
    }

    void BuyBackInfo(params object[] args)
    {
        // args[0] is a status code and only 0 is handled; args[1] must be the response object. The
        // scroll view is reset even when the cast yields null.
        if ((int)args[0] == 0)
        {
            NetProtocol.GetPlayerRepurchaseEquipInfoResp tempResp = args[1] as NetProtocol.GetPlayerRepurchaseEquipInfoResp;
            if (tempResp != null)
            {
                bbResp = tempResp;
                RectAllItem();
                ShowPanel();             
            }
            nScRollView.ResetPosition();
        }
    }

    private void ShowPanel()
    {
        for (int i = 0; i < bbResp.player_repurchase_equip_info.Length; i++)
        {
            GameObject tempGo = null;
            InsurBuyBackItem tempItem = null;
            if (i >= nRepList.Count)
            {
                Vector3 tempPos = nItem.transform.localPosition;
                // New rows stack 120 units apart below the template: entry 2 sits at the
                // template's y minus 240. Reused rows keep the position they were given when
                // created.
                tempPos.y = tempPos.y - 120 * i;
                tempGo = (GameObject)Object.Instantiate(nItem);
                tempItem = tempGo.GetComponent<InsurBuyBackItem>();
                tempGo.transform.parent = nItem.transform.parent;
                tempGo.transform.localScale = nItem.transform.localScale;
                tempGo.transform.localPosition = tempPos;
                nRepList.Add(tempItem);
            }
            else
            {
                tempGo = nRepList[i].gameObject;
                tempItem = nRepList[i];
            }
            tempGo.SetActive(true);
            tempItem.SetInfo(bbResp.player_repurchase_equip_info[i]);
        }
    }

    private void RectAllItem()
    {
        foreach (InsurBuyBackItem _item in nRepList)
        {
             // Hiding all rows first means rows beyond the new entry count stay hidden.
             _item.gameObject.SetActive(false);
        }
    }
}
