/*
 * Builds the scrolling list of rare weapon refresh entries from a server response. It clones a
 * hidden template row for each entry and reuses the clones it already made on later calls. Each
 * row receives the entry together with the config looked up by the entry's cfg_id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RareWeaponRefreshListView : MonoBehaviour
{
    public GameObject nItem;
    public UIScrollView nScroll;

    /// <summary>
    /// Rows created so far, in creation order; SetInfo reuses them by index before it instantiates
    /// new ones.
    /// </summary>
    List<RareWeaponRefreshListItem> nItemList = new List<RareWeaponRefreshListItem>();
    // Use this for initialization
    void Start()
    {
        // The template stays hidden; only its clones are ever activated.
        nItem.SetActive(false);
    }


    public void SetInfo(NetProtocol.GodWeaponPracInfoResp resp)
    {
        if (resp != null && resp.god_weapon_prac_infos.Length > 0)
        {
            for (int i = 0; i < resp.god_weapon_prac_infos.Length; i++)
            {
                var cfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetRefreshRareWeaponCfg(resp.god_weapon_prac_infos[i].cfg_id);
                // Entries with no matching config are skipped, and no row is touched for them.
                if (cfg != null)
                {
                    GameObject obj = null;
                    RareWeaponRefreshListItem itemS = null;
                    if (i >= nItemList.Count)
                    {
                        // New rows stack downward from the template, 115 units apart; for example,
                        // entry 2 sits 230 units below it.
                        Vector3 pos = nItem.transform.localPosition;
                        pos.y -= 115 * i;
                        obj = Instantiate(nItem);
                        itemS = obj.GetComponent<RareWeaponRefreshListItem>();
                        obj.transform.parent = nItem.transform.parent;
                        obj.transform.localScale = nItem.transform.localScale;
                        obj.transform.localPosition = pos;

                        nItemList.Add(itemS);
                    }
                    else
                    {
                        obj = nItemList[i].gameObject;
                        itemS = nItemList[i];
                    }
                    obj.SetActive(true);
                    itemS.SetInfo(cfg,resp.god_weapon_prac_infos[i]);
                }
            }
        }
    }
}
