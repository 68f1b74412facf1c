/*
 * Shows one boss dungeon card and runs its enter, sweep, buy and reset actions. SetData stores the
 * chosen config, sets the background and lock text, then calls UpdateTimes. UpdateTimes works out
 * the remaining entries from the config count, the VIP extra and the used count from the server.
 * It also decides whether entry is free and finds the entry item cost, reusing cost slots it has
 * already created. A click builds the reward preview once and opens the shared enter panel.
 * Entering and sweeping both pass isChallenge first. The times are refreshed whenever
 * UPDATE_FORBIDDEN_TIMES fires while the card is enabled.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class ForbiddenItem : MonoBehaviour 
{
    public UITexture bgTexture;
    public UILabel txtDungeonName;
    public UILabel txtLeftTimes;
    public UILabel txtCondition;
    public UISprite imgSelect;
    public GameObject notOpen;
    public GrayItem grayItem;

    public GameObject cost;
    public GameObject reward;
    public UILabel txtNeedCount;

    public UISprite mask;

    /// <summary>
    /// Set by SetData. Every handler and UpdateTimes dereference it, so SetData must run before any
    /// of them.
    /// </summary>
    private DungeonTemplate data;

    private int leftTimes;

    int costGoodsId;
    int costGoodsNum;
    /// <summary>
    /// Changed only when the server has times for this dungeon, so with no record it keeps its last
    /// value, which starts false.
    /// </summary>
    bool isFree;
    int _resetTime = 0;

    List<CommonItemSlot> slotList = new List<CommonItemSlot>();
    

    void Start () 
    {
        Pool.GetComponent<UIEventListener>(this).onClick = OnClickChallenge;
    }

    /// <summary>
    /// Listening only while enabled, and removing the listener in OnDisable, stops a hidden card
    /// from refreshing.
    /// </summary>
    void OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_FORBIDDEN_TIMES", UpdateTimes, false, false);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_FORBIDDEN_TIMES", UpdateTimes);
    }


    /// <summary>
    /// Sends the enter request and records this config as the current dungeon in DungeonsManager.
    /// </summary>
    void OnClickEnterDungeon()
    { 
        if (isChallenge())
        {
            NetProtocol.DungeonEnterReq req = new NetProtocol.DungeonEnterReq();
            req.dungeon_id = data.dungeonId;
            req.dungeon_layer = (byte)data.dungeonLayer;
            ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, req);

            ManagerTemplate<DungeonsManager>.instance.mDt = data;
            ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
        }
    }



    /// <summary>
    /// Adapts the event's params signature to the parameterless UpdateTimes.
    /// </summary>
    void UpdateTimes(params object[] args)
    { 
        UpdateTimes();
    }

    /// <summary>
    /// The VIP privilege read here is a number stored as a string. An empty value, or one below 1,
    /// opens the VIP prompt instead of the purchase. When the check passes, the price of buy number
    /// 1 is shown in a confirm dialog whose buttons call BuyComfirm or OnClickCancel.
    /// </summary>
    void OnClickBuy(GameObject go)
    {
        int targetSerial = 1;
        NetProtocol.IdTimes bossIdTimes = ManagerTemplate<DungeonsManager>.instance.GetBossIdTimes(data.dungeonId);
        if (bossIdTimes != null)
        { 
        }

        var curVipLv = ManagerTemplate<VipManager>.instance.GetVipPrivilege((int)PlayerManager.me.vip, 17);
        if (!string.IsNullOrEmpty(curVipLv))
        {
            int vipNum = int.Parse(curVipLv);
            if (vipNum < targetSerial)
            {
                JumpVIPPanel.Show("提升VIP等级可以增加购买次数",null);
                return;
            }
        }
        else
        {
            JumpVIPPanel.Show("提升VIP等级可以增加购买次数", null);
            return;
        }

		int price = 0;
        var dungeonBossBuyCfg = ManagerTemplate<DungeonsManager>.instance.GetDungeonBossBuy(targetSerial);

        price = dungeonBossBuyCfg.price.num;

        var innerGo= ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Common/ComfirmPanel", false, string.Empty, 0, null, 100, false);
		ComfirmPanel com = innerGo.GetComponent<ComfirmPanel>();
        com._FunPanel("你确定要花费" + price + "钻石购买一次挑战？");
		com.OnCancelClicked = OnClickCancel;
		com.OnComfirmClicked = BuyComfirm;
    }

	/// <summary>
	/// Sends the purchase and closes the dialog. The updated times are expected to arrive through
	/// UPDATE_FORBIDDEN_TIMES.
	/// </summary>
	void BuyComfirm()
	{
		NetProtocol.DungeonBossBuyReq req = new NetProtocol.DungeonBossBuyReq();
		req.dungeon_id = this.data.dungeonId;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_BOSS_BUY_REQ, req);
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Common/ComfirmPanel", true);
	}

	void OnClickCancel()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Common/ComfirmPanel", true);
	}

	void OnClickSelect(GameObject go, bool state)
	{ 
        imgSelect.gameObject.SetActive(state);
    }

    /// <summary>
    /// The cost follows the number of resets done so far, capped at the last entry. For example,
    /// with 3 costs and _resetTime 5, it uses index 2. With no costs configured, the reset is
    /// always sent.
    /// </summary>
    void OnClickReset(GameObject go)
    {
        bool isEnough = true;
        if (data.resetCost != null && data.resetCost.Count > 0)
        {
            Config.CurNum cst = data.resetCost[_resetTime < data.resetCost.Count ? _resetTime : data.resetCost.Count - 1];
            isEnough = ManagerTemplate<PlayerManager>.instance.CheckCurrencyEnough(cst);
        }

        if (!isEnough)
        {
            TipsManager.ShowTip("消耗不足");
            return;
        }

        NetProtocol.DungeonBossResetReq req = new NetProtocol.DungeonBossResetReq();
        req.dungeon = data.dungeonId;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_BOSS_RESET_REQ, req);
    }


    void OnClickChallenge(GameObject go)
    {
        if (isChallenge())
        { 
            // Filled only while empty, so the list is built once per card: rewards for the
            // player's career first, then the common goods.
            if (rewardsList.Count == 0)
            {
                Config.DungeonDisplayReward normalDisplayReward = data.bossRewardPreview;
                if (normalDisplayReward != null)
                {
                    List<Config.DisplayReward> _specialReward = normalDisplayReward.specialReward;
                    if (_specialReward != null)
                    {
                        for (int i = 0; i < _specialReward.Count; i++)
                        {
                            if (_specialReward[i].career == PlayerManager.me.career)
                            {
                                rewardsList.Add(_specialReward[i].rewardGoodsId);
                            }
                        }
                    }

                    List<int> _normalGoodsIds = normalDisplayReward.normalGoodsIds;

                    if (_normalGoodsIds != null)
                    {
                        for (int i = 0; i < _normalGoodsIds.Count; i++)
                        {
                            rewardsList.Add(_normalGoodsIds[i]);
                        }
                    }
                }
            }

            int sweepNeedVip = ManagerTemplate<VipManager>.instance.GetDungeonBoosSweepVipLevel();
            bool canSweep = false;
            string InfoSweep = string.Empty;
            // A value of 0 means no sweep and no hint. For example, with 4 required: VIP 5 can
            // sweep, while VIP 3 sees an underlined "V4" hint.
            if (sweepNeedVip != 0 && sweepNeedVip <= PlayerManager.me.vip)
            {
                canSweep = true;
            }
            else if (sweepNeedVip != 0)
            {
                InfoSweep = "[u]V" + sweepNeedVip + "开启扫荡[/u]";
            }

            ManagerTemplate<UIManager>.instance.ShowDungeonEnterPanel(data.dungeonName, data.lifeTime, rewardsList, OnClickEnterDungeon, costGoodsId, costGoodsNum, canSweep, InfoSweep, SweepCallback);
 
        }
    }

    /// <summary>
    /// True only when entries remain and the player holds at least costGoodsNum of costGoodsId.
    /// When entry is free, both are 0, so the count check passes. Each failure shows its own tip.
    /// </summary>
    bool isChallenge()
    {
        bool isActived = false;

        if (leftTimes > 0)
        {
            if (costGoodsNum <= ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(costGoodsId))
            {
                isActived = true;
            }
            else
            {
                isActived = false;
                TipsManager.ShowTip(2252);
            }
        }
        else
        {
            TipsManager.ShowTip(226);
            isActived = false;
        }

        return isActived;
    }

    void SweepCallback()
    {
        if (isChallenge())
        { 
            NetProtocol.DungeonBossOneKeyReq req = new NetProtocol.DungeonBossOneKeyReq();
            req.dungeon_id = data.dungeonId;
            req.layer = (byte)data.dungeonLayer;
            ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_BOSS_ONE_KEY_REQ, req);

            ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
        }
    }


    /// <summary>
    /// For example, with enterCount 3 and a VIP extra of 2, max is 5. If the server reports 4 used,
    /// 1 remains. Without a server record, left equals max.
    /// </summary>
    void UpdateTimes()
    {
        NetProtocol.IdTimes bossIdTimes = ManagerTemplate<DungeonsManager>.instance.GetBossIdTimes(data.dungeonId);
        leftTimes = data.enterCount ;

        int maxTimes = data.enterCount;
        _resetTime = 0;

        string strTimes = ManagerTemplate<VipManager>.instance.GetVipPrivilege((int)PlayerManager.me.vip, 47);
        int extTimes = ManagerTemplate<VipManager>.instance.GetVipFreeTimesByID(strTimes, data.dungeonId);
        maxTimes += extTimes;
        leftTimes += extTimes;
        if (bossIdTimes != null)
        {
            _resetTime = bossIdTimes.reset_times;
            leftTimes = maxTimes - bossIdTimes.times;
            isFree = bossIdTimes.free_times < data.enterCountForFree ;
        }
        txtLeftTimes.gameObject.SetActive(isFree);
        cost.SetActive(!isFree);
        costGoodsId = 0;
        costGoodsNum = 0;
        // The loop leaves _needCount and _goodsID holding the last cost entry's values, and only
        // those feed the label and isChallenge.
        if (!isFree)
        {
            int _needCount = 0;
            int _goodsID = 0;

            if (data.enterCost != null)
            {
                for (int i = 0; i < data.enterCost.Count ; i++)
                {
                    _needCount = data.enterCost[i].costParam;
                    _goodsID = data.enterCost[i].costType;
                    // Slots are created only for indexes not built yet and then reused. Each new
                    // one is scaled to 0.6 and placed 80 units apart on x.
                    if (slotList.Count > i)
                        slotList[i].UpdateSlotWithLocalNameLabel(data.enterCost[i].costType, -1, base.gameObject, true);
                    else {
                        CommonItemSlot costInfo = (CommonItemSlot)(ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, reward, string.Empty));
                        costInfo.UpdateSlotWithLocalNameLabel(data.enterCost[i].costType, -1, base.gameObject, true);
                        costInfo.border.gameObject.SetActive(true);
                        costInfo.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                        costInfo.gameObject.transform.localPosition = new Vector3(i * 80, 0, 0);
                        slotList.Add(costInfo);
                    }
                    
                }

                
            }
            txtNeedCount.text = "X" + _needCount + "（已有" + ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(_goodsID) + "个）";

            costGoodsId = _goodsID;
            costGoodsNum = _needCount;
        }

        if (leftTimes <= 0)
        {
            txtDungeonName.text = data.dungeonName + "(" + leftTimes + "/" + maxTimes + ")";
        }
        else
        {
            txtDungeonName.text = data.dungeonName + "(" + leftTimes + "/" + maxTimes + ")";
        }

    }

	List<int> rewardsList = new List<int>();

    /// <summary>
    /// A card is locked unless both the player level and inner level meet the config. For example,
    /// with innerLevel 2 and reqLevel 80, the text reads "2转 Lv80 开启" after the colour prefix.
    /// background must hold at least one entry.
    /// </summary>
    public void SetData(Config.DungeonTemplate minNode,Config.DungeonTemplate maxNode)
    {
        this.data = minNode;
        bgTexture.mainTexture = ManagerTemplate<DungeonsManager>.instance.GetTexture(data.background[0]);
        if (data.bossReward.Count > 0)
        {
        }
        grayItem.playGray(false);
        if (data.reqLevel <= PlayerManager.me.lv && data.innerLevel <= PlayerManager.me.inner_lv)
        {
            notOpen.SetActive(false);
            txtCondition.text = string.Empty;
        }
        else
        {
            notOpen.SetActive(true);
            txtCondition.text = ColorConst.colorString07 + (data.innerLevel > 0 ? (data.innerLevel + "转 ") : string.Empty) + (data.reqLevel > 0 ? ("Lv" + data.reqLevel) : string.Empty) + " 开启";
        }

		UpdateTimes();
    }
}
