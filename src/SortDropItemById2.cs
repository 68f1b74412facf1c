/*
 * Orders TypeNum rewards for display by the goods config found from each entry's type. Higher
 * colour comes first, then equipment (type 1 or mount equipment) before other goods. Equipment is
 * then ordered by config id, highest first, and other goods by level, highest first, then by
 * ascending subtype. Entries without a config sort last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;

public class SortDropItemById2 : IComparer<TypeNum>
{
    public int Compare(TypeNum goods1, TypeNum goods2)
    {
        Config.Goodscfg cfg1 = ItemManager.instance.GetGoodsCfg(goods1.type);
        Config.Goodscfg cfg2 = ItemManager.instance.GetGoodsCfg(goods2.type);
        if (cfg1 != null && cfg2 != null)
        {
            if (cfg1.color != cfg2.color)
            {
                // Arguments are swapped to sort descending, so colour 5 comes before colour 3.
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
                    // Equal-colour equipment is ordered by descending config id, not level.
                    return cfg2.id.CompareTo(cfg1.id);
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
            // false sorts before true, so configured goods come before unconfigured ones, and two
            // unconfigured goods compare equal.
            return (cfg1 == null).CompareTo(cfg2 == null);
        }
    }
}
