/*
 * Stores the auto-combat options (guild and team masking flags, HP and MP protection thresholds
 * and potions, loot pickup filters) in PlayerPrefs and reads the stored value on each property
 * access. Init writes a full set of defaults and then applies the pickup flags. CheckToInit runs
 * Init only when the HP-protection key is missing, which acts as the first-run marker. InitPickUp
 * forwards each enabled pickup flag to MapItemManager. CanPickColorEquip answers per-color
 * equipment pickup from a cached char array of the stored '0'/'1' string.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class AutoAtkSettingData
{
    /// <summary>
    /// Cached characters of the color-equipment string, where index i is '1' when color i is picked
    /// up; the PickColorEquipData setter fills it, or CanPickColorEquip fills it lazily.
    /// </summary>
    public char[] colorValueCharArr;
    private Dictionary<int, int> tmpCanUseDrugDict = new Dictionary<int, int>();

    public int IsMaskGuild
    {
        get
        {
            return PlayerPrefs.GetInt("IsMaskGuild");
        }
        set
        {
            PlayerPrefs.SetInt("IsMaskGuild", value);
        }
    }

    /// <summary>
    /// Reads 0 when the key is missing; Init writes 30.
    /// </summary>
    public int PlayerCountValue
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerCountValue");
        }
        set
        {
            PlayerPrefs.SetInt("PlayerCountValue", value);
        }
    }

    public int IsMaskTeam
    {
        get
        {
            return PlayerPrefs.GetInt("IsMaskTeam");
        }
        set
        {
            PlayerPrefs.SetInt("IsMaskTeam", value);
        }
    }

    public int IsHPProtected
    {
        get
        {
            return PlayerPrefs.GetInt("IsHPProtected");
        }
        set
        {
            PlayerPrefs.SetInt("IsHPProtected", value);
        }
    }

    public int IsMPProtected
    {
        get
        {
            return PlayerPrefs.GetInt("IsMPProtected");
        }
        set
        {
            PlayerPrefs.SetInt("IsMPProtected", value);
        }
    }

    /// <summary>
    /// Init writes 0.8f here and 0.2f for LimitMPValue.
    /// </summary>
    public float LimitHPValue
    {
        get
        {
            return PlayerPrefs.GetFloat("LimitHPValue");
        }
        set
        {
            PlayerPrefs.SetFloat("LimitHPValue", value);
        }
    }

    public float LimitMPValue
    {
        get
        {
            return PlayerPrefs.GetFloat("LimitMPValue");
        }
        set
        {
            PlayerPrefs.SetFloat("LimitMPValue", value);
        }
    }

    public int HPItemID
    {
        get
        {
            // The stored choice is returned only when the scan below never reaches a usable
            // configured potion.
            int itemId = PlayerPrefs.GetInt("HPItemID");
            // Copies the configured auto-use HP item IDs from the first constant-table row.
            List<int> hpIdList = new List<int>(ConfigDataManage.getInstance().DataConstantTbl.data[0].autoUseHpIds);
            // Scans from the end and overwrites itemId with each usable entry, stopping at the
            // first entry whose level or inner level the player lacks. The result is the
            // lowest-indexed entry of the usable run at the end of the list. Example: for [a,b,c]
            // where all are usable the result is a; if b is too high the result is c; if c is too
            // high the stored ID is returned.
            for (int i = hpIdList.Count - 1; i >= 0; i--)
            {
                Goodscfg goodcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(hpIdList[i]);
                // Entries without a goods config are skipped and do not end the scan.
                if (goodcfg == null)
                {
                    continue;
                }
                if (PlayerManager.me.lv < goodcfg.level || PlayerManager.me.inner_lv < goodcfg.innerLevel)
                {
                    break;
                }
                itemId = hpIdList[i];
            }
            return itemId;
        }
        set
        {
            // The getter overrides the stored value whenever a configured potion is usable.
            PlayerPrefs.SetInt("HPItemID", value);
        }
    }

    public int MPItemID
    {
        get
        {
            int mpid = PlayerPrefs.GetInt("MPItemID");
            // A stored 0, which includes a missing key, falls back to the same ID that Init
            // writes.
            if (mpid == 0)
            {
                mpid = 201006;
            }
            return mpid;
        }
        set
        {
            PlayerPrefs.SetInt("MPItemID", value);
        }
    }

    public int IsPickCoin
    {
        get
        {
            // These defaults apply only while a key is missing: coin and medicine off, equipment,
            // items and cards on.
            return PlayerPrefs.GetInt("IsPickCoin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("IsPickCoin", value);
        }
    }

    public int IsPickEquip
    {
        get
        {
            return PlayerPrefs.GetInt("IsPickEquip", 1);
        }
        set
        {
            PlayerPrefs.SetInt("IsPickEquip", value);
        }
    }


    public int IsPickMedic
    {
        get
        {
            return PlayerPrefs.GetInt("IsPickMedic", 0);
        }
        set
        {
            PlayerPrefs.SetInt("IsPickMedic", value);
        }
    }

    public int IsPickItem
    {
        get
        {
            return PlayerPrefs.GetInt("IsPickItem", 1);
        }
        set
        {
            PlayerPrefs.SetInt("IsPickItem", value);
        }
    }

    public int IsPickCard
    {
        get
        {
            return PlayerPrefs.GetInt("IsPickCard", 1);
        }
        set
        {
            PlayerPrefs.SetInt("IsPickCard", value);
        }
    }

    public int IsPickStone
    {
        get
        {
            return PlayerPrefs.GetInt("IsPickStone");
        }
        set
        {
            PlayerPrefs.SetInt("IsPickStone", value);
        }
    }

    public int IsPickAllItem
    {
        get
        {
            return PlayerPrefs.GetInt("IsPickAllItem");
        }
        set
        {
            PlayerPrefs.SetInt("IsPickAllItem", value);
        }
    }

    public string PickColorEquipData
    {
        get
        {
            // Uses the key IsPickSpecialEquip rather than the property name. Init stores "01111",
            // which rejects color 0 and accepts colors 1 to 4.
            return PlayerPrefs.GetString("IsPickSpecialEquip");
        }
        set
        {
            PlayerPrefs.SetString("IsPickSpecialEquip", value);
            // Refreshes the cached array so that CanPickColorEquip sees the new string at once;
            // value must not be null.
            colorValueCharArr = value.ToCharArray();
        }
    }
    /// <summary>
    /// 初始化，
    /// </summary>
    public void Init()
    {
        // Writes defaults unconditionally and overwrites saved choices; the pickup keys are not
        // written here, so their getter defaults stay in effect.
        PlayerPrefs.SetInt("IsMaskGuild", 0);
        PlayerPrefs.SetInt("IsMaskTeam", 0);
        PlayerPrefs.SetInt("PlayerCountValue", 30);
        PlayerPrefs.SetInt("IsHPProtected", 1);
        PlayerPrefs.SetInt("IsMPProtected", 1);
        PlayerPrefs.SetFloat("LimitHPValue", 0.8f);
        PlayerPrefs.SetInt("HPItemID", 320102);
        PlayerPrefs.SetFloat("LimitMPValue", 0.2f);
        PlayerPrefs.SetInt("MPItemID", 201006);
        PlayerPrefs.SetString("IsPickSpecialEquip", "01111");
        InitPickUp();
    }

    public void InitPickUp()
    {
        // Only enables types: a flag of 0 makes no call for that type, and the stone and all-item
        // flags are not forwarded here.
        if (IsPickEquip == 1)
        {
            ManagerTemplate<MapItemManager>.instance.SetMapItemPickUpEnum(MapItemPickUpGoodsType.Equip);
        }
        if (IsPickItem == 1)
        {
            ManagerTemplate<MapItemManager>.instance.SetMapItemPickUpEnum(MapItemPickUpGoodsType.Item);
        }
        if (IsPickCard == 1)
        {
            ManagerTemplate<MapItemManager>.instance.SetMapItemPickUpEnum(MapItemPickUpGoodsType.Card);
        }
        if (IsPickMedic == 1)
        {
            ManagerTemplate<MapItemManager>.instance.SetMapItemPickUpEnum(MapItemPickUpGoodsType.Medicine);
        }
        if (IsPickCoin == 1)
        {
            ManagerTemplate<MapItemManager>.instance.SetMapItemPickUpEnum(MapItemPickUpGoodsType.Coin);
        }
    }

    public bool CanPickColorEquip(int color)
    {
        // Fills lazily from PlayerPrefs on first use; a missing key gives an empty string and so
        // an empty array.
        if (colorValueCharArr == null)
        {
            colorValueCharArr = PickColorEquipData.ToString().ToCharArray();

        }
        // Colors past the end of the string are refused. Example with "01111": color 0 gives
        // false, color 3 gives true and color 7 gives false.
        return colorValueCharArr.Length > color && colorValueCharArr[color] == '1';
    }

    public void CheckToInit()
    {
        // The key exists once Init or the IsHPProtected setter has stored it, so later calls keep
        // the user's settings.
        if (!PlayerPrefs.HasKey("IsHPProtected"))
        {
            Init();
        }
    }
}
