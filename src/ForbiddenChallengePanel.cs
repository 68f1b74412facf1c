/*
 * Shows a boss dungeon's name, entry cost, sweep cost and reward preview, and sends an enter or
 * sweep request when a button is pressed. _Awake finds the child widgets by name and wires the
 * three buttons. UpdatePage must run before any click, because it stores the dungeon config and
 * sets the flags that the click handlers check. Reward slots are created on demand and reused on
 * later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProtocol;

/// <summary>
/// 禁地挑战面板
/// </summary>
public class ForbiddenChallengePanel : Panel
{
    UIGrid _normalGrid;

    /// <summary>
    /// Pool of reward slots; it only grows, and slots beyond the current reward count are hidden
    /// rather than destroyed.
    /// </summary>
    readonly List<CommonItemSlot> _normalItemSlots = new List<CommonItemSlot>();

    UILabel _txtDungeonName;

    UILabel _txtCostHintHead;

    UIButton _btnEnterDungeon;
    UIButton _btnSweep;
    UIButton _btnClose;

    UISprite _imgDoubleCostIcon;

    UILabel _txtDoubleCost;

    UILabel _txtEnterCost;

    /// <summary>
    /// Boss副本配置
    /// </summary>
    Config.DungeonTemplate _dungeonCfg;

    CommonItemSlot _specialReward;

    /// <summary>
    /// Set by UpdateDoubleCost; gates the sweep button.
    /// </summary>
    bool _doubleCostEnough;

    bool _enterCostEnough;

    /// <summary>
    /// True when free entries remain or the dungeon has no entry cost; either case lets entry skip
    /// the cost check.
    /// </summary>
    bool _isFree;


    protected override void _Awake()
    {
        _normalGrid = UIUtil.GetChildByName<UIGrid>(gameObject, "normalItemGrid");
        _specialReward = UIUtil.GetChildByName<CommonItemSlot>(gameObject, "specialItem");
        _imgDoubleCostIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgDoubleCostIcon");
        _txtDoubleCost = UIUtil.GetChildByName<UILabel>(gameObject, "txtDoubleCost");
        _txtEnterCost = UIUtil.GetChildByName<UILabel>(gameObject, "txtCostHint");
        _txtCostHintHead = UIUtil.GetChildByName<UILabel>(gameObject, "txtCostHintHead");
        _txtDungeonName = UIUtil.GetChildByName<UILabel>(gameObject, "txtDungeonName");

        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnSweep = UIUtil.GetChildByName<UIButton>(gameObject, "btnSweep");
        _btnEnterDungeon = UIUtil.GetChildByName<UIButton>(gameObject, "btnEnterDungeon");

        _btnClose.onClick.Add(new EventDelegate(OnClickClose));
        _btnSweep.onClick.Add(new EventDelegate(OnClickSweep));
        _btnEnterDungeon.onClick.Add(new EventDelegate(OnClickEnterDungeon));
    }

    public void UpdatePage(Config.DungeonTemplate cfg)
    {
        _dungeonCfg = cfg;
        _txtDungeonName.text = _dungeonCfg.dungeonName;

        NetProtocol.IdTimes bossTimes = ManagerTemplate<DungeonsManager>.instance.GetBossIdTimes(cfg.dungeonId);
        _isFree = false;
        if (bossTimes != null)
        {
            // Example: with free_times 2 and enterCountForFree 3, the entry is free. With no
            // record from DungeonsManager, it counts as not free.
            _isFree = bossTimes.free_times < cfg.enterCountForFree;
        }

        // An empty cost list makes entry free whatever the count says. Otherwise only the first
        // cost entry is checked and shown.
        if (_dungeonCfg.enterCost.Count <= 0)
        {
            _isFree = true;
        }
        else
        {
            Config.Goodscfg memberCostCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(_dungeonCfg.enterCost[0].costType);
            int currentCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(memberCostCfg.id);
            int targetCount = _dungeonCfg.enterCost[0].costParam;
            _enterCostEnough = currentCount >= targetCount;
            // The two colour tags mark whether the player holds enough of the item.
            _txtEnterCost.text = string.Format(_enterCostEnough ? "[a3bed1]{0}x{1}" : "[ff4848]{0}x{1}", memberCostCfg.goodsName, targetCount);
        }
        // The cost text and its heading are hidden when entry is free.
        _txtEnterCost.gameObject.SetActive(!_isFree);
        _txtCostHintHead.gameObject.SetActive(!_isFree);

        UpdateDoubleCost();
        SetReward();
    }

    void SetReward()
    {
        // Hide every pooled slot first, so that slots left over from a dungeon with more rewards
        // stay hidden. Example: 5 slots and 3 rewards leaves slots 3 and 4 hidden.
        _normalItemSlots.ForEach(item => item.gameObject.SetActive(false));

        for (int i = 0; i < _dungeonCfg.bossRewardPreview.normalGoodsIds.Count; i++)
        {
            CommonItemSlot slot = null;
            if (_normalItemSlots.Count > i)
            {
                slot = _normalItemSlots[i];
            }
            else
            {
                slot = ManagerTemplate<UIManager>.instance.createItemSlot(_normalGrid.gameObject, UIManager.ObjectType.OT_ITEM);
                UIUtil.AddChild(_normalGrid.transform, slot.transform);
                _normalItemSlots.Add(slot);
            }
            slot.gameObject.SetActive(true);
            slot.UpdateSlot(_dungeonCfg.bossRewardPreview.normalGoodsIds[i], null);
        }

        // Only the special reward whose career matches the player is shown. With no match, the
        // special slot is not updated.
        int index = _dungeonCfg.bossRewardPreview.specialReward.FindIndex(item => item.career == PlayerManager.me.career);
        if (index < 0)
        {
            return;
        }

        _specialReward.UpdateSlot(_dungeonCfg.bossRewardPreview.specialReward[index].rewardGoodsId, null);
    }

    /// <summary>
    /// Picks the first sweep currency the player can afford and shows it in the colour for
    /// "enough". If none is affordable, the last entry is shown in the colour for "short".
    /// </summary>
    void UpdateDoubleCost()
    {
        var goodsCurrencies = ConfigDataManage.getInstance().DataConstantTbl.data[0].dungeonBossSweepCost;
        Config.GoodsCurrency sweepDoubleCost = null;
        _doubleCostEnough = false;
        for (int i = 0; i < goodsCurrencies.Count; i++)
        {
            sweepDoubleCost = goodsCurrencies[i];
            // A strict comparison, so money equal to the cost does not count as enough. Example:
            // costs [100, 50] against money [80, 60] skip the first entry and select the second.
            if (sweepDoubleCost.value < ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(sweepDoubleCost.currency))
            {
                _doubleCostEnough = true;
                break;
            }
        }

        // This stays null only when the constant table lists no sweep cost, and then the icon and
        // text keep their old values.
        if (sweepDoubleCost != null)
        {
            _imgDoubleCostIcon.spriteName = CurrencyUtil.P2G(sweepDoubleCost.currency).ToString();
            _txtDoubleCost.text = (_doubleCostEnough ? "[44fd6c]" : "[ff4545]") + sweepDoubleCost.value;
        }
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    void OnClickSweep()
    {
        if (!_doubleCostEnough)
        {
            TipsManager.ShowTip("扫荡所需消耗不足");
            return;
        }
        NetProtocol.DungeonBossOneKeyReq req = new NetProtocol.DungeonBossOneKeyReq();
        req.dungeon_id = _dungeonCfg.dungeonId;
        req.layer = _dungeonCfg.dungeonLayer;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_BOSS_ONE_KEY_REQ, req);

        // The panel closes right after sending, without waiting for a reply.
        OnClickClose();
    }

    void OnClickEnterDungeon()
    {
        // Entry is allowed when it is free or the first cost item is held in full.
        if (!_enterCostEnough && !_isFree)
        {
            TipsManager.ShowTip("进入副本消耗不足");
            return;
        }
        NetProtocol.DungeonEnterReq req = new NetProtocol.DungeonEnterReq();
        req.dungeon_id = _dungeonCfg.dungeonId;
        req.dungeon_layer = (byte)_dungeonCfg.dungeonLayer;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, req);

        // Records the entered dungeon in DungeonsManager after the request is sent.
        ManagerTemplate<DungeonsManager>.instance.mDt = _dungeonCfg;

        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
    }
}
