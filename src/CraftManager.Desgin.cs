/*
 * Builds and queries the three-level compose menu, where top-level Recipe entries hold SubRecipe
 * entries and those hold the compose configs. ClassifyRecipe fills mRecipelist in batches over a
 * repeating delayed call, filtering by the player's sex, career and level. It then sizes the menus
 * and starts the hint checks. LocateFind and its two wrappers find the menu entries that contain a
 * given config. The CheckPage methods set or clear the craft page red points from function
 * ownership and item state.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using PrireLin;
using UnityEngine;
using System.Linq;
using JsonFx.Json;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 强化 制作 合成 继承 洗练 鉴定
/// </summary>
public partial class CraftManager : ManagerTemplate<CraftManager> {
    /// <summary>
    /// 当前菜单项
    /// </summary>
    /// <param name="recipe"></param>
    /// <param name="act"></param>
    public void LocateFind(Config.Composecfg recipe, Action<Recipe, SubRecipe> callBack) {
        // Scans the menu top-level recipe, then sub-recipe, then config, calls callBack only for
        // the first config whose id matches, and then returns. When no config matches, the
        // callback is never called.
        List<SubRecipe> subrecipeList = null;
        List<Config.Composecfg> cfglist = null;
        int targetId = recipe.id;

        int length = mRecipelist.Count;
        int subLength = 0;
        int cfgLenth = 0;
        for (int recipeIndex = 0; recipeIndex < length; recipeIndex++) {
            subrecipeList = mRecipelist[recipeIndex].subrecipelist;
            subLength = subrecipeList.Count;
            for (int subIndex = 0; subIndex < subLength; subIndex++) {
                cfglist = subrecipeList[subIndex].composecfglist;
                cfgLenth = cfglist.Count;
                for (int cfgIndex = 0; cfgIndex < cfgLenth; cfgIndex++) {
                    if (cfglist[cfgIndex].id == targetId) {
                        callBack(mRecipelist[recipeIndex], subrecipeList[subIndex]);
                        return;
                    }
                }
            }

        }
    }
    /// <summary>
    /// 当前菜单项
    /// </summary>
    /// <param name="recipe"></param>
    /// <param name="act"></param>
    public SubRecipe LocateSubRecipe(Config.Composecfg recipe) {
        // Stays null when LocateFind finds nothing, since the callback that assigns it never runs.
        SubRecipe ret = null;
        LocateFind(recipe, (rp, sp) => {
            ret = sp;
        });
        return ret;
    }
    /// <summary>
    /// 当前菜单项
    /// </summary>
    /// <param name="recipe"></param>
    /// <param name="act"></param>
    public Recipe LocateRecipe(Config.Composecfg recipe) {
        Recipe ret = null;
        LocateFind(recipe, (rp, sp) => {
            ret = rp;
        });
        return ret;
    }
    /// <summary>
    /// 检查 合成界面一级菜单的红点
    /// </summary>
    public void CheckPageComposeHint() {
        // The red point is 1 only when function 92 is owned, the compose hint flag is set and
        // HasRecipeCanUse finds a recipe. Every other case writes 0, which clears a stale point.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(92) && IsNeedComposeiHint) {
            if (HasRecipeCanUse()) {
                //1-红点
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE2_COMPOSE", 1);
            } else {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE2_COMPOSE", 0);
            }
        }
        else {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE2_COMPOSE", 0);
        }
    }

    public void CheckPageZhulingHint() {
        // Same pattern for the zhuling page under function 94, with ItemManager deciding whether
        // any equipment qualifies.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(94) && ManagerTemplate<ItemManager>.instance.HasEquipCanZhuling()) {
            //1-红点
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE10_ZHULING", 1);
        } else {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE10_ZHULING", 0);
        }
    }

    /// <summary>
    /// Left empty, yet it still runs as step 1 of CheckCraftFunctionHint.
    /// </summary>
    public void CheckPageStrengthenHint() {
        // 强化红点不再装备栏上提示
    }

    public void CheckPageRefreshHint() {
        // Sets the refresh page red point under function 93, driven by
        // ItemManager.HasEquipCanRefresh.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(93) && ManagerTemplate<ItemManager>.instance.HasEquipCanRefresh()) {
            //1-红点
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE6_REFRESH", 1);
        }
        else {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("CRAFT_PAGE6_REFRESH", 0);
        }
    }


    private void ClassifyRecipe() {
        // Works on a copy of the dictionary values, which the repeating callback consumes with
        // RemoveAt; the dictionary itself is left untouched.
        List<Config.Composecfg> data = mDicTplComposeCfg.Values.ToList();
        mRecipelist.Clear();

        DelayCallManager.Instance().AddDelay(new DelayCallManager.MsgCallbackRepeat((msg) => {
            List<Config.Composecfg> _data = msg as List<Config.Composecfg>;
            if (_data.Count > 0) {
                int dataIndex = _data.Count;
                // Takes up to 19 configs per callback from the end of the list. With 50 left,
                // indices 49 down to 31 are handled and 31 remain for the next call.
                for (int i = dataIndex-1; i >=0 && i>dataIndex - 20; --i) {
                    Config.Composecfg cfg = _data[i];
                    _data.RemoveAt(i);

                    //根据职业性别来选择显示哪些装备合成
                    if (cfg.sex != PlayerManager.me.sex && cfg.sex != ConfigGroup.SEX_UNLIMITED) continue;//玩家性别不是配方性别并且配方性别不是通用

                    // Only configs whose sex and career fit the player, or are unrestricted, reach
                    // the menu. The rest are dropped once removed from the work list.
                    if (cfg.career == PlayerManager.me.career || cfg.career == ConfigGroup.CAREER_UNLIMITED) {//玩家职业是配方类型或者配方类型是通用
                        // Reuses an existing top-level entry of the same type and, inside it, an
                        // existing sub-recipe of the same subtype; otherwise new entries are
                        // created. So each type, and each subtype within a type, appears once.
                        int type = ListUtils.FindLast(ref mRecipelist, (e) => e.type == cfg.recipetype.type);
                        if (type != -1) {
                            int sType = ListUtils.FindLast(ref mRecipelist[type].subrecipelist, e => e.subtype == cfg.recipesubtype.subtype);
                            if (sType != -1) {
                                mRecipelist[type].subrecipelist[sType].composecfglist.Add(cfg);
                            } else {
                                SubRecipe sr = new SubRecipe();
                                sr.subtype = cfg.recipesubtype.subtype;
                                sr.subtypedes = cfg.recipesubtype.subtypedes;
                                sr.composecfglist.Add(cfg);
                                mRecipelist[type].subrecipelist.Add(sr);
                            }
                        } else {
                            Recipe r = new Recipe();
                            r.type = cfg.recipetype.type;
                            r.typedes = cfg.recipetype.typedes;
                            SubRecipe sr = new SubRecipe();
                            sr.subtype = cfg.recipesubtype.subtype;
                            sr.subtypedes = cfg.recipesubtype.subtypedes;
                            sr.composecfglist.Add(cfg);
                            r.subrecipelist.Add(sr);
                            mRecipelist.Add(r);
                        }
                    }
                }
                return DelayCallManager.Repeat.Continue;
            } else {
                // When the work list is empty, drops every top-level recipe that has no sub-recipe
                // whose lowest required level the player has reached. It then sizes the menus and
                // refreshes the hints before exiting.
                ListUtils.RemoveAll(ref mRecipelist, rp => {
                    SubRecipe sr = ListUtils.Find(ref rp.subrecipelist, sp => {
                        if (CheckComposeCfgHasEnoughLv(sp.composecfglist)) {
                            return true;
                        }
                        return false;
                    });
                    if (sr == null) {
                        return true;
                    }
                    return false;
                });

                //定制生成两个二级菜单列表最大项数
                CalMaxRecipeMenuNum();
                CheckCraftFunctionHint();

                return DelayCallManager.Repeat.Exit;
            }
        }), data, 1, true, false, true);
    }

    private int GetPlayerLv() {
        // Reads the player level only while the cache is 0 or below. After that the cached value
        // is returned until OnPlayerInfoUpdate changes it.
        if (mPrevPlayerLV <= 0) {
            mPrevPlayerLV = PlayerManager.me.lv;
        }
        return mPrevPlayerLV;
    }
}
