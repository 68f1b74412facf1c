/*
 * Panel for choosing a main-line dungeon difficulty and for entering, wiping out or resetting it.
 * SetDungeonData builds one DifficultyItem per template and selects the highest open layer.
 * SetSelectData stores the choice in static fields, clears the previous reply and asks the server
 * for layer info. Replies come back through two DungeonsManager events; these refresh
 * layerRespInfo, the best-time labels, the wipeout button and the reset section. The enter,
 * wipeout and reset buttons each check counts or costs locally before sending their request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;
using PureMVC.Patterns;

public class DramaDiffcultyPanel : Panel
{
    public UISprite wipeBtnSprite;

    public UILabel txtFbName;
    public UILabel txtNeedLv;
    public UILabel txtRecommendPower;
    public UILabel txtPower;

    public UILabel txtNoOneName;
    public UILabel txtFastestTime;
    public UILabel txtMyName;
    public UILabel txtMyTime;

    public UIButton btnEnter;
    public UIButton btnWipeout;

    public PhalanxBox phxReward;
    public PhalanxBox phxDiff;

    public GameObject Original;
    public GameObject Reset;
    public GameObject ResetCost;

    public UIButton btnReset;
    public UILabel txtNextVipHint;
    public UILabel txtCost;
    public UISprite imgCost;

    /// <summary>
    /// Dungeon means the panel was hidden by SetDungeonData and is shown on the first layer reply.
    /// Select means a reply only refreshes the panel if it is already visible.
    /// </summary>
    enum OpenType
    {
        None,
        Dungeon,
        Select,
    }
    private OpenType openType = OpenType.None;
    /// <summary>
    /// Static, together with layerRespInfo, so the static StateAllow and CountEnough read whatever
    /// was selected last.
    /// </summary>
    private static Config.DungeonTemplate _selectDungeon;
    private List<CommonItemSlot> dropGoods = new List<CommonItemSlot>();
    private List<DifficultyItem> _items = new List<DifficultyItem>();
    /// <summary>
    /// Null from each new selection until a reply arrives. While null, wipeout is disabled and both
    /// static checks return false.
    /// </summary>
    private static DungeonMainLineLayerResp layerRespInfo;

    /// <summary>
    /// Written by SetResetInfo from the current reset cost, and true when there is no cost.
    /// </summary>
    private bool _costEnough = true;
    public void SetDungeonData(Config.DungeonTemplate data)
    {
        // Hidden until OnLayerInfoUpdate shows it for the Dungeon open type.
        this.gameObject.SetActive(false);
        List<Config.DungeonTemplate> list = ManagerTemplate<DungeonsManager>.instance.GetDungeonList(data.dungeonId);

        phxDiff.Reset(1, list.Count, list.Count);

        _items.Clear();
        int first = 0;
        // items[i] is paired with list[i], so the item count must not exceed the template count.
        for (int i = 0; i < phxDiff.items.Count; ++i)
        {
            DifficultyItem di = phxDiff.items[i].GetComponent<DifficultyItem>();
            if (di != null)
            {
                // SetData returns true for open layers, and only those go into _items. first
                // counts them: with three layers and the first two open, first is 2 and index 1
                // (elite) is selected. With none open, layer index 0 is selected.
                if (di.SetData(list[i]))
                {
                    first++;
                    _items.Add(di);
                }
            }
        }

        int index = Mathf.Max(0, first - 1);
        SetSelectData(list[index]);
        
        // Runs while layerRespInfo is still null from SetSelectData, so the button starts disabled
        // until a reply comes.
        RefreshButtonWipeoutEnable();

        // Set after SetSelectData, which had set Select, so the first reply will show this hidden
        // panel.
        openType = OpenType.Dungeon;

        CheckReset(data.dungeonId);
    }

    private void CheckReset(int dungeonId)
    {
        Original.SetActive(true);
        Reset.SetActive(false);
        if (!ManagerTemplate<DungeonsManager>.instance.MainDungeonNeedReset(dungeonId))
        {
            return;
        }

        Original.SetActive(false);
        Reset.SetActive(true);
        SetResetInfo();
    }

    public void SetSelectData(Config.DungeonTemplate selectDungeon, bool isOpen = true, int remainTime = -1)
    {
        // Clearing the old reply keeps the previous layer's data from driving the buttons before
        // the new reply arrives.
        layerRespInfo = null;
        openType = OpenType.Select;
        _selectDungeon = selectDungeon;
        // The reply is not awaited here. The labels that depend on it are filled later in
        // UpdateLayerInfo.
        ReqDungeonInfo();

        ShowDropReward();

        txtFbName.text = _selectDungeon.dungeonName;

        // For example, innerLevel 2 and reqLevel 50 give "最低2转 50级", and both at zero give just
        // "最低".
        txtNeedLv.text = "最低" + (_selectDungeon.innerLevel > 0 ? _selectDungeon.innerLevel + "转 " : "") + (_selectDungeon.reqLevel > 0 ? _selectDungeon.reqLevel + "级" : "");
        txtRecommendPower.text = _selectDungeon.enterPower.ToString();

        txtPower.text = PlayerManager.me.power.ToString();
        // Only open cards are in _items, so locked cards keep their highlight state.
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].SetSelect(_selectDungeon);
        }

        CheckReset(selectDungeon.dungeonId);
    }

    private void SetResetInfo()
    {
        Original.SetActive(false);
        Reset.SetActive(true);

        // The VIP privilege string for id 21 is turned into this dungeon's free reset count on the
        // next line.
        string str = ManagerTemplate<VipManager>.instance.GetVipPrivilege(PlayerManager.me.vip, 21);

        //免费的且未达到VIP最大次数的 
        int free = ManagerTemplate<VipManager>.instance.GetVipFreeTimesByID(str, _selectDungeon.dungeonId);
        int reseted = 0;
        reseted = ManagerTemplate<DungeonsManager>.instance.GetMainDungeonResetCount(_selectDungeon.dungeonId);

        //可以不用花钱直接重置
        if (free > reseted)
        {
            txtNextVipHint.gameObject.SetActive(false);
        }
        else
        {
            int? maxVip = ManagerTemplate<VipManager>.instance.GetNextDungeonResetVipLevel(PlayerManager.me.vip, 21, _selectDungeon.dungeonId);
            // Null means no further VIP level grants a reset, so the normal section is restored
            // and nothing more is shown.
            if (maxVip != null)
            {
                if (maxVip != null && PlayerManager.me.vip < maxVip)
                {
                    Reset.SetActive(false);
                    txtNextVipHint.gameObject.SetActive(true);
                    // A maxVip of 5 gives "VIP5可重置", while 98 gets its own hint text.
                    txtNextVipHint.text = ColorConst.colorString07 + (maxVip == 98 ? "体验VIP可重置" : "VIP" + maxVip + "可重置");
                    btnReset.isEnabled = false;
                }
                else
                {
                    txtNextVipHint.gameObject.SetActive(false);
                    btnReset.isEnabled = true;
                }
            }
            else
            {
                Original.SetActive(true);
                Reset.SetActive(false);
                return;

            }//用户已经满了，直接隐藏内容
        }

        // A visible hint means the player cannot reset yet, so no cost is shown.
        if (txtNextVipHint.gameObject.activeSelf)
        {
           return;
        }


        if(_selectDungeon.resetCost != null && _selectDungeon.resetCost.Count >0){
            ResetCost.SetActive(true);
			// The cost comes from the entry for the number of resets done, clamped to the last
			// entry. With three entries, reseted 1 uses index 1 and reseted 5 uses index 2.
			Config.CurNum cn = _selectDungeon.resetCost[reseted < _selectDungeon.resetCost.Count ? reseted : _selectDungeon.resetCost.Count - 1];
			imgCost.spriteName = "" + CurrencyUtil.P2G(cn.type);
			// The result is kept in _costEnough for OnButtonReset, and a short balance turns the
			// number red.
			if (ManagerTemplate<PlayerManager>.instance.CheckCurrencyEnough(cn))
			{
				txtCost.text = ColorConst.colorStringA + cn.num;
				_costEnough = true;
			}
			else 
			{
				txtCost.text = ColorConst.colorString07 + cn.num;
				_costEnough = false;
			}
        }else{
            ResetCost.SetActive(false);
			_costEnough = true;
        }
    }

    protected override void _Awake()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick = OnClickEnter;
        Pool.GetComponent<UIEventListener>(btnWipeout).onClick = OnButtonWipeout;
        Pool.GetComponent<UIEventListener>(btnReset).onClick = OnButtonReset;
        // Listeners live for the panel's whole lifetime and are removed in _OnDestroy.
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_DUNGEON_LAYER_INFO", OnLayerInfoUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "MAIN_LINE_DUNGEON_INFO_UPDATE", OnMainLineInfoUpdate);
    }

    protected override void _OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_DUNGEON_LAYER_INFO", OnLayerInfoUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "MAIN_LINE_DUNGEON_INFO_UPDATE", OnMainLineInfoUpdate);
    }

    private void OnMainLineInfoUpdate(params object[] args)
    {
        // Re-checks the reset section, then runs the same refresh as a layer reply.
        CheckReset(_selectDungeon.dungeonId);
        OnLayerInfoUpdate();
    }

    public static bool StateAllow()
    {
        if (layerRespInfo == null)
        {
            return false;
        }
        // Wipeout needs a cleared layer whose personal best is within oneKeyTime. With oneKeyTime
        // 60, a best of 45 passes and 75 fails.
        if (layerRespInfo.my_time != 0 && layerRespInfo.my_time <= _selectDungeon.oneKeyTime)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    ///进入的次数是否满足
    /// </summary>
    public static bool CountEnough()
    {
        if (layerRespInfo == null)
        {
            return false;
        }
        //副本通用挑战次数
        int enterCount = _selectDungeon.enterCount;

        long curSeconds = ManagerTemplate<TimeManager>.instance.CurServerTime() / 1000;
        //判断是否在远古战场期间，有多余的进入次数
        if (_selectDungeon.mainExtraTimesTime.startTime < curSeconds && curSeconds < _selectDungeon.mainExtraTimesTime.endTime)
        {
            enterCount += _selectDungeon.mainExtraTimesTime.times;
        }

        // With enterCount 3 and 2 extra entries during the window, wipeout is allowed while fewer
        // than 5 entries are used.
        return layerRespInfo.times < enterCount;
    }

    /// <summary>
    /// 刷新一键挑战button状态，在界面打开时和有协议返回时调用；在打开界面时不能直接调用，因为打开界面后就会马上请求副本协议数据，在没有返回数据前还是关闭状态
    /// </summary>
    void RefreshButtonWipeoutEnable()
    {
        // Same rule as StateAllow, applied to the button's enabled state.
        btnWipeout.isEnabled = (layerRespInfo != null) && (layerRespInfo.my_time != 0) && !(layerRespInfo.my_time > _selectDungeon.oneKeyTime);
    }

    void OnButtonWipeout(GameObject go)
    {
        if (!CountEnough())
        {
            TipsManager.ShowTip("副本剩余次数不足");
            return;
        }

        if (!StateAllow())
        {
            TipsManager.ShowTip("扫荡条件不满足，无法扫荡");
            return;
        }

        DungeonMainLineOneKeyReq req = new DungeonMainLineOneKeyReq();
        req.dungeon = _selectDungeon.dungeonId;
        req.layer = (byte)_selectDungeon.dungeonLayer;
        // Each click wipes one run. The manager records the dungeon id the same way entering does.
        req.times = 1;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_ONE_KEY_REQ, req);

        ManagerTemplate<DungeonsManager>.instance.nCurIdDungeon = _selectDungeon.dungeonId;
    }

    void OnButtonReset(GameObject go)
    {
        // Uses the cost check last computed by SetResetInfo.
        if (!_costEnough)
        {
            TipsManager.ShowTip("消耗不足");
            return;
        }

        DungeonMainLineResetReq req = new DungeonMainLineResetReq();
		req.dungeon = _selectDungeon.dungeonId;
		ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_RESET_REQ, req);
    }

    private void OnLayerInfoUpdate(params object[] args)
    {
        // An openType of None falls through and refreshes as well.
        if (openType == OpenType.Dungeon)
        {
            this.gameObject.SetActive(true);
        }
        else if (openType == OpenType.Select)
        {
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
        }
        UpdateLayerInfo();

        // When no reset is needed, the reset section is left as it was.
        if (!ManagerTemplate<DungeonsManager>.instance.MainDungeonNeedReset(_selectDungeon.dungeonId))
        {
            return;
        }

        CheckReset(_selectDungeon.dungeonId);
    }

    void UpdateLayerInfo()
    {
        this.gameObject.SetActive(true);

        layerRespInfo = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(_selectDungeon.dungeonId, _selectDungeon.dungeonLayer);
        // Refreshed before the null check, so a missing reply disables wipeout while leaving the
        // labels unchanged.
        RefreshButtonWipeoutEnable();
        if (layerRespInfo == null)
        {
            return;
        }
        //第1个
        if (string.IsNullOrEmpty(layerRespInfo.best_name))
        {
            txtNoOneName.text = "虚位以待";
        }
        else
        {
            txtNoOneName.text = layerRespInfo.best_name;
        }
        txtFastestTime.text = layerRespInfo.best_time + "秒";

        txtMyName.text = PlayerManager.me.nick_name;
        // A my_time of 0 means the layer was never cleared.
        txtMyTime.text = layerRespInfo.my_time != 0 ? layerRespInfo.my_time + "秒" : "未通关";

        //更新按钮副本完成次数
        for (int i = 0; i < phxDiff.items.Count; ++i )
        {
            DifficultyItem di = phxDiff.items[i].GetComponent<DifficultyItem>();
            if (di.CompareValue(_selectDungeon))
            {
                di.UpdateView();
            }
        }
    }

    void OnClickEnter(GameObject go)
    {
        //主线副本通关
        try
        {
            // 玩家等级不足， 挑战次数不足。
            int curTimes = 0;
            int totalTimes = 0;
            long curSeconds = ManagerTemplate<TimeManager>.instance.CurServerTime() / 1000;
            //判断是否在远古战场期间，有多余的进入次数
            totalTimes += _selectDungeon.enterCount;

            if (layerRespInfo != null)
            {
                curTimes = layerRespInfo.times;
            }

            // Counts both used and extra entries in the window. With enterCount 3, window times 2,
            // times 3 and extra_times 1, 4 < 5 so entry is allowed.
            if (_selectDungeon.mainExtraTimesTime.startTime < curSeconds && curSeconds < _selectDungeon.mainExtraTimesTime.endTime)
            {
                if (layerRespInfo != null)
                {
                    curTimes += layerRespInfo.extra_times;
                }

                totalTimes += _selectDungeon.mainExtraTimesTime.times;
            }

            if (curTimes >= totalTimes)
            {
                TipsManager.ShowTip("该副本今日的进入次数已经用完");
                return;
            }

            //不要用次数判断 用副本状态判断 ，刚开始用户删除角色创建后，无法判断到这
            for (int i = 0; i < phxDiff.items.Count; ++i)
            {
                DifficultyItem di = phxDiff.items[i].GetComponent<DifficultyItem>();
                if (di.CompareValue(_selectDungeon))
                {
                    // UpdateView redraws the card and returns false for a locked layer, which
                    // blocks entry.
                    if (!di.UpdateView())
                    {
                        TipsManager.ShowTip("该副本还无法挑战");
                        return;
                    }

                    break;
                }

            }


            // Entry is sent only when my_time differs from enterCount; otherwise tip 226 is shown.
            if (layerRespInfo.my_time != _selectDungeon.enterCount)
            {
                DungeonEnterReq req = new DungeonEnterReq();

                req.dungeon_id = _selectDungeon.dungeonId;
                req.dungeon_layer = (byte)_selectDungeon.dungeonLayer;
                ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, req);
                ManagerTemplate<DungeonsManager>.instance.nCurIdDungeon = _selectDungeon.dungeonId;
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
            }
            else
            {
                TipsManager.ShowTip(226);
            }
        }
        catch (System.Exception re)
        {
            HttpUtil.ReportError("点击进入副本 error:" + re.Message + "    \n" + re.StackTrace);
        }
    }

    private void ShowDropReward()
    {

        long curSeconds = ManagerTemplate<TimeManager>.instance.CurServerTime() / 1000;

        //显示掉落物品
        IdNums idNums = _selectDungeon.mainOutput.Find(h => h.id == PlayerManager.me.career);

        if (idNums != null)
        {
            List<int> rewards = _selectDungeon.mainOutput.Find(h => h.id == PlayerManager.me.career).nums;
            phxReward.Reset(1, rewards.Count, rewards.Count);

            for (int i = 0; i < phxReward.items.Count; i++)
            {
                CommonItemSlot slot = null;
                // Slots are cached in dropGoods and reused. New ones are parented to the grid cell
                // and keep its position and scale.
                if (dropGoods.Count <= i)
                {
                    Vector3 pos = phxReward.items[i].transform.localPosition;
                    slot = ManagerTemplate<UIManager>.instance.createItemSlot(phxReward.items[i], UIManager.ObjectType.OT_ITEM);
                    slot.gameObject.transform.localPosition = pos;
                    slot.gameObject.transform.parent = phxReward.items[i].transform;
                    slot.gameObject.transform.localScale = phxReward.items[i].transform.localScale;
                    dropGoods.Add(slot);
                }
                else
                {
                    slot = dropGoods[i];
                }

                slot.UpdateSlotWithNum(rewards[i], Vector3.zero, 1);
                slot.border.gameObject.SetActive(true);
                slot.gameObject.SetActive(true);
            }
        }
    }

    private void ReqDungeonInfo()
    {
        DungeonMainLineLayerReq req = new DungeonMainLineLayerReq();
        req.dungeon = _selectDungeon.dungeonId;
        req.layer = (byte)_selectDungeon.dungeonLayer;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_LAYER_REQ, req);
    }
}
