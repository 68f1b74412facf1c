/*
 * Turns tip requests into a PureMVC "SHOP_TIPS" notification and builds the tooltip data shown for
 * items and equipment. Every ShowTip overload fills a TipsResp made by CreateResp and ends in the
 * three-argument ShowTip, which wraps it in a TipShowData; server tips arrive through the
 * TIPS_RESP listener that OnInit registers and OnDispose removes. OnInit also loads the tips
 * table, whose contents become OTManager text under "tips_<id>" keys, and the loading-hint table
 * read by GetRandomLoadingHint. GetAllTipsContentForSunny fills one TipsExData by calling the
 * private set* helpers in a fixed order, then adds suit and comparison blocks, using
 * ReturnCompareProperty to turn each item into summed key/value pairs. ShowMaterialOutPutPanel
 * builds the parameters for an alert panel and opens it through ShowAlertPanel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Config;
using PrireLin.Managers;
using NetProtocol;

public class TipsManager : ManagerTemplate<TipsManager>
{
    public const string CLEAR_BILIBILI = "CLEAR_BILIBILI"; // event on this manager that clears the scrolling messages
    public enum TipType { PartyTeamIsFound = 357, PartyTeamIsOK = 359, PartyInfoKickTeam = 360, TipSendConvene = 361, TipCanNotSendCovene = 363 } // the party tips' TipsDataTbl ids
    public static int GuidePerformenUpTipsId = 596;
    public static int GuideChangeFightModeTipsIdOne = 5961;
    public static int GuideChangeFightModeTipsIdTwo = 5962;
    public static int GuideSelectTargetTipsIdOne = 5963;
    public static int GuideSelectTargetTipsIdTwo = 5964;
   
    public enum TipsOption
    {
        NONE = 0,
    }

    /// <summary>
    /// Payload of the "SHOP_TIPS" notification: the response to show, a group name that is
    /// "default" unless a caller passes one, and an option value whose only member here is NONE.
    /// </summary>
    public class TipShowData
    {
        public NetProtocol.TipsResp Data;
        public string Group;
        public TipsOption TipsOption;
        public TipShowData(NetProtocol.TipsResp _data, string _group, TipsOption _tipsOption)
        {
            this.Data = _data;
            this.Group = _group;
            this.TipsOption = _tipsOption;
        }
    }

    /// <summary>
    /// Set in OnInit and read by GetData, so GetData and GetTipsContentById need OnInit to have run
    /// first.
    /// </summary>
    private Config.TipsDataTbl tipsDataTbl;
    /// <summary>
    /// Static and left null until OnInit runs; GetRandomLoadingHint checks for null and returns an
    /// empty string in that case.
    /// </summary>
    private static Config.CfgLoadingHintTbl loadingHintTpl;
    public int BilibiliTipsShowCount;
    /// <summary>
    /// Labels for the comparison blocks in GetAllTipsContentForSunny, indexed by the position of
    /// each compared item; only the first two entries hold text and the remaining four are empty
    /// strings.
    /// </summary>
    private string[] mBufDec = new string[] { "[f0e5cc]佩戴后属性", "[f0e5cc]佩戴后属性(右)", string.Empty, string.Empty, string.Empty, string.Empty };

    #region Fuction
    /// <summary>
    /// Registers each configured tip's content as OTManager text and starts listening for server
    /// tips, so that keyed lookups and incoming responses work once the manager is up.
    /// </summary>
    protected override void OnInit()
    {
        tipsDataTbl = ConfigDataManage.getInstance().TipsDataTbl;
        foreach (TipsData item in tipsDataTbl.data)
        {
            // The HasOT check means text already stored under a key stays as it is; a tips row
            // whose key is already present, including a later row with a repeated tipsId, does not
            // overwrite it.
            if (!OTManager.instance.HasOT(GetTipsStrID(item.tipsId)))
            {
                OTManager.instance.AddOT(GetTipsStrID(item.tipsId), item.content);
            }
        }

        loadingHintTpl = ConfigDataManage.getInstance().CfgLoadingHintTbl;
        // The same OnTipsResp delegate is passed to RemoveProtocolListent in OnDispose, so both
        // calls use one listener.
        ProtocolManager.instance.AddProtocolListent(CommandCode.TIPS_RESP, OnTipsResp);
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TIPS_RESP, OnTipsResp);
    }

    /// <summary>
    /// Picks a uniformly random row of the loading-hint table; the integer overload of
    /// UnityEngine.Random.Range excludes its maximum, so with 5 rows index is 0 to 4.
    /// </summary>
    public string GetRandomLoadingHint()
    {
        string hint = string.Empty;
        if (loadingHintTpl != null)
        {
            int index = UnityEngine.Random.Range(0, loadingHintTpl.data.Count);
            hint = loadingHintTpl.data[index].hint;
        }

        return hint;
    }

    /// <summary>
    /// Gives every collection field a zero-length array, so code that reads a locally built tip
    /// gets empty arrays rather than null for the fields the caller does not set.
    /// </summary>
    public static NetProtocol.TipsResp CreateResp()
    {
        NetProtocol.TipsResp resp = new NetProtocol.TipsResp();
        resp.item_infos = new NetProtocol.ItemSnapshot[0];
        resp.player_list = new NetProtocol.PlayerSnapshot[0];
        resp.scene_list = new int[0];
        resp.text_list = new string[0];

        return resp;
    }

    /// <summary>
    /// The protocol callback passes the decoded message as its second argument; a value that is not
    /// a TipsResp becomes null through the as cast and is still forwarded to ShowTip.
    /// </summary>
    private void OnTipsResp(params object[] args)
    {
        NetProtocol.TipsResp resp = args[1] as NetProtocol.TipsResp;
        ShowTip(resp);
    }

    /// <summary>
    /// Resolves the text key with its format arguments through OTManager and shows the result
    /// through ShowTip(string), that is, as tip id 1 with one text entry.
    /// </summary>
    public static void ShowOTTip(string otkey, params string[] obj)
    {
        ShowTip(OTManager.Get(otkey, obj));
    }
    /// <summary>
    /// Builds tip 1080 with two text entries: the OTManager text found under the property's enum
    /// name, then the numeric value, for example "&lt;text for the key&gt;" and "250".
    /// </summary>
    public static void ShowPropertyObtainTip(PlayerProperty.IntPropertyUpdateType property, long val)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = 1080;
        resp.text_list = new string[2] {
            OTManager.Get(property.ToString())
           , val.ToString()
         };
        ShowTip(resp);
    }

    /// <summary>
    /// Same tip 1080 as the overload above, but the caller supplies both strings already formatted.
    /// </summary>
    public static void ShowPropertyObtainTip(string property, string val)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = 1080;
        resp.text_list = new string[2] {
            property
           , val
         };
        ShowTip(resp);
    }

    /// <summary>
    /// Passes the caller's array as text_list as it is. A call with exactly one string binds to
    /// ShowTip(int, string) and a call with none binds to ShowTip(int), because C# prefers an
    /// overload that matches without expanding params.
    /// </summary>
    public static void ShowTip(int tipsID, params string[] contents)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = tipsID;
        resp.text_list = contents;

        ShowTip(resp);
    }

    public static void ShowTip(int tipsID)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = tipsID;
        resp.text_list = new string[0];

        ShowTip(resp);
    }

    /// <summary>
    /// Free text is sent as tip id 1 with the message as its only text entry; NormalTips builds the
    /// same response without showing it.
    /// </summary>
    public static void ShowTip(string msg)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = 1;
        resp.text_list = new string[1] {
            msg
         };
        ShowTip(resp);
    }

    /// <summary>
    /// Uses the group name "default"; callers that need a separate group call the two- or
    /// three-argument overload.
    /// </summary>
    public static void ShowTip(NetProtocol.TipsResp tipsResp)
    {
        ShowTip(tipsResp, "default");
    }



    public static void ShowTip(int tipsID, string content)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = tipsID;
        resp.text_list = new string[1] { content };

        ShowTip(resp);
    }

    public static void ShowTip(NetProtocol.TipsResp tipsResp, string group)
    {
        ShowTip(tipsResp, group, TipsOption.NONE);
    }

    /// <summary>
    /// Every ShowTip path ends here. The tip is not shown directly; it is broadcast as a
    /// "SHOP_TIPS" notification through the PureMVC facade, and whatever handles that name displays
    /// it.
    /// </summary>
    public static void ShowTip(NetProtocol.TipsResp tipsResp, string group, TipsOption tipsOption)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOP_TIPS", new TipShowData(tipsResp, group,tipsOption));
    }

    /// <summary>
    /// Builds the OTManager key for a tip id, for example 357 becomes "tips_357"; OnInit registers
    /// table content under these same keys.
    /// </summary>
    public static string GetTipsStrID(int tipsID)
    {
        return "tips_" + tipsID;
    }


    /// <summary>
    /// Builds the same one-line tip id 1 response as ShowTip(string) but returns it without sending
    /// a notification, so the caller decides when and how to show it.
    /// </summary>
    public static NetProtocol.TipsResp NormalTips(string msg)
    {
        NetProtocol.TipsResp resp = CreateResp();
        List<string> tem = new List<string>();
        tem.Add(msg);
        resp.tips_id = 1;
        resp.text_list = tem.ToArray();
        return resp;
    }

    /// <summary>
    /// num is already a string, so ToString returns the same text; the value becomes the tip's only
    /// text entry.
    /// </summary>
    public void ShowNumChangeTip(int tipsID, string num)
    {
        NetProtocol.TipsResp resp = CreateResp();
        resp.tips_id = tipsID;
        resp.text_list = new string[1] { num.ToString() };
        ShowTip(resp);
    }

    /// <summary>
    /// Linear search of the tips table; returns the first row whose tipsId matches, or null when
    /// none does.
    /// </summary>
    public Config.TipsData GetData(int tipsID)
    {
        return tipsDataTbl.data.Find(delegate(TipsData e)
        {
            return e.tipsId == tipsID;
        });
    }

    /// <summary>
    /// Returns an empty string after logging an error when the id has no row, so callers get text
    /// but cannot tell a missing row from empty content.
    /// </summary>
    public string GetTipsContentById(int tipsID)
    {
        Config.TipsData tipsData = GetData(tipsID);

        if (tipsData == null)
        {
            JZLog.LogError("没有找到对应的tips配置，配置id：" + tipsID);
            return string.Empty;
        }

        return tipsData.content;
    }

    /// <summary>
    /// Returns null for any item whose type is not 1, 11, mount equipment or gemstone, and for the
    /// stone-exp subtype; setTipsBasicProperty then adds no basic-property block.
    /// </summary>
    private List<ItemManager.ItemProperty> getBasicProperty(InvGameItem item, int strengthenLv)
    {
        List<ItemManager.ItemProperty> basic_proty = null;
        if (item.itemcfg.type == 1 || item.itemcfg.type == 11 || item.itemcfg.type == ConfigGroup.GOODS_TYPE_MOUNT_EQUIP || item.itemcfg.type == ConfigGroup.GOODS_TYPE_GEMSTONE)
        {
            if (item.itemcfg.subtype != ConfigGroup.GOODS_SUBTYPE_STONE_EXP)
            {
                // Types 11 and mount equipment skip to the else branch and use the stone formatter
                // on the configured properties, with no server values and no extra coloring.
                if (item.itemcfg.type != 11 && item.itemcfg.type != ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
                {
                    basic_proty = ItemManager.instance.FormatItemProperty(item.itemcfg.equipAttr.addProperty);

                    bool isOtherPlayerEquipAdd = false;
                    // Server property values replace the config-only list only when the item has
                    // runtime info, a positive strengthen level and a non-empty property list;
                    // FormatEquipProperty_sunny then combines config and server values.
                    if (item.miteminfo != null && strengthenLv > 0 && item.miteminfo.property_list != null && item.miteminfo.property_list.Length > 0)
                    {
                        isOtherPlayerEquipAdd = true;
                        List<NetProtocol.GoodsPropertyList> pro_list = new List<NetProtocol.GoodsPropertyList>(item.miteminfo.property_list);
                        basic_proty = ItemManager.instance.FormatEquipProperty_sunny(item.itemcfg.equipAttr.addProperty, pro_list, true);
                    }
                    // On the config-only path each key and value is wrapped in the colorStringA
                    // prefix and closed with "[-]"; the combined list from
                    // FormatEquipProperty_sunny is used as returned.
                    if (!isOtherPlayerEquipAdd)
                    {
                        for (int i = 0; i < basic_proty.Count; i++)
                        {
                            basic_proty[i].key = ColorConst.colorStringA + basic_proty[i].key + "[-]";
                            basic_proty[i].value = ColorConst.colorStringA + basic_proty[i].value + "[-]";
                        }
                    }
                }
                else
                {
                    basic_proty = ItemManager.instance.FormatItemPropertyStone(item.itemcfg.equipAttr.addProperty);
                }
            }
        }

        return basic_proty;
    }

    /// <summary>
    /// Dereferences item.miteminfo before any null check, so it needs runtime item info;
    /// setTipsStrengthProperty only calls it after checking that miteminfo is not null.
    /// </summary>
    private List<ItemManager.ItemProperty> getStrengthProperty(InvGameItem item, int strengthenLv)
    {
        List<ItemManager.ItemProperty> strength_proty = null;
        // Returns null unless the item is type 11 with a positive strengthen level or stone level
        // and a non-empty server property list.
        if (strengthenLv > 0 || item.miteminfo.stone_lv > 0)
        {
            if (item.itemcfg.type == 11)
            {
                if (item.miteminfo.property_list.Length > 0)
                {
                    List<NetProtocol.GoodsPropertyList> pro_list = new List<NetProtocol.GoodsPropertyList>(item.miteminfo.property_list);
                    List<NetProtocol.GoodsPropertyList> real_pro_list = new List<NetProtocol.GoodsPropertyList>();
                    foreach (NetProtocol.GoodsPropertyList propertyItem in pro_list)
                    {
                        // With a stone level above zero only keys that isCanAdd accepts are kept;
                        // at stone level 0 every server property is kept.
                        byte key = propertyItem.key;
                        if (item.miteminfo.stone_lv > 0)
                        {
                            //宝石属性存在可升级和不可升级的属性
                            if (ItemManager.instance.isCanAdd(key))
                            {
                                real_pro_list.Add(propertyItem);
                            }
                        }
                        else
                        {
                            real_pro_list.Add(propertyItem);
                        }
                    }
                    strength_proty = ItemManager.instance.FormatItemProperty(real_pro_list);
                }
            }
        }

        return strength_proty;
    }


    /// <summary>
    /// Reads the first equipped item whose subtype is the weapon subtype and adds a "tip_lucky"
    /// entry with sortId 70; nothing is added when no weapon is equipped.
    /// </summary>
    private void setWeaponLucky(TipsExData tc)
    {
        InvGameItem weapon = ItemManager.instance.EquipList.Find(delegate (InvGameItem e)
        {
            return e.itemcfg.subtype == ConfigGroup.GOODS_SUBTYPE_EQUIP_WEAPON;
        });
        if (weapon != null)
        {
            long lucky_value = weapon.luck;
            string luckyString = "";
            // A positive luck gets a color code and a leading "+", so 3 becomes "+3" in that
            // color; 0 or a negative value such as -2 is shown plain as "0" or "-2".
            if (lucky_value > 0)
            {
                luckyString = "[44fd6c]" + "+" + weapon.luck.ToString();
            }
            else
            {
                luckyString = weapon.luck.ToString();
            }
            tc.AddPro("tip_lucky", luckyString, string.Empty, 70);
        }
    }

    /// <summary>
    /// Adds the "property_title_base" block with the given sortId only when getBasicProperty
    /// returned a list, which depends on item type and subtype.
    /// </summary>
    private void setTipsBasicProperty(TipsExData tc, InvGameItem item, int sortId, int strengthenLv)
    {
        List<ItemManager.ItemProperty> _basicProperty = getBasicProperty(item, strengthenLv);
        if (_basicProperty != null)
        {
            tc.AddPro("property_title_base", string.Empty, string.Empty, sortId, 0, _basicProperty);
        }
    }

    private void setTipsStrengthProperty(TipsExData tc, InvGameItem item, int sortId, int strengthenLv)
    {
        if (item.miteminfo != null)
        {
            //强化加成属性
            List<ItemManager.ItemProperty> _strengthProperty = getStrengthProperty(item, strengthenLv);
            if (_strengthProperty != null)
            {
                tc.AddPro("property_title_strengthen", string.Empty, string.Empty, sortId, 0, _strengthProperty);
            }
        }
    }

    /// <summary>
    /// Only type 1 items get a random-property block. An item without runtime info shows the
    /// largest configured roll count, and an item with runtime info shows its actual rolled
    /// properties.
    /// </summary>
    private void setTipsRandProperty(TipsExData tc, InvGameItem item, int sortId)
    {
        if (item.itemcfg.type != 1)
        {
            return;
        }

        if (item.miteminfo == null)
        {
            List<Config.EquipRandNumber> randNums = item.itemcfg.maxRandNum;
            if (randNums != null && randNums.Count > 0)
            {
                // The maximum starts at 0, so roll counts [2, 4, 3] give 4 and a list with no
                // positive counts gives 0.
                int _maxRandNum = 0;
                for (int i = 0; i < randNums.Count; i++)
                {
                    if (_maxRandNum < randNums[i].num)
                    {
                        _maxRandNum = randNums[i].num;
                    }
                }
                tc.AddPro("property_title_random", ColorConst.colorString04 + "+" + _maxRandNum + "随机洗练属性，获得后解锁", string.Empty, sortId);
            }
        }
        else if (item.miteminfo.rand_property_list != null && item.miteminfo.rand_property_list.Length > 0)
        {
            List<NetProtocol.RandPropertyList> rand_list = new List<NetProtocol.RandPropertyList>(item.miteminfo.rand_property_list);
            var property_list = ItemManager.instance.FormatItemRandomProperty(rand_list, item);
            tc.AddPro("property_title_random", string.Empty, string.Empty, sortId, 0, property_list);
        }
    }

    /// <summary>
    /// Only type 1 items are handled: the current spirit level is 0 without runtime info and
    /// spirit_lv otherwise, and the max level comes from item.mitemcfg.
    /// </summary>
    private void setZhulingProperty(TipsExData tc, InvGameItem item, int sortId)
    {
        if (item.itemcfg.type == 1)
        {
            tc.maxzhulingLevel = item.mitemcfg.maxSpiritNum;
            if (item.miteminfo == null)
            {
                tc.zhulingLevel = 0;
            }
            else
            {
                tc.zhulingLevel = item.miteminfo.spirit_lv;
            }

            // A max spirit level of 0 skips the block; otherwise the config rows for the current
            // level are looked up, formatted, and added only when at least one row exists.
            if (item.mitemcfg.maxSpiritNum != 0)
            {
                List<Config.SpiritAttrEffect> spiritCfg = CraftManager.instance.GetCraftSpirtiCfg(item.mitemcfg.id, tc.zhulingLevel);
                List<ItemManager.ItemProperty> t_spiritCfg = ItemManager.instance.FormatItemSpiritProperty(spiritCfg);
                if (spiritCfg.Count > 0)
                {
                    tc.AddPro("property_zhuling", string.Empty, string.Empty, sortId, 0, t_spiritCfg);
                }
            }
        }
    }

    /// <summary>
    /// Walks every cell of the gem column, building one display string and summing the attributes
    /// of valid gems by property type; a null column adds nothing.
    /// </summary>
    private void setTipsGemstone(TipsExData tc, InvGameItem item, NetProtocol.GemstoneColumnInfo stone, int sortId)
    {
        if (stone != null)
        {
            string gemstoneInfo = string.Empty;

            List<Config.PropertyList> sumPropertyList = new List<Config.PropertyList>();
            for (int i = 0; i < stone.cells.Length; i++)
            {
                Config.Goodscfg goodCfg = ItemManager.instance.GetGoodsCfg(stone.cells[i].goods_id);
                if (goodCfg != null)
                {
                    if (stone.cells[i].is_valid == 1)
                    {
                        // New PropertyList objects are created for the sum, so the += on later
                        // gems changes only this local list and not the goods config entries.
                        foreach (Config.PropertyList property in goodCfg.equipAttr.addProperty)
                        {
                            var find_index = sumPropertyList.FindIndex(delegate (Config.PropertyList e) { return e.propertyType == property.propertyType; });
                            if (find_index != -1)
                            {
                                sumPropertyList[find_index].propertyValue += property.propertyValue;
                            }
                            else
                            {
                                Config.PropertyList temp = new Config.PropertyList();
                                temp.propertyType = property.propertyType;
                                temp.propertyValue = property.propertyValue;
                                sumPropertyList.Add(temp);
                            }
                        }
                    }
                    else
                    {
                        // Each cell adds one segment ending in "#": a valid gem adds its icon, a
                        // gem flagged invalid adds "$" before the icon, an empty cell adds
                        // "empty", and an empty invalid cell adds "@empty". Valid gem A, invalid
                        // gem B, then an empty cell give "A#$B#empty#".
                        gemstoneInfo = gemstoneInfo + "$";
                    }
                    gemstoneInfo = gemstoneInfo + goodCfg.icon;
                }
                else
                {
                    if (stone.cells[i].is_valid != 1)
                    {
                        gemstoneInfo += "@";
                    }
                    gemstoneInfo = gemstoneInfo + "empty";
                }
                gemstoneInfo = gemstoneInfo + "#";
            }
            // Both the icon line and the summed-attribute block depend on at least one valid gem
            // having properties; a column holding only empty or invalid cells adds neither. The
            // attribute block uses sortId + 1 so it follows the icon line.
            if (sumPropertyList.Count > 0)
            {
                List<ItemManager.ItemProperty> temp_list = ItemManager.instance.FormatItemPropertyStone(sumPropertyList);
                tc.AddPro("equip_gmestone_list", gemstoneInfo, string.Empty, sortId);
                tc.AddPro("mosaic_title_stone", string.Empty, string.Empty, sortId + 1, 0, temp_list);
            }
        }
    }


    /// <summary>
    /// For mount equipment with an extra-attribute config row, adds that row's attributes under a
    /// title taken from the row's condition text, with sortId 50.
    /// </summary>
    private void setMountEquipProperty(TipsExData tc, InvGameItem item, bool isActive)
    {
        if (item.itemcfg.type == ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
        {
            Config.MountEquipExtraAttrs mountEquipcfg = ManagerTemplate<MountManager>.instance.GetMountEquipAddCfg(item.itemcfg.id);
            if (mountEquipcfg != null)
            {
                List<ItemManager.ItemProperty> t_gemstonePropertyList = ItemManager.instance.FormatItemPropertyStone(mountEquipcfg.attrs.add);
                tc.AddPro(mountEquipcfg.condition, string.Empty, string.Empty, 50, 0, t_gemstonePropertyList);
            }
        }
    }

    /// <summary>
    /// Returns an empty TipsExData for a null item. Otherwise it fills power, strengthen level and
    /// flags, then calls the block builders with fixed sortIds: basic 10, random 20, spirit 30,
    /// suit 40 and 41, gem 50 and 51, strengthen 100, and comparison blocks 1 upward.
    /// </summary>
    public TipsExData GetAllTipsContentForSunny(TIPS_TYPE type, InvGameItem item, int RoleInsure, bool isActive, NetProtocol.GemstoneColumnInfo stone, List<InvGameItem> CompareItemList, List<InvGameItem> allEquips = null)
    {
        TipsExData tc = new TipsExData();
        if (item == null)
        {
            return tc;
        }
  
        tc.toubao = RoleInsure;
        tc.luck = (int)item.luck;
        if (item.miteminfo != null)
        {
            // An item counts as another player's when this exact object is not in the local
            // EquipList, since the match is by reference. Its strengthen info then comes from the
            // player being inspected, looked up by equip slot.
            bool is_other_player_equip = ItemManager.instance.EquipList.Find(delegate(InvGameItem e)
            {
                return e == item;
            }) == null;

            NetProtocol.StrenInfo strenInfo = is_other_player_equip ? PlayerManager.instance.GetOtherPlayerStrenInfoByLoc(PlayerManager.instance.checkingPlayerStrenInfo, (byte)item.EquipPart) : PlayerManager.instance.GetStrenInfoByLoc((byte)item.EquipPart);
            // A missing strengthen record gives level 0. For an item without runtime info
            // qiangHualv keeps the TipsExData default, and that value is passed on to the block
            // builders.
            tc.qiangHualv = strenInfo==null?0:strenInfo.lv;
            tc.isEquip = item.itemcfg.type == 1;
            tc.isBind = item.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_BIND;
        }

        if (item.itemcfg.type == 1 || item.itemcfg.type == 11 || item.itemcfg.type == ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
        {
            // Power is computed only for types 1, 11 and mount equipment; all other items show 0.
            tc.ItemPower = (int)ItemManager.instance.CalEquipServerPower(item, false);
        }
        else
        {
            tc.ItemPower = 0;
        }
        
        setTipsBasicProperty(tc, item, 10, tc.qiangHualv);
        setTipsRandProperty(tc, item, 20);
        setZhulingProperty(tc, item, 30);
        setTipsStrengthProperty(tc, item, 100, tc.qiangHualv);
        setTipsGemstone(tc, item, stone, 50);
        //套装概念添加
        if (item.itemcfg.type == 11)
        {
            Config.CfgStoneSuit stonesuit = ItemManager.instance.GetStoneSuitCfg(item.itemcfg.suitId);
            UpdateSuitInfo(stonesuit, tc, 40);
        }
        if (item.itemcfg.type == 1)
        {
            UpdateEquipSuitInfo(item, tc, 40, allEquips);
        }
        // The current item is flattened once. Each compared item is flattened with the current
        // item's strengthen level and gets its own block, labelled from mBufDec by position, with
        // sortId i + 1 and a fixed trailing line when the current item is type 1.
        if (CompareItemList != null && CompareItemList.Count > 0)
        {
            List<NetProtocol.GoodsPropertyList> curequip = ReturnCompareProperty(item, tc.qiangHualv);
            for (int i = 0; i < CompareItemList.Count; i++)
            {
                List<NetProtocol.GoodsPropertyList> compare = ReturnCompareProperty(CompareItemList[i], tc.qiangHualv);
                string lastContent = string.Empty;
                if(item.itemcfg.type == 1)
                {
                    lastContent = "\n[00f000]                  强化等级可传承";
                }
   
                tc.AddPro(mBufDec[i], ItemManager.instance.FormatEquipCombineProperty_sunny(curequip, compare), lastContent, i + 1, 1, null);
            }
        }
        return tc;
    }

    /// <summary>
    /// Copies the scalar fields one by one and rebuilds addProperty with new PropertyList objects,
    /// so changing a value in the copy's addProperty list leaves the source config unchanged.
    /// </summary>
    private static Config.Goodscfg CloneGoodsConfig(Config.Goodscfg des)
    {
        Config.Goodscfg cfgCopy = new Config.Goodscfg();
        cfgCopy.id = des.id;
        cfgCopy.goodsName = des.goodsName;
        cfgCopy.icon = des.icon;
        cfgCopy.sceneResId = des.sceneResId;
        cfgCopy.panelResId = des.panelResId;
        cfgCopy.intro = des.intro;
        cfgCopy.type = des.type;
        cfgCopy.subtype = des.subtype;
        cfgCopy.bind = des.bind;
        cfgCopy.sellPrice = des.sellPrice;
        cfgCopy.sell = des.sell;
        cfgCopy.career = des.career;
        cfgCopy.sex = des.sex;
        cfgCopy.level = des.level;
        cfgCopy.color = des.color;
        cfgCopy.expireTime = des.expireTime;
        cfgCopy.maxOverlap = des.maxOverlap;
        cfgCopy.suitId = des.suitId;
        cfgCopy.canDecompose = des.canDecompose;
        cfgCopy.opearType = des.opearType;
        cfgCopy.useCond = des.useCond;
        cfgCopy.canCompose = des.canCompose;
        cfgCopy.canStrengthen = des.canStrengthen;
        cfgCopy.otherValue = des.otherValue;
        cfgCopy.otherBuffer = des.otherBuffer;
        cfgCopy.otherPackage = des.otherPackage;
        cfgCopy.otherProperty = des.otherProperty;
        cfgCopy.exp = des.exp;
        cfgCopy.score = des.score;
        cfgCopy.typeDes = des.typeDes;
        cfgCopy.name = des.name;
        cfgCopy.composeRecipeId = des.composeRecipeId;
        cfgCopy.canEvolution = des.canEvolution;
        cfgCopy.evolutionRecipe = des.evolutionRecipe;
        cfgCopy.cd = des.cd;

        cfgCopy.equipAttr = new EquipAttr();
        cfgCopy.equipAttr.percentageProperty = des.equipAttr.percentageProperty;
        cfgCopy.equipAttr.addProperty = new List<PropertyList>();
        for (int i = 0; i < des.equipAttr.addProperty.Count; i++)
        {
            PropertyList propertyCopy = new PropertyList();
            propertyCopy.propertyType = des.equipAttr.addProperty[i].propertyType;
            propertyCopy.propertyValue = des.equipAttr.addProperty[i].propertyValue;
            cfgCopy.equipAttr.addProperty.Add(propertyCopy);
        }
        return cfgCopy;
    }

    /// <summary>
    /// Flattens an item into key/value pairs for comparison, where each key is the byte value of
    /// the PlayerProperty enum member parsed from the config property name. Unsupported types and
    /// the stone-exp subtype return an empty or base-only list.
    /// </summary>
    private List<NetProtocol.GoodsPropertyList> ReturnCompareProperty(InvGameItem item, int strengthenLv)
    {
        List<NetProtocol.GoodsPropertyList> itembase_str_list = new List<NetProtocol.GoodsPropertyList>();
        if (item.itemcfg.type != 1 && item.itemcfg.type != 11 && item.itemcfg.type != ConfigGroup.GOODS_TYPE_MOUNT_EQUIP && item.itemcfg.type != ConfigGroup.GOODS_TYPE_GEMSTONE)
        {
            return itembase_str_list;
        }
        if (item.itemcfg.subtype != ConfigGroup.GOODS_SUBTYPE_STONE_EXP)
        {
            if (item.itemcfg.type != 11 && item.itemcfg.type != ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
            {
                for (int i = 0; i < item.itemcfg.equipAttr.addProperty.Count; i++)
                {
                    NetProtocol.GoodsPropertyList itembase = new NetProtocol.GoodsPropertyList();
                    PlayerProperty.IntPropertyUpdateType key = (PlayerProperty.IntPropertyUpdateType)Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), item.itemcfg.equipAttr.addProperty[i].propertyType);
                    itembase.key = (byte)key;
                    itembase.value = item.itemcfg.equipAttr.addProperty[i].propertyValue;
                    itembase_str_list.Add(itembase);
                }

                // Server values are added onto matching base keys rather than replacing them; a
                // base value of 100 with a server entry of 20 for the same key gives 120. Server
                // keys absent from the base are ignored.
                if (item.miteminfo != null && strengthenLv > 0 && item.miteminfo.property_list != null && item.miteminfo.property_list.Length > 0)
                {
                    List<NetProtocol.GoodsPropertyList> equiplist = new List<NetProtocol.GoodsPropertyList>(item.miteminfo.property_list);
                    for (int i = 0; i < itembase_str_list.Count; i++)
                    {
                        int find_index = equiplist.FindIndex(delegate (NetProtocol.GoodsPropertyList e) { return e.key == itembase_str_list[i].key; });
                        if (find_index != -1)
                        {
                            long temp_id = equiplist[find_index].value;
                            itembase_str_list[i].value = itembase_str_list[i].value + temp_id;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < item.itemcfg.equipAttr.addProperty.Count; i++)
                {
                    // Type 11 and mount-equipment items keep only properties that isCanAdd
                    // accepts. Active items then fold in the mount extra attributes, summing onto
                    // existing keys or appending new ones.
                    if (ItemManager.instance.isCanAdd(item.itemcfg.equipAttr.addProperty[i].propertyType))
                    {
                        NetProtocol.GoodsPropertyList itembase = new NetProtocol.GoodsPropertyList();
                        PlayerProperty.IntPropertyUpdateType key = (PlayerProperty.IntPropertyUpdateType)Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), item.itemcfg.equipAttr.addProperty[i].propertyType);
                        itembase.key = (byte)key;
                        itembase.value = item.itemcfg.equipAttr.addProperty[i].propertyValue;
                        itembase_str_list.Add(itembase);
                    }
                }

                if (item.getIsActive())
                {
                    Config.MountEquipExtraAttrs mountequip_add_cfg = ManagerTemplate<MountManager>.instance.GetMountEquipAddCfg(item.itemcfg.id);
                    if (mountequip_add_cfg != null)
                    {
                        for (int i = 0; i < mountequip_add_cfg.attrs.add.Count; i++)
                        {
                            if (ItemManager.instance.isCanAdd(mountequip_add_cfg.attrs.add[i].propertyType))
                            {
                                NetProtocol.GoodsPropertyList temp = new NetProtocol.GoodsPropertyList();
                                PlayerProperty.IntPropertyUpdateType key = (PlayerProperty.IntPropertyUpdateType)Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), mountequip_add_cfg.attrs.add[i].propertyType);
                                temp.key = (byte)key;
                                temp.value = mountequip_add_cfg.attrs.add[i].propertyValue;
                                int item_index = itembase_str_list.FindIndex(delegate (NetProtocol.GoodsPropertyList e) { return e.key == temp.key; });
                                if (item_index != -1)
                                {
                                    itembase_str_list[item_index].value += temp.value;
                                }
                                else
                                {
                                    itembase_str_list.Add(temp);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Random properties are merged only for type 1 items that have runtime info and a
        // non-empty rolled list.
        if (item.miteminfo != null)
        {
            if (item.itemcfg.type == 1)
            {
                if (item.miteminfo.rand_property_list != null && item.miteminfo.rand_property_list.Length > 0)
                {
                    List<NetProtocol.RandPropertyList> rand_property_list = new List<NetProtocol.RandPropertyList>(item.miteminfo.rand_property_list);
                    List<NetProtocol.RandPropertyList> rand_property_list1 = new List<NetProtocol.RandPropertyList>();
                    List<NetProtocol.RandPropertyList> listnew = new List<NetProtocol.RandPropertyList>();


                    Dictionary<byte, NetProtocol.RandPropertyList> propertySum = new Dictionary<byte, NetProtocol.RandPropertyList>();

                    // The rolled entries are copied first because the summing below runs += on the
                    // stored objects; without the copies the item's own rand_property_list entries
                    // would be changed each time a tip is built.
                    for (int i = 0; i < rand_property_list.Count; i++)
                    {
                        NetProtocol.RandPropertyList temp = new NetProtocol.RandPropertyList();
                        temp.key = rand_property_list[i].key;
                        temp.value = rand_property_list[i].value;
                        temp.type = rand_property_list[i].type;
                        rand_property_list1.Add(temp);
                    }

                    // Repeated keys are summed into the first entry kept for that key. Two fixed
                    // rolls of 10 and 3 on the same key become one entry of 13, and that entry
                    // keeps the first roll's type.
                    for (int i = 0; i < rand_property_list1.Count; i++)
                    {
                        if (propertySum.ContainsKey(rand_property_list1[i].key))
                        {
                            propertySum[rand_property_list1[i].key].value += rand_property_list1[i].value;
                        }
                        else
                        {
                            propertySum[rand_property_list1[i].key] = rand_property_list1[i];
                        }
                    }

                    foreach (KeyValuePair<byte, NetProtocol.RandPropertyList> kvp in propertySum)
                    {
                        listnew.Add(kvp.Value);
                    }

                    List<int> existIndex = new List<int>();
                    for (int i = 0; i < itembase_str_list.Count; i++)
                    {
                        int find_id = listnew.FindIndex(delegate (NetProtocol.RandPropertyList e) { return e.key == itembase_str_list[i].key; });
                        if (find_id != -1)
                        {
                            // A fixed roll adds its value and a percent roll adds that percentage
                            // of the current base value, truncated. A base of 200 with a 15
                            // percent roll gets 30 and becomes 230.
                            if (listnew[find_id].type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_FIXED)
                            {
                                long temp_value = listnew[find_id].value;
                                itembase_str_list[i].value += temp_value;
                            }
                            else if (listnew[find_id].type == ConfigGroup.EQUIP_RAND_ATTR_TYPE_PERCENT)
                            {
                                long temp_value = (long)((float)itembase_str_list[i].value * (float)listnew[find_id].value / 100);
                                itembase_str_list[i].value += temp_value;
                            }
                            existIndex.Add(find_id);
                        }
                    }
                    // Rolled keys that matched no base entry are appended with their raw value
                    // whatever their roll type; existIndex records which summed entries were
                    // already applied so they are not added twice.
                    if (listnew.Count > existIndex.Count)
                    {
                        for (int i = 0; i < listnew.Count; i++)
                        {
                            int index2 = existIndex.FindIndex(delegate (int e) { return e == i; });
                            if (index2 == -1)
                            {
                                NetProtocol.GoodsPropertyList t = new NetProtocol.GoodsPropertyList();
                                t.key = listnew[i].key;
                                t.value = listnew[i].value;
                                itembase_str_list.Add(t);
                            }
                        }
                    }

                }

            }
        }

        return itembase_str_list;
    }

    /// <summary>
    /// 套装
    /// </summary>
    private void UpdateSuitInfo(Config.CfgStoneSuit stonesuitcfg, TipsExData tc, int sortId)
    {
        if (stonesuitcfg != null)
        {
            string suitinfo = string.Empty;
            int equipedNum = 0;
            int j = 0;
            foreach (int id in stonesuitcfg.suitEquipList)
            {
                // A temporary InvGameItem is built from the id only to read the configured name
                // for the list.
                InvGameItem item = new InvGameItem(id, 0);
                int itemIndex = ItemManager.instance.GemEquiplist.FindIndex(delegate(InvGameItem e)
                {
                    return e.itemcfg.id == id;
                });
                if (itemIndex != -1)
                {
                    equipedNum++;
                    suitinfo = suitinfo + "[f948ff]" + item.itemcfg.name + "[-]";
                }
                else
                {
                    suitinfo = suitinfo + "[8e8e8e]" + item.itemcfg.name + "[-]";
                }
                j++;
                // Names are separated by a newline and indent, with no separator after the last
                // piece.
                if (j < stonesuitcfg.suitEquipList.Count)
                {
                    suitinfo += "\n  ";
                }
            }
            tc.AddPro("suit_list", suitinfo, string.Empty, sortId);

            string suithead = string.Empty;
            List<ItemManager.ItemProperty> item_list = new List<ItemManager.ItemProperty>();
            foreach (Config.SuiltShowAttr suitInfo in stonesuitcfg.clientSuitProperty)
            {
                ItemManager.ItemProperty temp_itemInfo = new ItemManager.ItemProperty();
                suithead = string.Empty;
                // The count compared here is the number of suit pieces found in GemEquiplist. With
                // 2 pieces held, a threshold of 2 gets the active color and a threshold of 3 gets
                // the grey one.
                if (equipedNum >= suitInfo.showNum)
                {
                    suithead += "[f948ff]";
                }
                else
                {
                    suithead += "[8e8e8e]";
                }
                suithead += OTManager.instance.GetOT("GEM_SUIT_NUM", suitInfo.showNum.ToString());
                temp_itemInfo.key = suithead;
                StringBuilder content_str = new StringBuilder();
                foreach (string property in suitInfo.showProperty)
                {
                     
                    string[] pcfg = property.Split('#');
                    // An entry like "0#text" is always appended and "2#text" only when the local
                    // player's career is 2; matching entries are joined with no separator.
                    if (pcfg[0] == 0.ToString() || pcfg[0] == PlayerManager.me.career.ToString())
                    {
                        //前部分代表转职类型,后部分代表描述
                        content_str.Append(pcfg[1]);
                    }
                }
                temp_itemInfo.value = content_str.ToString();
                item_list.Add(temp_itemInfo);
            }

            tc.AddPro("suit_active_properties", string.Empty, string.Empty, sortId + 1, 0, item_list);
        }
    }


    /// <summary>
    /// Compares the suit's configured pieces of the same color as this item against the equipped
    /// items sharing its suitId, taken from allEquips or from the local EquipList when allEquips is
    /// null, and writes the piece list and the bonus thresholds.
    /// </summary>
    private void UpdateEquipSuitInfo(InvGameItem item, TipsExData tc, int sortId, List<InvGameItem> allEquips = null)
    {
        List<InvGameItem> pl_e = allEquips;
        if (allEquips == null)
        {
            pl_e = ItemManager.instance.EquipList;
        }

        List<Config.Goodscfg> allSuitCfg = ItemManager.instance.GetAllSuitCfg(item);
        // Keeps only suit pieces whose color matches this item, so the total shown counts pieces
        // of that color only.
        allSuitCfg.RemoveAll(delegate (Config.Goodscfg e)
        {
            return e.color != item.itemcfg.color;
        });
        List<InvGameItem> equipedList = pl_e.FindAll(delegate (InvGameItem e)
        {
            return e.itemcfg.suitId == item.itemcfg.suitId;
        });

        if (equipedList != null && allSuitCfg != null)
        {
            List<Config.CfgEquipSuitData> equipsuitCfg = ItemManager.instance.GetEquipSuitCfg(item.itemcfg.suitId);
            if (equipsuitCfg != null && equipsuitCfg.Count > 0)
            {
                if (allSuitCfg.Count > 0)
                {
                    string suitinfo = string.Empty;
                    int sumCount = allSuitCfg.Count;

                    tc.suitTotal = sumCount;
                    tc.suitNum = equipedList.Count;

                    // temp_allsuit refers to the same list as allSuitCfg, so the sort reorders
                    // allSuitCfg in place and the loop below walks the pieces in subtype order.
                    List<Config.Goodscfg> temp_allsuit = allSuitCfg;
                    temp_allsuit.Sort(delegate (Goodscfg sp1, Goodscfg sp2)
                    {
                        return sp1.subtype.CompareTo(sp2.subtype);
                    });
                    List<int> existIndex = new List<int>();
                    for (int i = 0; i < allSuitCfg.Count; i++)
                    {
                        bool isExist = false;
                        for (int j = 0; j < equipedList.Count; j++)
                        {
                            // existIndex stops one equipped item from satisfying two suit slots
                            // with the same id: with two slots of id 7 and one equipped item of id
                            // 7, only the first slot is colored as equipped.
                            int find = existIndex.FindIndex(delegate (int e) { return e == j; });
                            if (find == -1 && allSuitCfg[i].id == equipedList[j].itemcfg.id)
                            {
                                suitinfo = suitinfo + ColorConst.colorString06 + equipedList[j].itemcfg.name + "[-]        ";
                                isExist = true;
                                existIndex.Add(j);
                                break;
                            }
                        }
                        if (!isExist)
                        {
                            suitinfo = suitinfo + ColorConst.colorStringE + allSuitCfg[i].name + "[-]        ";
                        }
                        // A newline follows every second name, so the pieces appear two per row.
                        if ((i + 1) % 2 == 0)
                        {
                            suitinfo += "\n";
                        }
                    }
                    tc.AddPro("suit_list", suitinfo, string.Empty, sortId);

                    string acInfo = string.Empty;
                    for (int i = 0; i < equipsuitCfg.Count; i++)
                    {
                        // A threshold is active when its piece count is at most the number of
                        // equipped items in the suit; with 3 equipped, the 2- and 3-piece bonuses
                        // are active and a 4-piece bonus is not.
                        if (equipsuitCfg[i].num <= equipedList.Count)
                        {
                            acInfo = acInfo + ColorConst.colorString06 + equipsuitCfg[i].num + "件套 : " + equipsuitCfg[i].desr;
                        }
                        else
                        {
                            acInfo = acInfo + ColorConst.colorStringE + equipsuitCfg[i].num + "件套 : " + equipsuitCfg[i].desr;
                        }

                        if (i < equipsuitCfg.Count - 1)
                        {
                            acInfo += "\n";
                        }
                    }
                    tc.AddPro("suit_active_properties", acInfo, string.Empty, sortId + 1);
                }
            }
        }
    }

    /// <summary>
    /// Opens the panel named by prefabUrl at depth 100, closing other panels if isCloseOther is
    /// set, and passes the parameters to the AlertPanel component on the opened object.
    /// </summary>
    public static void ShowAlertPanel(AlertPanelParams app)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel(app.prefabUrl, app.isCloseOther
            , string.Empty
            , depth: 100).GetComponent<AlertPanel>().UpdatePanel(app);
    }

    public static void ShowAlertPanelTextList(AlertPanelParams app)
    {
    }
    #endregion

    /// <summary>
    /// Returns false after a debug log when no material source row has the given id; otherwise it
    /// opens the material-source alert panel and returns true.
    /// </summary>
    public static bool ShowMaterialOutPutPanel(int cfgId, CloseParam closeParam)
    {
        Config.MaterialOutPutWayCfg cfg = ItemManager.instance.MaterialOutPutInfo.data.Find(delegate(Config.MaterialOutPutWayCfg d)
        {
            return d.id == cfgId;
        });

        if (cfg == null)
        {
            Debug.Log("cfgID: [" + cfgId + "] Can not find any info to this material gain way - probably not to config");
            return false;
        }

        AlertPanelParams app = new AlertPanelParams();
        app.prefabUrl = "UI/Prefab/ClosePanel/AlertPanelMaterialWhereFrom";
        app.extraParams = cfg.id;
        // Every entry added below carries the same closeParam. Monster-location entries are added
        // before panel-link entries, so they come first in app.contents.
        var j = closeParam;
        if (cfg.monsterPosition != null && cfg.monsterPosition.Count > 0)
        {
            for (int i = 0; i < cfg.monsterPosition.Count; i++)
            {
                var monsterData = new MaterialItemData() { type = MaterialItemType.monster, monsterPos = cfg.monsterPosition[i] } ; 
                app.contents.Add(new KeyValuePair<MaterialItemData, CloseParam>(monsterData, j));

            }
        }
        
        if (cfg.getWayInfo != null && cfg.getWayInfo.Count > 0)
        {
            for (int i = 0; i < cfg.getWayInfo.Count; i++)
            {
                Config.GetWayInfo info = cfg.getWayInfo[i];
                var panelData = new MaterialItemData() { panelURL = info };
                app.contents.Add(new KeyValuePair<MaterialItemData, CloseParam>(panelData, j));

            }
        }

        ShowAlertPanel(app);
        return true;
    }
}
