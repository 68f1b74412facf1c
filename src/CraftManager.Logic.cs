/*
 * Derives crafting figures from configs and inventory: whether the next strengthen level can
 * demote, the material lists of compose and evolution recipes with their descriptions, and how
 * many times a recipe can be composed from the items held. The compose count pairs
 * CollectRecipeMeterial with CalMaxComposeNum and caps the result at 99.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using PrireLin;
using UnityEngine;
using System.Linq;
using JsonFx.Json;
using NetProtocol;

/// <summary>
/// 强化 制作 合成 继承 洗练 鉴定
/// </summary>
public partial class CraftManager : ManagerTemplate<CraftManager> {
    /// <summary>
    /// 项目 装备强化
    /// </summary>
    /// <param name="strength"></param>
    /// <returns></returns>
    public bool StrenthenMayLevelDown(int curLevel) {

        // Looks at the config of the next level, so at level 5 the level 6 entry decides. A
        // missing entry or a zero demotion means no demotion.
        var strenghtenconfigable = DictionGet(ref mDicTplStrengthen, curLevel + 1);
        if (strenghtenconfigable != null && strenghtenconfigable.demotion != 0)
            return true;

        return false;
    }

    /// <summary>
    /// 从某合成配方里搜罗合成材料
    /// </summary>
    /// <param name="recipe"></param>
    /// <returns></returns>
    public List<RecipeMeterial> CollectRecipeMeterial(Config.Composecfg recipe) {
        List<RecipeMeterial> meteriallist = new List<RecipeMeterial>();
        ListUtils.ForEach(ref recipe.costGoods, (node, i) => {
            RecipeMeterial m = new RecipeMeterial();
            m.MeterialItem = node;
            // Only the first four materials get a description, from descType1 to descType4. Any
            // further material keeps MeterialDes unset.
            switch (i) {
            case 0:
                m.MeterialDes = recipe.costGoodsDesc.descType1;
                break;
            case 1:
                m.MeterialDes = recipe.costGoodsDesc.descType2;
                break;
            case 2:
                m.MeterialDes = recipe.costGoodsDesc.descType3;
                break;
            case 3:
                m.MeterialDes = recipe.costGoodsDesc.descType4;
                break;
            }

            meteriallist.Add(m);
        });

        return meteriallist;
    }

    public List<EvolutionMeterial> CollectEvolutionMeterial(Config.Gradualecfg evolution) {
        List<EvolutionMeterial> meteriallist = new List<EvolutionMeterial>();
        ListUtils.ForEach(ref evolution.costGoods, (node, i) => {
            EvolutionMeterial m = new EvolutionMeterial();
            m.MeterialItem = node;
            // Same index-to-description mapping as the compose materials, so a fifth material also
            // gets no description.
            switch (i) {
            case 0:
                m.MeterialDes = evolution.costGoodsDesc.descType1;
                break;
            case 1:
                m.MeterialDes = evolution.costGoodsDesc.descType2;
                break;
            case 2:
                m.MeterialDes = evolution.costGoodsDesc.descType3;
                break;
            case 3:
                m.MeterialDes = evolution.costGoodsDesc.descType4;
                break;
            }

            meteriallist.Add(m);
        });

        return meteriallist;
    }
    /// <summary>
    /// 合成材料可生产配方数量
    /// </summary>
    /// <param name="meteriallist"></param>
    /// <param name="lackingGoodsId"></param>
    /// <returns></returns>
    public int CalMaxComposeNum(List<RecipeMeterial> meteriallist, out int lackingGoodsId) {

        // The result is the smallest value of held items divided by required num across the
        // materials. lackingGoodsId is the first material whose value is zero. For example, 7 held
        // of 3 needed gives 2 and 1 held of 2 gives 0, so 0 is returned. With no non-null material
        // the result stays -1.
        int maxcount = -1;
        int teamGoodsId = -1;
        ListUtils.ForEach(ref meteriallist, (rm) => {
            if (rm.MeterialItem != null) {
                int itemCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(rm.MeterialItem.cfgId);
                int count = itemCount / rm.MeterialItem.num;
                                
                if (count <= 0 && teamGoodsId == -1) {
                    teamGoodsId = rm.MeterialItem.cfgId;
                }

                if (maxcount == -1) {
                    maxcount = count;
                } else {
                    if (count < maxcount) {
                        maxcount = count;
                    }
                }
            }
        });

        lackingGoodsId = teamGoodsId;
        return maxcount;
    }

    public int CalMaxComposeNum(Config.Composecfg recipe) {
        int maxcount = 0;
        int lackingGoodsId = -1;
        List<RecipeMeterial> meteriallist = CollectRecipeMeterial(recipe);
        maxcount = CalMaxComposeNum(meteriallist, out lackingGoodsId);
        // Capped at 99; a -1 from the overload passes through unchanged.
        maxcount = Mathf.Min(maxcount, 99);

        return maxcount;
    }
}
