/*
 * Drives the refresh panel for one weapon config: it shows the material cost, fills two currency
 * rows (coin and gold), and sends refresh or keep requests through the PureMVC facade. SetInfo
 * must run first, because both click handlers and the delayed player-info handler do nothing
 * useful until mConfig is set. While the component is enabled, player currency changes re-run
 * SetInfo with the stored config ten frames later. The refresh click reads the first toggled
 * currency row to choose the refresh type, and it gates gold refreshes on a VIP level.
 */
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
public class RareWeaponRefreshMode : MonoBehaviour
{
    public UIButton nRefreshBt;
    public UIButton nKeepBt;
    public GameObject nCGPos;
    public GameObject nTipsPos;
    public UILabel nCGCostNumtxt;
    /// <summary>
    /// The code indexes entries 0 and 1 directly, so this list needs at least two rows: row 0 for
    /// the coin cost and row 1 for the gold cost.
    /// </summary>
    public List<RareWeaponRefreshModeItem> nItemList = new List<RareWeaponRefreshModeItem>();
    bool isCanRefresh;
    /// <summary>
    /// Set only when the config lists cost goods; it tells whether the player holds enough of the
    /// first listed good.
    /// </summary>
    bool isGoodsHave;
    /// <summary>
    /// Whether the keep button may send a save request; it comes from the caller through SetInfo.
    /// </summary>
    bool mIsCanKeep;
    /// <summary>
    /// Copied from the chosen row's nYustype: 0 for coin and 1 for gold.
    /// </summary>
    byte RefreshType;
    CommonItemSlot nCommonItem;
    Config.RefreshGodWeaponDataCfg mConfig;

    bool isNone = true;
    public void SetInfo(Config.RefreshGodWeaponDataCfg cfg,bool _isCanKeep)
    {
        mConfig = cfg;
        mIsCanKeep = _isCanKeep;
		// Only the first cost good is shown and checked, even when the config lists more.
		if (cfg.costGoods.Count > 0) {
			// The slot is created once under nTipsPos and reused on later SetInfo calls.
			if (nCommonItem == null) {
				nCommonItem = ManagerTemplate<UIManager>.instance.createItemSlot (nTipsPos, UIManager.ObjectType.OT_ITEM);
                nCommonItem.gameObject.transform.localScale = nCGPos.transform.localScale;
			}
            nCommonItem.UpdateSlotWithNum(cfg.costGoods[0].goodsId, Vector3.zero, -1, null, true, -1, false);
            nCommonItem.border.gameObject.SetActive(true);

            // Clicking the slot opens the material source panel, with a close parameter that
            // points back to the rare equip panel prefab.
            nCommonItem.OnClickCommonItemSlot = delegate(GameObject go) {
                int itemid = nCommonItem.Item.itemcfg.id;
                var closeParam = new CloseParam();
                closeParam.name = "UI/Prefab/RareEquip/RareComPanel";
                closeParam.funEx = 2.ToString();
                TipsManager.ShowMaterialOutPutPanel(itemid, closeParam);
            };
            int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.costGoods[0].goodsId);
            string color = string.Empty;
            if (count < cfg.costGoods[0].num)
            {
                color = "[ff4848]";
            }else
            {
                color = "[a3bed1]";
            }
            isGoodsHave = count >= cfg.costGoods[0].num;
            // The label reads held/needed, and the held count takes the first color tag when it is
            // short; for example, holding 3 of 5 gives 3/5 with 3 in that color.
            nCGCostNumtxt.text = color + count + "[-][a3bed1]/" + cfg.costGoods[0].num+"[-]";
		}

        Config.GodEquipCurrency _coin = GetBindCoinGold(Config.ConfigGroup.PLAYER_CURRENCY_COIN, cfg);
        Config.GodEquipCurrency _gold = GetBindCoinGold(Config.ConfigGroup.PLAYER_CURRENCY_GOLD, cfg);

