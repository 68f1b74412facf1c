/*
 * Shows the rare weapon refresh screen: a list of every refresh entry plus a detail view for the
 * selected entry. UpdatePanel picks an entry from the response and adds up attribute totals. It
 * records the selected config on CrossServiceBattleManager and then fills both child views.
 * ClickItemForRefresh later reads the manager's selection back and looks it up in the last
 * response that UpdatePanel saw.
 */
using PrireLin.Managers;
using NetProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;
public class RareWeaponRefreshView : UIViewBase
{
    public RareWeaponRefreshListView nRareListView;
    public RareWeaponRefreshInfo nRareInfoView;

    Config.RefreshGodWeaponDataCfg nItemCfg;

    /// <summary>
    /// Static, so the last response seen is shared by every instance of this view and outlives any
    /// one of them; GetClickItemResp reads it.
    /// </summary>
    static NetProtocol.GodWeaponPracInfoResp nRespAll;
    void OnEnable()
    {
        // Each time the view is enabled, it is rebuilt from the response cached on the manager.
        UpdatePanel(ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponPracInfoResp);
    }
    void SetInfo(NetProtocol.GodWeaponPracInfo resp)
    {
            if (nItemCfg != null)
            {
                nRareInfoView.SetInfo(nItemCfg, resp);
            }
    }
    /// <summary>
    /// 刷新界面.
    /// </summary>
    public void ClickItemForRefresh()
    {
        // The selection comes from the manager, so this must run after something has set
        // ChoiceRareWeaponRefresh.
        nItemCfg = ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponRefresh;
        var resp = GetClickItemResp();
        if (resp != null)
        {
            SetInfo(resp);
        }
    }
    public void UpdatePanel( NetProtocol.GodWeaponPracInfoResp Resp)
   {
       if (nRareListView == null)
       {
           return;
       }
       if (Resp == null)
           return;
       int i = 0;
        Dictionary<byte, long> ql = new Dictionary<byte, long>();
        bool addTotals = Resp != nRespAll;
        NetProtocol.GodWeaponPracInfo resp = null;
       // The entries are walked in order, and the loop stops at the first entry that satisfies one
       // of the first three branches. Entries passed over add their attributes into ql. For
       // example, entry A with attribute 5 = 10 falls through, which gives ql[5] = 10. Then entry
       // B with state 1 and attribute 5 = 4 becomes 14.
       foreach (var item in Resp.god_weapon_prac_infos)
       {
           i++;
           if (item.state==1)
           {
            resp = item;
               for (int j = 0; j < resp.cur_attrs.Length; j++)
               {
                   if (ql.ContainsKey(resp.cur_attrs[j].index))
                   {
                       // These += lines change the response objects themselves, so they run
                       // only the first time UpdatePanel sees a given response.
                       if (addTotals) resp.cur_attrs[j].data += ql[resp.cur_attrs[j].index];
                   }
                   else
                   {
                       ql.Add(resp.cur_attrs[j].index, resp.cur_attrs[j].data);
                   }
               }
               break;
           }
           else if (item.state == 0 && i > 0)
           {
               resp = Resp.god_weapon_prac_infos[i-1];
               for (int j = 0; j < resp.cur_attrs.Length; j++)
               {
                   if (ql.ContainsKey(resp.cur_attrs[j].index))
                   {
                       if (addTotals) resp.cur_attrs[j].data += ql[resp.cur_attrs[j].index];
                   }
                   else
                   {
                       ql.Add(resp.cur_attrs[j].index, resp.cur_attrs[j].data);
                   }
               }
               break;
           }
           else if (Resp.god_weapon_prac_infos[Resp.god_weapon_prac_infos.Length - 1].state == 2)
           {
               resp = Resp.god_weapon_prac_infos[Resp.god_weapon_prac_infos.Length - 1];
               for (int j = 0; j < resp.cur_attrs.Length; j++)
               {
                   if (ql.ContainsKey(resp.cur_attrs[j].index))
                   {
                       if (addTotals) resp.cur_attrs[j].data += ql[resp.cur_attrs[j].index];
                   }
                   else
                   {
                       ql.Add(resp.cur_attrs[j].index, resp.cur_attrs[j].data);
                   }
               }
               break;
           }
           else
           {
               if (item.cur_attrs.Length > 0)
               {
                   for (int k = 0; k < item.cur_attrs.Length; k++)
                   {
                       if (ql.ContainsKey(item.cur_attrs[k].index))
                       {
                           ql[item.cur_attrs[k].index] += item.cur_attrs[k].data;
                       }
                       else
                       {
                           ql.Add(item.cur_attrs[k].index, item.cur_attrs[k].data);
                       }
                   }
               }
           }
       }
       // Saved after the walk, so a later call with this same object skips the additions.
       nRespAll = Resp;
       List<NetProtocol.GodWeaponPracInfo> nList = Resp.god_weapon_prac_infos.ToList();
       // Entries in state 0 are dropped, and the rest are sorted by ascending cfg_id. The entry
       // with the highest cfg_id then replaces the one chosen in the walk.
       nList.RemoveAll(x=>x.state==0);

        nList.Sort(delegate(GodWeaponPracInfo item1, GodWeaponPracInfo item2)
        {
            return item1.cfg_id - item2.cfg_id;
        });

       if (nList.Count > 0)
       {
           resp = nList[nList.Count - 1];
       }

       // If every entry was in state 0, the first entry is used; an empty response returns without
       // touching the child views.
       if (resp == null&&Resp.god_weapon_prac_infos != null&& Resp.god_weapon_prac_infos.Length>0)
       {
           resp = Resp.god_weapon_prac_infos[0];
       }
       if (resp == null)
       {
           return;
       }
       // Unless isNeighboodCom is set, the chosen entry's config becomes the manager's selection
       // in both branches. The flag is cleared afterwards, so it affects only one update.
       if (!(ManagerTemplate<CrossServiceBattleManager>.instance.isNeighboodCom))
       {
           if (ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponRefresh == null)
           {
               nItemCfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetRefreshRareWeaponCfg(resp.cfg_id);
               ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponRefresh = nItemCfg;
           }
           else
           {
               nItemCfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetRefreshRareWeaponCfg(resp.cfg_id);
               ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponRefresh = nItemCfg;
           }
       }
       ManagerTemplate<CrossServiceBattleManager>.instance.isNeighboodCom = false;
       
        nRareListView.SetInfo(Resp);
        SetInfo(resp);
   }

