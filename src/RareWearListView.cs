/*
 * Builds the armour list from a response by filling one RareWearListItem per entry. It clones the
 * hidden template nItem when it needs more rows and reuses the clones made by earlier calls. Shine
 * forwards to every row created so far.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class RareWearListView : MonoBehaviour
{
    public GameObject nItem;

    public UIScrollView nScroll;

    private List<RareWearListItem> nItemList = new List<RareWearListItem>();
    
    void Start()
    {
        nItem.SetActive(false);
    }
    
    public void Shine()
    {
        for (int i = 0; i < nItemList.Count; i++)
        {
            nItemList[i].Shine();
        }
    }

    public void SetInfo(NetProtocol.GodArmorResp resp)
    {
        // A null response or an empty array leaves the list as it is.
        if (resp != null && resp.item_infos.Length > 0)
        {
            for (int i = 0; i < resp.item_infos.Length; i++)
            {
                Config.GodEquipData cfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(resp.item_infos[i].id, resp.item_infos[i].lv);
                // Entries without a config are skipped.
                if (cfg != null)
                {
                    GameObject tgo = null;
                    RareWearListItem ts = null;
                    if (i >= nItemList.Count)
                    {
                        var hig = nItem.transform.localPosition;
                        // New rows are placed 115 units apart below the template: the row at index
                        // 2 sits 230 lower. Reused rows keep their earlier position.
                        hig.y -= (115 * i);
                        tgo = GameObject.Instantiate(nItem);
                        ts = tgo.GetComponent<RareWearListItem>();
                        tgo.transform.parent = (nItem.transform.parent);
                        tgo.transform.localScale = (nItem.transform.localScale);
                        tgo.transform.localPosition = (hig);
                        nItemList.Add(ts);
                    }
                    else
                    {
                        tgo = nItemList[i].gameObject;
                        ts = nItemList[i];
                    }
                    // The clone copies the template, which Start hid, so it has to be switched on.
                    tgo.SetActive(true);
                    bool isOver1 = i == (resp.item_infos.Length - 1);
                    ts.SetInfo(cfg, resp.item_infos[i], isOver1);
                }
            }
        }
    }
}
