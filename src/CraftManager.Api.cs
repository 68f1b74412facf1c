/*
 * Exposes read access to the crafting config tables that OnInit loads into keyed dictionaries, and
 * decides whether compose recipes and menu entries should show a hint. Lookups go through
 * DictionGet, so a missing key yields the type's default value instead of throwing. Composite keys
 * come from DictionKey, GetSpiritKey or a "lv&innerLevel" string, each built the same way as when
 * the tables were filled. The hint checks nest: HasRecipeCanUse walks top-level recipes through
 * CheckFRHint, which asks CheckSRHint for each sub-recipe, which filters each recipe by level,
 * CanRecipeUse and coin. CheckCraftFunctionHint spreads the four page checks over successive
 * callbacks of one repeating delayed call.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using PrireLin;
using UnityEngine;
using JsonFx.Json;
using NetProtocol;
using PureMVC.Patterns;

public partial class CraftManager : ManagerTemplate<CraftManager> {

    /// <summary>
    /// True only when the id, truncated to int, is a key of the graduale table loaded in OnInit
    /// step 6. GetGradualeRecipe reads the same table.
    /// </summary>
    public bool IsCanEvolution(long cfgid) {
        return mDicTplGraduale.ContainsKey((int)cfgid); 
    }

    /// <summary>
    /// 刷新功能性红点
    /// </summary>
    public void CheckCraftFunctionHint() {
        // This shared counter drives the repeating callback. Each call increments it, so calls 1
        // to 4 run one page check each and the fifth returns Exit to stop repeating. Resetting it
        // here restarts the sequence at the strengthen check.
        mAsynCheckRedHint = 0;
        DelayCallManager.Instance().AddDelay(new DelayCallManager.MsgCallbackRepeat((msg) => {
            ++mAsynCheckRedHint;
            switch(mAsynCheckRedHint) {
            case 1:
                CheckPageStrengthenHint();
                return DelayCallManager.Repeat.Continue;
            case 2:
                CheckPageRefreshHint();
                return DelayCallManager.Repeat.Continue;
            case 3:
                CheckPageComposeHint();
                return DelayCallManager.Repeat.Continue;
            case 4:
                CheckPageZhulingHint();
                return DelayCallManager.Repeat.Continue;
            default:
                return DelayCallManager.Repeat.Exit;
            }

        }), null, 10, true, false, true);
    }

    public Strengthen GetStrenthenConfig(int lv) {
        return DictionGet(ref mDicTplStrengthen, lv);
    }

    public StrengthenRatio GetStrengthenRatioConfig(int pos) {
        return DictionGet(ref mDicTplStrengRatio, pos);
    }

    public DataStrengthenLvRatio GetStrengthenLVRatioConfig(int lv, int color) {
        // The key is the hash of "F{lv}S{color}" from DictionKey, the same form used when the
        // table was filled, so both arguments must match exactly.
        return DictionGet(ref mDicTplStrengthenLVRatio, DictionKey(lv, color));
    }

    //获取物品可分解配方 (null不存在)
    public Resolvecfg GetDecomposeRecipe(int goodsID) {
        return DictionGet(ref mDicTplResolveCfg, goodsID);
    }

    //// 根据配方ID获取配方
    public Composecfg GetComposeRecipe(int recipeid) {
        return DictionGet(ref mDicTplComposeCfg, recipeid);
    }

    //// 根据配方ID获取配方
    public Gradualecfg GetGradualeRecipe(int recipeid) {
        return DictionGet(ref mDicTplGraduale, recipeid);
    }

    //// 根据装备特效id获取
    public SpecialEffectCfg GetSpecialEffectCfg(int effectId) {
        return DictionGet(ref mDicTplSpecialEffectpl, effectId);
    }

    public SpecialEffectChangeCfg GetSpecialEffectChangeCfg(int type, int lv) {
        return DictionGet(ref mDicTplSpecialEffectChange, DictionKey(type, lv));
    }

    /// <summary>
    /// 根据等级获取强化上限
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public StrenLvLimit GetStrengthLimitByLv(int lv) {
        // Picks a row whose inclusive range holds lv. With rows 1–20 and 21–40, lv 20 matches the
        // first row and lv 21 the second.
        return ListUtils.Find(ref mTplStrengthlimit.data, e => e.min <= lv && !(e.max < lv));
    }

    public InvGameItem GetEvolutionOutput(Evolutioncfg ecfg) {
        try {
            // Only the first goods of the first output entry is used. An empty or missing list
            // throws, and the catch turns that into a logged error and a null result.
            int id = ecfg.output[0].goodsList[0].id;
            int num = ecfg.output[0].goodsList[0].num;
            return new InvGameItem(id, 0, (short)num);
        } catch (System.Exception e) {
			JZLog.LogError("Evolutioncfg data error!! + " + e.ToString());
            return null;
        }
    }

    /// <summary>
    /// The quantity is always 1 here, unlike the evolution output, which takes num from the config.
    /// </summary>
    public InvGameItem GetGradualeOutput(Gradualecfg gcfg) {
        int id = gcfg.output;
        return new InvGameItem(id, 0, 1);
    }

    /// <summary>
    /// 转化规则
    /// </summary>
    /// <param name="oldlv">装备等级</param>
    /// <param name="newlv">附加装备等级</param>
    /// <param name="strength">强化等级</param>
    /// <returns></returns>
    public Config.CfgStrengthenExtend GetTransferCfgByLv(int oldlv,int newlv, int strength) {
        return ListUtils.Find(ref mTplTransfer.data, e => oldlv == e.equipLv && newlv == e.extendEquipLv && strength == e.strengthenLv);
    }

    public Config.CfgReplace GetCraftRefreshCfg(int lv, int innerLevel) {
        // The string key mirrors how step 11 of OnInit fills the table; lv 3 and innerLevel 2 give
        // "3&2".
        return DictionGet(ref mDicTplRefresh, lv + "&" + innerLevel);
    }

    public List<Config.SpiritAttrEffect> GetCraftSpirtiCfg(int equipId, int SpiritLV) {
        // Falls back to the shared default list when the equipment has no spirit config or no
        // entry for that spirit level, so callers get an empty list rather than null.
        Config.SpiritCfg cfg = DictionGet(ref mDicTplSpiritData, equipId);
        if (cfg != null) {
            Config.SpiritAttrEffectType sat = ListUtils.Find(ref cfg.effectAttr, e => e.spiritLv == SpiritLV);
            if (sat != null) {
                return sat.spiritAttrEffect;
            }
        }
        return mListDefaultSpiritAttrEffect;
    }

    public Config.SpiritCostData GetSpiritCost(int innerLv, int _level, int _color) {
        return DictionGet(ref mDicTplspriritCost, GetSpiritKey(innerLv, _level, _color));
    }

    private int GetSpiritKey(int innerLv, int level, int color) {
        // The key is the hash of a string such as "I1L30C4" for innerLv 1, level 30 and color 4.
        // Both the fill in OnInit and the read here use this method, so the keys agree.
        return ("I" + innerLv + "L" + level + "C" + color).GetHashCode();
    }
    /// <summary>
    /// 检查配方是否可以使用
    /// </summary>
    /// <param name="recipe"></param>
    /// <returns></returns>
    public bool CanRecipeUse(Config.Composecfg recipe) {
        // Goes through the cost goods in order and stops at the first failure. For each item the
        // player must hold at least num. Then, for the strengthening-stone and precious-material
        // subtypes, the matching has-red-point flag is set, and the recipe passes only while the
        // matching first-red flag is true.
        bool useble = true;
        List<Config.ComposeGoodsType> goodslist = recipe.costGoods;
        for (int i = 0, imax = goodslist.Count; i < imax; ++i) {
            Config.ComposeGoodsType composeEquipmentItem = goodslist[i];
            
            int itemCountInPlayer = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(composeEquipmentItem.cfgId);

            // This check runs before the subtype flags, so an item the player is short of stops
            // the loop without setting mIsStoneHasRedPoint or mIsMetiHasRedPoint for that item.
            if (composeEquipmentItem.num > itemCountInPlayer) {
                useble = false;
                break;
            }
            //现在强化石和贵重材料不用可合成数量来做标准了，如果有一个有，就可以了
            if (recipe.recipesubtype.subtypedes == "强化石") {
                mIsStoneHasRedPoint = true;
                if (!mIsFirstStoneRed) {
                    useble = false;
                    break;
                }

            } else if (recipe.recipesubtype.subtypedes == "贵重材料") {
                mIsMetiHasRedPoint = true;
                if (!mIsFirstMetiRed) {
                    useble = false;
                    break;
                }
            }
        }
        return useble;
    }
    /// <summary>
    /// 一级菜单是否有显示
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public bool CheckFRHint(Recipe r) {
        // Once the gemstone transformation menu has been clicked, its top-level entry stops
        // showing a hint, whatever its sub-recipes hold.
        if (r.type == "gemstone_transformation" && BeenClickGemStoneTransformation) {
            return false;
        }
        List<SubRecipe> sl = r.subrecipelist;
        for (int i = 0, imax = sl.Count; i < imax; ++i) {
            if (CheckSRHint(sl[i])) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 二级菜单是否有显示+n(n>0),该物品还没点击过
    /// </summary>
    /// <param name="sr"></param>
    /// <returns></returns>
    public bool CheckSRHint(SubRecipe sr) {
        // The level comes from the cache, so it follows OnPlayerInfoUpdate rather than reading the
        // player each time. Coin is read once for the whole loop.
        int level = GetPlayerLv();
        int coin = PlayerManager.me.coin;
        
        List<Config.Composecfg> fl = sr.composecfglist;
        for (int i = 0, imax = fl.Count; i < imax; ++i) {
            Config.Composecfg composecfg = fl[i];

            if (composecfg.lv > level) {
                continue;
            }
            if (!CanRecipeUse(composecfg)) {
                continue;
            }
            // A recipe counts only if ItemManager flags the first goods of its first product as
            // needing a hint and its money cost fits the current coin.
            if (ManagerTemplate<ItemManager>.instance.isNeedComposeHint(composecfg.composeGoods[0].goodsList[0].id) && composecfg.costMoney.value <= coin) {
                //熔炼红点
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 二级和三级菜单列表最大有效数
    /// </summary>
    private void CalMaxRecipeMenuNum() {
        // Records the largest sub-recipe count of any top-level recipe and the largest config
        // count of any sub-recipe; recipes with 2 and 5 sub-recipes give maxsub 5. It runs after
        // ClassifyRecipe finishes, so it sees the final menu.
        int maxsub = 0;
        int maxfinal = 0;

        List<Recipe> recipelist = GetListRecipe();
        ListUtils.ForEach(ref recipelist, delegate(Recipe r) {

            if (r.subrecipelist.Count > maxsub) {
                maxsub = r.subrecipelist.Count;
            }

            ListUtils.ForEach(ref r.subrecipelist, (sr) => {
                if (sr.composecfglist.Count > maxfinal) {
                    maxfinal = sr.composecfglist.Count;
                }
            });
        });
        mSubRecipeMaxNum = maxsub;
        mFinalRecipeMaxNum = maxfinal;
    }

    public bool HasRecipeCanUse() {
        // Returns true as soon as one top-level recipe has a hint. CheckPageComposeHint uses this
        // result to set the compose red point.
        for (int i = 0, imax = mRecipelist.Count; i < imax; ++i) {
            if (CheckFRHint(mRecipelist[i])) {
                return true;
            }
        }
        return false;
    }
}