   /// <summary>
   /// Picks the entry for the selected config. When isNeighboodCom is set and ChoiceRareWeaponPra
   /// exists, that config replaces the selection first. With no selection it returns the last
   /// entry, and it returns null when nothing matches or the list is empty.
   /// </summary>
   NetProtocol.GodWeaponPracInfo GetCorrentResp(NetProtocol.GodWeaponPracInfoResp resp)
   {
       if (resp.god_weapon_prac_infos.Length > 0)
       {
           if (ManagerTemplate<CrossServiceBattleManager>.instance.isNeighboodCom && ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponPra != null)
           {
               var result = ManagerTemplate<CrossServiceBattleManager>.instance.GetRefreshRareWeaponCfg(ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponPra.id);
               if (result != null)
               {
                   nItemCfg = result;
                   ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWeaponRefresh = nItemCfg;
               }
           }
           if (nItemCfg != null)
           {
               for (int i = 0; i < resp.god_weapon_prac_infos.Length; i++)
               {
                   if (resp.god_weapon_prac_infos[i].cfg_id == nItemCfg.id)
                   {
                       return resp.god_weapon_prac_infos[i];
                   }
               }

           }
           else
           {
               return resp.god_weapon_prac_infos[resp.god_weapon_prac_infos.Length - 1];
           }
       }
       return null;
   }

    /// <summary>
    /// Requires nRespAll to be set by an earlier UpdatePanel call. It returns the entry whose
    /// cfg_id matches the selected config, or null.
    /// </summary>
    NetProtocol.GodWeaponPracInfo GetClickItemResp()
   {
       if (nRespAll.god_weapon_prac_infos.Length > 0&&nItemCfg!=null)
       {
           for (int i = 0; i < nRespAll.god_weapon_prac_infos.Length; i++)
           {
               if (nRespAll.god_weapon_prac_infos[i].cfg_id == nItemCfg.id)
               {
                   return nRespAll.god_weapon_prac_infos[i];
               }
           }
       }
       return null;
   }
}