        // isNone is true when neither row is toggled. The rows are then filled just as they are
        // when row 0 is toggled.
        isNone = !nItemList[0].isActive && !nItemList[1].isActive;
        // Whichever branch runs, row 0 gets the coin cost and row 1 gets the gold cost.
        // ModeItem.SetInfo ignores null, so a missing currency leaves its row as it was. When a
        // coin cost exists but only row 1 is toggled, neither row is updated.
        if (_coin != null)
        {
            if (nItemList[0].isActive||isNone)
            {
                if (PlayerManager.me.coin < _coin.num)
                {
                    if (_gold != null)
                    {
                        if (PlayerManager.me.gold >= _gold.num)
                        {
                            nItemList[0].SetInfo(_coin);
                            nItemList[1].SetInfo(_gold);
                        }
                        else
                        {
                            nItemList[0].SetInfo(_coin);
                            nItemList[1].SetInfo(_gold);
                        }                   
                    }
                    else
                    {
                        nItemList[0].SetInfo(_coin);
                        nItemList[1].SetInfo(_gold);
                    }
                }
                else
                {
                    nItemList[0].SetInfo(_coin);
                    nItemList[1].SetInfo(_gold);
                }
            }
        }
        else if (_gold != null)
        {
            nItemList[0].SetInfo(_coin);
            nItemList[1].SetInfo(_gold);
        }
    }
	// Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(nRefreshBt).onClick = OnClickRefreshbt;
        Pool.GetComponent<UIEventListener>(nKeepBt).onClick = OnClickKeepbt;
	}

    void OnEnable()
    {
        // The listener is paired with the removal in OnDisable, so currency updates reach this
        // component only while it is enabled.
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnChangeItemGodArmor);
        // Registers the player properties (gold, coin, their bound forms, and god_armor) whose
        // updates should raise UPDATE_PLAYER_INFO.
        GameEventNeedNotify notify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.coin);
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_coin);
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        notify.addIntProp(PlayerProperty.IntPropertyUpdateType.god_armor);      
        PlayerManager.instance.addGameEventNotify(notify);
    }
    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnChangeItemGodArmor);
    }

    void OnChangeItemGodArmor(params object[] args)
    {
        DelayCallManager.Instance().AddDelay(delegate(System.Object msg)
        {
            // The delayed callback can fire after this component is destroyed or hidden, so it
            // stops early instead of touching UI that is gone.
            if (mConfig == null || this == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            SetInfo(mConfig, mIsCanKeep);

        },
    null, frame: 10, RemoveFormerMsg: true, immediatelyExec: false);
    }


    void OnClickRefreshbt(GameObject go)
    {
        if (mConfig != null)
        {
            
            isCanRefresh = false;
            bool _tipShow = true;
            bool _isMoneryIS = false;
            bool _ishavemateral = false;
            // Only the first toggled row counts. If no row is toggled, _tipShow stays true and
            // isCanRefresh stays false.
            foreach (var item in nItemList)
            {
                if (item.isActive)
                {
                    RefreshType = item.nYustype;
                    // A refresh needs both enough currency in the chosen row and enough of the
                    // cost good.
                    isCanRefresh = item.isCanRefrsh && isGoodsHave;
                    _isMoneryIS = item.isCanRefrsh;
                    _ishavemateral = isGoodsHave;
                    _tipShow = false;
                    break;
                }
            }
            if (isCanRefresh)
            {
                if (RefreshType == 1)
                {
                    // The gold refresh type requires the VIP level that the VIP manager reports
                    // for privilege 37. If no level is configured, or the player's VIP level is
                    // lower, a VIP prompt opens and no request is sent.
                    int? needVipLevel = ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel(37);
                    if (!needVipLevel.HasValue)
                    {
                        var temp = "数据配置错误，无法找到功能开启VIP等级";
                        JumpVIPPanel.Show(temp, null);
                        return;
                    }
                    else if (needVipLevel.Value > PlayerManager.me.vip)
                    {
                        var temp = OTManager.instance.GetOT("vip_too_low_for_function", new[] { "钻石洗炼" });
                        temp = temp + "\n" + OTManager.instance.GetOT("level_up_vip_to_activate_function", new[] { needVipLevel.Value.ToString() });
                        JumpVIPPanel.Show(temp, null);
                        return;
                    }
                }
                // The request carries the config id and the refresh type; the RareWeaponCommand
                // handles the RARE_WEAPON_REFRESH_REQ notification.
                GodWeaponPracReq resp = new GodWeaponPracReq();
                resp.cfg_id = mConfig.id;
                resp.type =RefreshType;
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, resp, "RARE_WEAPON_REFRESH_REQ");
            }
            else
            {
                // Failure messages are checked in order: no row toggled, then not enough currency,
                // and otherwise not enough of the material, which opens its source panel.
                if (_tipShow)
                {
                    TipsManager.ShowTip("请先选择刷新消耗材料.");
                }
                else if(!_isMoneryIS)
                {
                    TipsManager.ShowTip("货币不足，无法洗炼.");
                  
                }
                else
                {
                    // The slot exists only after a SetInfo call for a config with cost goods.
                    if (nCommonItem == null)
                        return;
                    int itemid = nCommonItem.Item.itemcfg.id;
                    var closeParam = new CloseParam();
                    closeParam.name =  "UI/Prefab/RareEquip/RareComPanel";
                    closeParam.funEx = 2.ToString();
                    TipsManager.ShowMaterialOutPutPanel(itemid, closeParam);
                }
               
            }
           
        }
    }
    void OnClickKeepbt(GameObject go)
    {
        // The save request is sent only when the caller allowed keeping; otherwise a tip is shown.
        if (mConfig != null && mIsCanKeep)
        {
            GodWeaponSaveReq resp = new GodWeaponSaveReq();
            resp.cfg_id = mConfig.id;
            Facade.Instance.SendNotification(RareWeaponCommand.NAME, resp, "RARE_WEAPON_REFRESH_KEEP_REQ");
        }
        else
        {
            TipsManager.ShowTip("无属性可以保存.");
        }
    }
    /// <summary>
    /// Returns the first costMoney entry whose type string equals the given type, or null when
    /// there is no config or no entry matches.
    /// </summary>
    Config.GodEquipCurrency GetBindCoinGold(string type, Config.RefreshGodWeaponDataCfg cfg)
    {
        if (cfg != null)
        {
            for (int i = 0; i < cfg.costMoney.Count; i++)
            {
                if (cfg.costMoney[i].type == type)
                {
                    return cfg.costMoney[i];
                }
            }
        }
        return null;
    }
}
