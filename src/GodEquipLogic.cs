/*
 * Refreshes three red points for the god weapon and god armor features from server responses. Each
 * entry point picks the active record from its response; because the scans never stop early, this
 * is the last matching element. It then looks up a cost config and clears its red point when the
 * record is capped, complete or unconfigured, or the function is not owned. Otherwise it checks
 * the player's currencies and item counts through one of two private cost checks. The weapon
 * level-up and armor paths return without touching their point when no active record exists, so
 * the old value stays; the practice path clears its point instead.
 */
using System.Collections.Generic;
using NetProtocol;
using Config;

public class GodEquipLogic
{
    public static void godWeaponLevelUpRedPoint(GodWeaponInfoResp resp)
    {
        GodWeaponInfo currentGodWeapon = GodEquipLogic.currentGodWeapon(resp);
        if (currentGodWeapon == null)
        {
            return;
        }
        if (currentGodWeapon.state != (int)Confirmstate.CONFIRM_STATE_OPEN)
        {
            return;
        }
        // Combined level: lv 4 at stage 2 gives 4 + 2*10 = 24. This value is used both to find the
        // config and to compare against its maxLv.
        int alllv = currentGodWeapon.lv + currentGodWeapon.stage * 10;
        PraticeGodWeaponDataCfg cfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetPraticeRareWeaponCfg(currentGodWeapon.cfg_id, alllv);
        if (cfg != null)
        {
            // At or above maxLv there is nothing left to raise, so the point is cleared.
            if (alllv < cfg.maxLv)
            {
                if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FunctionManager.FM_GOD_WEAPON))
                {
                    GodEquipLogic.UpdateRedPoint(cfg.costCurrencys, cfg.costGoods, "GOD_WEAPON_LEVEL_UP");
                }
                else
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_WEAPON_LEVEL_UP", 0);
                }
            }
            else
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_WEAPON_LEVEL_UP", 0);
            }
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_WEAPON_LEVEL_UP", 0);
        }
    }

    public static GodWeaponInfo currentGodWeapon(GodWeaponInfoResp resp)
    {
        if (resp == null)
        {
            return null;
        }
        GodWeaponInfo currentGodWeapon = null;
        if (resp.god_weapons != null) 
        { 
            // There is no break, so with several open weapons the last one in the array is
            // returned; a null response or a null array gives null.
            for (int i = 0; i < resp.god_weapons.Length; i++)
            {
                if (resp.god_weapons[i].state == (int)Confirmstate.CONFIRM_STATE_OPEN)
                {
                     currentGodWeapon = resp.god_weapons[i];
                }
            }

        }
        return currentGodWeapon;
    }

    public static void godWeaponPraticeRedPoint(GodWeaponPracInfoResp resp)
    {
        if (resp == null)
        {
            return;
        }
        GodWeaponPracInfo currentGodWeaponPratic = getCurrentGodWeaponPratice(resp);
        if (currentGodWeaponPratic != null)
        {
            // A completed practice is cleared without any cost check.
            if (currentGodWeaponPratic.state == (int)Rareweaponstate.RARE_WEAPON_STATE_COMPLETE)
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_WEAPON_PRATICE", 0);
            }
            else
            {
                RefreshGodWeaponDataCfg currentRefreshCfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetRefreshRareWeaponCfg(currentGodWeaponPratic.cfg_id);
                if (currentRefreshCfg != null)
                {
                    // This uses the lowercase variant, which adds its own function check and the
                    // gold VIP rule.
                    updateRedpoint(currentRefreshCfg.costMoney, currentRefreshCfg.costGoods, "GOD_WEAPON_PRATICE");
                }
                else
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_WEAPON_PRATICE", 0);
                }
            }
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_WEAPON_PRATICE", 0);
        }
    }

    public static GodWeaponPracInfo getCurrentGodWeaponPratice(GodWeaponPracInfoResp resp)
    {
        GodWeaponPracInfo currentGodWeaponPratic = null;
        if (resp == null || resp.god_weapon_prac_infos == null || resp.god_weapon_prac_infos.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < resp.god_weapon_prac_infos.Length; i++)
        {
            // Either in-progress or complete counts as current, and the last such element wins.
            if (resp.god_weapon_prac_infos[i].state == (int)Rareweaponstate.RARE_WEAPON_STATE_ING || resp.god_weapon_prac_infos[i].state == (int)Rareweaponstate.RARE_WEAPON_STATE_COMPLETE)
            {
                currentGodWeaponPratic = resp.god_weapon_prac_infos[i];
            }
        }
        return currentGodWeaponPratic;
    }

    public static void godArmorRedpoint(GodArmorResp resp)
    {
        GodArmorInfo currentGodArmor = getCurrentGodArmor(resp);
        if (currentGodArmor == null)
        {
            return;
        }
        // The config is fetched by armor id and current lv; a null result clears the point.
        GodEquipData nextLvCfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(currentGodArmor.id, currentGodArmor.lv);
        if (nextLvCfg == null)
        {
             ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_ARMOR_UP_LEVEL", 0);
        }
        else
        {
            // At max_lv the point is cleared even though a config exists.
            if (currentGodArmor.lv == currentGodArmor.max_lv)
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_ARMOR_UP_LEVEL", 0);
            }
            else if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FunctionManager.FM_GODARMOR_LEVELUP))
            {
                GodEquipLogic.UpdateRedPoint(nextLvCfg.costCurrencys, nextLvCfg.costGoods, "GOD_ARMOR_UP_LEVEL");
            }
            else
            {
                 ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOD_ARMOR_UP_LEVEL", 0);
            }
        }

    }

    public static GodArmorInfo getCurrentGodArmor(GodArmorResp resp)
    {
        if (resp == null)
        {
            return null;
        }
        GodArmorInfo currentGodArmor = null;
        if (resp.item_infos == null || resp.item_infos.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < resp.item_infos.Length; i++)
        {
            // The last available element wins, since the loop does not stop early.
            if (resp.item_infos[i].active_status == (int)Godiequipactivestatus.GOD_EQUIP_ACTIVE_STATUS_AVAILABLE)
            {
                currentGodArmor = resp.item_infos[i];

            }
        }
        
        return currentGodArmor;
    }

    /// <summary>
    /// The point is lit when at least one currency is affordable and every goods entry is in stock.
    /// Example: costs of 100 and 50 against holdings of 20 and 60 pass on the second currency, but
    /// goods needing 2 of an item held once then clear the point. An empty currency list leaves the
    /// result false; an empty goods list leaves the currency result as it is.
    /// </summary>
    private static void UpdateRedPoint(List<GodEquipCurrency> currencyList, List<GodEquipGoods> goodsList, string redPointName)
    {
        bool bReachingConditions = false;//只要消耗的其中一个元素满足条件，就为true
        for (int i = 0; i < currencyList.Count; i++)
        {
            if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currencyList[i].type) >= currencyList[i].num)
            {
                bReachingConditions = true;
                break;
            }
        }
        if (bReachingConditions)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(goodsList[i].goodsId) < goodsList[i].num)
                {
                    bReachingConditions = false;
                    break;
                }
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(redPointName, bReachingConditions);
    }


    /// <summary>
    /// Integer variant for practice: the result is 0 unless the practice-add function is owned.
    /// Each currency check first resets the flag to 0, and the first affordable currency sets it to
    /// 1. Gold also needs the player's vip to reach the level returned for VIP_RARE_WEAPON_FREE.
    /// Any goods short of its count forces 0. With an empty currency list the flag stays 1, and
    /// only goods can clear it.
    /// </summary>
    private static void updateRedpoint(List<GodEquipCurrency> currencyList, List<GodEquipGoods> goodsList, string redPointName)
    {
        int updataNum = 1;
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FunctionManager.FM_ADD_RARE_WEAPON_PRACTICE))
        {
            for (int i = 0; i < currencyList.Count; i++)
            {
                updataNum = 0;
                if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currencyList[i].type) >= currencyList[i].num)
                {
                    if(ConfigGroup.PLAYER_CURRENCY_GOLD == currencyList[i].type)
                    {
                        // A null level leaves the flag at 0.
                        int? curVip = ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel(VipConfigBean.VIP_RARE_WEAPON_FREE);
                        if (curVip != null && curVip <= PlayerManager.me.vip)
                        {
                            updataNum = 1;
                        }
                    }
                    else
                    {
                        updataNum = 1;
                    }
                    // Only the first affordable currency decides; later ones are not checked, even
                    // when gold failed the VIP test.
                    break;
                }
            }
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(goodsList[i].goodsId) < goodsList[i].num)
                {
                    updataNum = 0;
                }
            }
        }
        else
        {
            updataNum = 0;
        }

        ManagerTemplate<RedPointManager>.instance.updateRedPoint(redPointName, updataNum);
    }
}
