/*
 * Orders team-boss drop goods for display by their goods config. Higher colour comes first, then
 * equipment (type 1 or mount equipment) before other goods. Equipment is then ordered by level,
 * highest first, and other goods by level and then by ascending subtype.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;

public class SortDropItemById : IComparer<TeamBossGoods>
{
    public int Compare(TeamBossGoods goods1, TeamBossGoods goods2)
    {
        // Goods with no config go after those with one; two without config compare as equal.
        Config.Goodscfg cfg1 = ItemManager.instance.GetGoodsCfg(goods1.id);
        Config.Goodscfg cfg2 = ItemManager.instance.GetGoodsCfg(goods2.id);
        if (cfg1 != null && cfg2 != null)
        {
            if (cfg1.color != cfg2.color)
            {
                // Arguments are swapped to sort descending: colour 5 against colour 3 gives a
                // negative result, so colour 5 sorts first.
                return cfg2.color.CompareTo(cfg1.color);
            }
            else
            {
                bool isCfg1Equip = cfg1.type == 1 || cfg1.type == Config.ConfigGroup.GOODS_TYPE_MOUNT_EQUIP;
                bool isCfg2Equip = cfg2.type == 1 || cfg2.type == Config.ConfigGroup.GOODS_TYPE_MOUNT_EQUIP;
                if (isCfg1Equip && !isCfg2Equip)
                {
                    return -1;
                }
                else if (!isCfg1Equip && isCfg2Equip)
                {
                    return 1;
                }
            
                if (isCfg1Equip && isCfg2Equip)
                {
                    // Equipment of the same colour is ordered by level, highest first, with no
                    // further tie-break.
                    return cfg2.level.CompareTo(cfg1.level);
                }

                // Non-equipment goods are ranked by level, highest first; equal levels by subtype.
                if (cfg1.level != cfg2.level)
                {
                    return cfg2.level.CompareTo(cfg1.level);
                }
                else
                {
                    return cfg1.subtype.CompareTo(cfg2.subtype);
                }
            }
        }
        else
        {
            // false sorts before true, so a goods item with a config gets -1 against one without.
            return (cfg1 == null).CompareTo(cfg2 == null);
        }
    }
}
