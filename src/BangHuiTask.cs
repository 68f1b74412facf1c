/*
 * Drives the tab for a daily repeatable task. UpdateBangHuiData reads the progress data and the
 * current task from TaskManager, then fills the progress bar, the star strip, the reward slots,
 * the cost displays and the buttons. For each cost it shows the first configured currency the
 * player can afford. It runs again when the enabled guild or player-money events fire, and when
 * the parent calls InitPanel or UpdateByInfo. Click handlers send refresh and one-key requests, or
 * wait two frames and then accept, continue or claim the task. The flags _firstInit, _completeTask
 * and _isOneKeyComplete carry state from a click or enable to the next update or star animation.
 */
using PrireLin.Managers;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using System;
using Reward_Currency = Config.TaskRewardDataCurrency;
using Reward_Goods = Config.TaskRewardDataGoods;

public class BangHuiTask : TaskViewChild
{
    /// <summary>
    /// Plays the star-gain animation on nXing, either stepping from the old star count to the new
    /// one or as a five-star effect.
    /// </summary>
    public TaskStarEffectCtrl StarEffect;
    public UISlider nSliderPro;
    public UILabel nSlideLab;
    public UILabel nTaskInfo;
    /// <summary>
    /// Star strip sprite; its width is 36 pixels per star, so the width alone encodes the star
    /// count.
    /// </summary>
    public UISprite nXing;
    public UILabel nDecEx;
    public GameObject nItemPos_exp;
    public GameObject nItemPos_goods;
    public UIButton nUpdateTask;
    UILabel nUpdateTask_label;
    public UIButton nTaskBt;
    public UIButton nTaskBt2;
    public UIButton oneOver_b;
    public ClonePrefab cost2;
    public ClonePrefab Money_taskAll;
    public UILabel taskButtonLabel;
    public ClonePrefab nUpdateMoneyPre;
    public GameObject middle;
    public UILabel nOver;
    /// <summary>
    /// Count labels cloned from expCountTemplete, one per currency reward slot; they are reused
    /// across refreshes and the list only grows.
    /// </summary>
    List<UILabel> exps_count = new List<UILabel>();
    public UILabel expCountTemplete;
    /// <summary>
    /// Last known task; UpdateBangHuiData keeps it when TaskManager returns no task.
    /// </summary>
    NetProtocol.TaskInfo info;
    /// <summary>
    /// Progress data saved by UpdateBangHuiData and read by PlayVaule.
    /// </summary>
    NetProtocol.DailyTaskInfoResp m_dtir;
    /// <summary>
    /// Finish count that PlayVaule has already drawn, so the next run starts from it.
    /// </summary>
    int mLastValue = 0;

    /// <summary>
    /// Set on enable so the next data update sets the star width directly instead of animating.
    /// </summary>
    bool _firstInit;
    /// <summary>
    /// Star count at the last snap or animation; ShowStarEffect animates from this value.
    /// </summary>
    int _lastStarCount;
    List<CommonItemSlot> mSlot = new List<CommonItemSlot>();
    List<CommonItemSlot> mSlot_exp = new List<CommonItemSlot>();
    public Transform group;
    public GameObject starUp, starDown;
    /// <summary>
    /// Set when a one-key request is sent, so the next StarEffectTrigger plays the five-star effect
    /// and then clears it.
    /// </summary>
    bool _isOneKeyComplete;
    /// <summary>
    /// Passed to the material output panel; Start fills it with this task panel's path.
    /// </summary>
    CloseParam cp = new CloseParam();
    bool _startEffectShowing = false;

    /// <summary>
    /// These affordability flags and goods ids are computed in UpdateBangHuiData and read later by
    /// the click handlers, so they reflect the last redraw.
    /// </summary>
    bool isRefreshMoneyEnough;
    bool isOneKeyCostEnough;
    int curSelectingCostId;

    bool isDoubleCostEnough;
    int curDoubleCosrId;

    /// <summary>
    /// ClickTask sets this when the button shows the claim label; StarEffectTrigger then skips, and
    /// the next data update snaps the width and clears it.
    /// </summary>
    bool _completeTask; // 完成的时候会刷星星 不要把最大的星星显示成最高星星减1

    void Start()
    {
        nUpdateTask_label = nUpdateTask.GetComponentInChildren<UILabel>();
        // Both task buttons share ClickTask; later code tells them apart by GameObject name.
        Pool.GetComponent<UIEventListener>(oneOver_b).onClick = ClickOneOverB;
        Pool.GetComponent<UIEventListener>(nUpdateTask).onClick = ClickResTask;
        Pool.GetComponent<UIEventListener>(nTaskBt).onClick = ClickTask;
        Pool.GetComponent<UIEventListener>(nTaskBt2).onClick = ClickTask;

        // Same panel path that Close uses.
        cp.name = "UI/Prefab/Task/NewTaskPanel";
        cp.funEx = "2";
    }

    void Update()
    {
        Vector3 localPos = group.localPosition;
        // Runs every frame and hides the star arrows while the group has scrolled outside the y
        // range -207 to 137. For example, y = 150 hides them and y = 0 shows them.
        if (localPos.y > 137f || group.localPosition.y < -207f)
        {
            starUp.SetActive(false);
            starDown.SetActive(false);
        }
        else
        {
            starUp.SetActive(true);
            starDown.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Both handlers fire on the guild event: DelayRefreshMoney redraws everything and
        // ComplateTask resets the star width.
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", DelayRefreshMoney);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", ComplateTask);
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", DelayRefreshMoney);
        // Registers with PlayerManager which int properties (currencies and guild id) should raise
        // UPDATE_PLAYER_INFO for this component.
        var temp = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        temp.addIntProp(PlayerProperty.IntPropertyUpdateType.coin);
        temp.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        temp.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_coin);
        temp.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        temp.addIntProp(PlayerProperty.IntPropertyUpdateType.guild_id);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(temp);
        // The first update after enabling snaps the star strip instead of animating.
        _firstInit = true;
        // True only when this tab's task is the active task and is finished; UpdateBangHuiData
        // recomputes it.
        ManagerTemplate<TaskManager>.instance.opendFinishTaofaTask = info != null && ManagerTemplate<TaskManager>.instance.ActiveTaskID == info.id && info.status == (int)Taskcfg.EType.Finish;
    }

    void OnDisable()
    {
        // Removes the same three listeners that OnEnable added.
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", DelayRefreshMoney);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", ComplateTask);
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", DelayRefreshMoney);
    }

    //刷新讨伐
    void ClickResTask(GameObject go)
    {
        // Relies on the flag from the last redraw; the refresh request has no body.
        if (isRefreshMoneyEnough)
        {
            ProtocolManager.instance.SendMessage(CommandCode.DAILY_TASK_REFRESH_REQ, null);
        }
        else
        {
            TipsManager.ShowTip(259);
        }
    }

    //一键完成
    void ClickOneOverB(GameObject go)
    {
        if (isOneKeyCostEnough)
        {
            var req = new DailyTaskOneKeyReq();
            req.type = 0;
            ProtocolManager.instance.SendMessage(CommandCode.DAILY_TASK_ONE_KEY_REQ, req);
            // Makes the next StarEffectTrigger play the five-star effect.
            _isOneKeyComplete = true;
        }
        else
        {
            // Opens the output panel for the currency that was displayed, which is the first
            // configured one when none is affordable.
            TipsManager.ShowMaterialOutPutPanel(curSelectingCostId, cp);
        }
    }

    /// <summary>
    /// Animates the slider in cycles of 20 finishes, where each finish is a 0.05 step.
    /// </summary>
    System.Collections.IEnumerator PlayVaule(float endValue)
    {
        //先补齐上一次的值
        int exFinishTime = mLastValue - (mLastValue / 20) * 20;
        // For example, mLastValue 23 gives 23 - 20 = 3, so the bar starts at 0.15. If mLastValue
        // equals max_times, the bar starts full.
        if (mLastValue == m_dtir.max_times)
        {
            exFinishTime = 20;
        }
        nSliderPro.value = exFinishTime / (1.0f * 20);
        //再添加这一次的值
        int addValu = m_dtir.finish_times - mLastValue;
        float addLent = addValu / (1.0f * 20);
        // Steps about 0.05 per frame while the remaining added length stays positive. For example,
        // 4 new finishes give 0.2 and roughly four frames.
        while ((addLent = addLent - 0.05f) > 0)
        {
            float lastV = nSliderPro.value + 0.05f;//每跳动一格等待的时间，根据美术要求修改
            // Drops the integer part so the bar wraps; for example, 1.02 becomes 0.02.
            lastV = lastV - (int)lastV;
            nSliderPro.value = lastV;
            yield return 0;
        }
        mLastValue = m_dtir.finish_times;
        nSliderPro.value = endValue;
        yield return 0;
    }
    /// <summary>
    /// Event callback that ignores its arguments and redraws the whole view.
    /// </summary>
    private void DelayRefreshMoney(params object[] args)
    {
        this.UpdateBangHuiData(false);
    }

    public void ComplateTask(params object[] args)
    {
        DailyTaskInfoResp bhInfo = ManagerTemplate<TaskManager>.instance.GetBangHuiTaskData();
        if (bhInfo == null)
            return;
        // Sets the width directly with no animation; for example, 3 stars give 108.
        nXing.width = 36 * bhInfo.star;
    }
    /// <summary>
    /// 触发星星动画
    /// </summary>
    public void StarEffectTrigger(params object[] args)
    {
        // Skips while a claim is pending; the following UpdateBangHuiData snaps the width and
        // clears the flag.
        if (_completeTask)
            return;
        DailyTaskInfoResp bhInfo = ManagerTemplate<TaskManager>.instance.GetBangHuiTaskData();
        if (bhInfo == null)
            return;
        int maxWidth = 36;//每颗星星的宽度
        // After a one-key completion the five-star effect is shown for the final count. Otherwise
        // the animation runs from _lastStarCount to the new count.
        if (_isOneKeyComplete)
        {
            StarEffect.ShowFiveStarEffect(bhInfo.star, nXing);
            _isOneKeyComplete = false;
        }
        else
        {
            StarEffect.ShowStarEffect(_lastStarCount, bhInfo.star, nXing);
            _startEffectShowing = true;
        }
        // Stored so the next animation starts from this count.
        this._lastStarCount = bhInfo.star;
    }


    public void UpdateByInfo(bool isForce = false)
    {
        // The animation runs before the redraw so it reads the previous star count;
        // UpdateBangHuiData may overwrite _lastStarCount when it snaps.
        if (isForce)
        {
            StarEffectTrigger();
        }
        UpdateBangHuiData(isForce);
    }

    public void UpdateBangHuiData(bool isUpdate = true)
    {
        DailyTaskInfoResp bhInfo = ManagerTemplate<TaskManager>.instance.GetBangHuiTaskData();
        // Without progress data nothing is drawn and all flags keep their old values.
        if (bhInfo == null)
        {
            return;
        }

        // Keeps the previous task when the manager returns none.
        this.info = ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo() ?? this.info;
        ManagerTemplate<TaskManager>.instance.opendFinishTaofaTask = info != null && ManagerTemplate<TaskManager>.instance.ActiveTaskID == info.id && info.status == (int)Taskcfg.EType.Finish;
        var dtcdt = ManagerTemplate<TaskManager>.instance.nDailyTaskConfigDataTbl;
        if (info != null)
        {
            m_dtir = bhInfo;
            // The 0.001 avoids dividing by zero when max_times is 0. For example, 5 of 10 gives
            // about 0.49995.
            nSliderPro.value = bhInfo.finish_times / (float)(bhInfo.max_times + 0.001f);
            nSlideLab.text = bhInfo.finish_times.ToString() + "/" + bhInfo.max_times.ToString();

            nTaskBt.isEnabled = bhInfo.finish_times < bhInfo.max_times;
            // The second button, for the double claim, appears only for a finished task.
            var isShowDB = (info.status == (int)Taskcfg.EType.Finish);
            if (isShowDB)
            {
                nTaskBt2.gameObject.SetActive(true);
                //逐个检查 双倍领取需要花费的货币
                isDoubleCostEnough = false;
                // Walks the double-claim currencies in configured order and shows the first one
                // the player can afford. Only the first config row and the first cost group are
                // used.
                for (int i = 0; i < dtcdt.data[0].multiRewardCost[0].cost.Count; i++)
                {
                    var temp = dtcdt.data[0].multiRewardCost[0].cost[i];
                    if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(temp.type) >= temp.num)
                    {
                        ((MoneyTool)cost2.instance).SetData(temp.type, temp.num.ToString());
                        isDoubleCostEnough = true;
                        curDoubleCosrId = ConstValue.CurrencyList.Find(e => { return e.currencyName == temp.type; }).currencyGoodsId;
                        break;
                    }
                }
                if (!isDoubleCostEnough) //如果靠前的货币不满足双倍领取，则显示优先级较低的货币
                {
                    ((MoneyTool)cost2.instance).SetData(dtcdt.data[0].multiRewardCost[0].cost[0].type, dtcdt.data[0].multiRewardCost[0].cost[0].num.ToString());
                    // The fallback also points curDoubleCosrId at the first currency, so the
                    // output panel opens for the price that is shown.
                    curDoubleCosrId = ConstValue.CurrencyList.Find(e => { return e.currencyName == dtcdt.data[0].multiRewardCost[0].cost[0].type; }).currencyGoodsId;
                }
                // Enabled under the same rule as nTaskBt. The color prefix and outline are applied
                // to the text that SetData just wrote.
                nTaskBt2.isEnabled = bhInfo.finish_times < bhInfo.max_times;
                MoneyTool price2 = (MoneyTool)cost2.instance;
                price2.SetMoneyToolEnable(nTaskBt2.isEnabled);
                price2.nValueLab.text = ColorConst.colorStringJ + price2.nValueLab.text;
                price2.nValueLab.effectColor = new Color(22f / 255, 63f / 255, 154f / 255);
            }
            else
            {
                nTaskBt2.gameObject.SetActive(false);
            }
            // Snaps the strip on the first update after enabling or after a claim, then clears
            // both flags so later updates animate.
            if (_completeTask || _firstInit)
            {
                _completeTask = false;
                _firstInit = false;
                this._lastStarCount = bhInfo.star;
                int maxWidth = 36;//每颗星星的宽度
                nXing.width = maxWidth * bhInfo.star;
            }        

            //刷新的花费
            int cost1 = dtcdt.data[0].refreshCost[0].num;
            string typeValue = dtcdt.data[0].refreshCost[0].type;
            MoneyTool price1 = (MoneyTool)nUpdateMoneyPre.instance;
            price1.SetData(typeValue, cost1.ToString());
            this.isRefreshMoneyEnough = false;
            if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(typeValue) >= cost1)
            {
                isRefreshMoneyEnough = true;
            }
            price1.nValueLab.text = ColorConst.colorStringJ + price1.nValueLab.text;
            price1.nValueLab.effectColor = new Color(22f / 255, 63f / 255, 154f / 255);

            // The task config supplies both the target text and the reward lists used below.
            var task = ManagerTemplate<TaskManager>.instance.GetTaskDetail(info.tid);
            nTaskInfo.text = ManagerTemplate<TaskManager>.instance.GetTaskTargetInfo(task, info);

            //经验奖励
            if (mSlot_exp.Count == 0)
            {
                mSlot_exp.Add(ManagerTemplate<UIManager>.instance.createItemSlot(nItemPos_exp, UIManager.ObjectType.OT_ITEM));
            }
            ManagerTemplate<UIManager>.instance.getCloneList<CommonItemSlot>(mSlot_exp[0], mSlot_exp[0].gameObject, new Vector3(160f, 0f, 0f), task.reward[0].data.currency.Count, 1, mSlot_exp);
            // All count labels are hidden first; only those under used slots are shown again.
            for (int i = 0; i < exps_count.Count; i++)
            {
                exps_count[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < mSlot_exp.Count; i++)
            {
                if (task.reward[0].data.currency.Count > i)
                {
                    mSlot_exp[i].gameObject.SetActive(true);
                    mSlot_exp[i].isIconAtlasInCommon = true;
                    Reward_Currency reward = task.reward[0].data.currency[i];
                    mSlot_exp[i].UpdateSlot(GetGoodsID(reward.currency));
                    // Count labels are created lazily and parented under their slot at a fixed
                    // offset.
                    if (exps_count.Count <= i)
                    {
                        exps_count.Add(Instantiate(expCountTemplete.gameObject).GetComponent<UILabel>());
                    }
                    exps_count[i].gameObject.SetActive(true);
                    exps_count[i].transform.parent = mSlot_exp[i].transform;
                    exps_count[i].transform.localPosition = new Vector3(60f, -3f, 0f);
                    exps_count[i].transform.localScale = Vector3.one;
                    float temp = 1f;
                    // The star bonus reads a percent from the star table at index star - 1. For
                    // example, star 3 with entry 50 gives a multiplier of 1.5. If the star count
                    // exceeds the table size, the multiplier stays 1.
                    if (ManagerTemplate<TaskManager>.instance.nDailyTaskStarDataTbl.data.Count >= bhInfo.star)
                    {
                        temp = 1f + ManagerTemplate<TaskManager>.instance.nDailyTaskStarDataTbl.data[bhInfo.star - 1] / 100f;
                    }
                    // The cast truncates; for example, 101 × 1.5 = 151.5 is shown as " 151".
                    exps_count[i].text = " " + (int)(reward.count * temp);
                    mSlot_exp[i].HideBorders();
                }
                else
                {
                    mSlot_exp[i].gameObject.SetActive(false);
                }
            }


            //曜魂等物品
            if (mSlot.Count == 0)
            {
                mSlot.Add(ManagerTemplate<UIManager>.instance.createItemSlot(nItemPos_goods, UIManager.ObjectType.OT_ITEM));
            }
            ManagerTemplate<UIManager>.instance.getCloneList<CommonItemSlot>(mSlot[0], mSlot[0].gameObject, new Vector3(130f, 0f, 0f), task.reward[0].data.goods.Count, 1, mSlot);
            for (int i = 0; i < mSlot.Count; i++)
            {
                if (task.reward[0].data.goods.Count > i)
                {
                    mSlot[i].gameObject.SetActive(true);
                    mSlot[i].isIconAtlasInCommon = false;
                    Reward_Goods reward = task.reward[0].data.goods[i];
                    mSlot[i].UpdateSlotWithNum(reward.gid, Vector3.zero, reward.number);
                    mSlot[i].border.gameObject.SetActive(true);
                }
                else
                {
                    mSlot[i].gameObject.SetActive(false);
                }
            }

            InitButton(info);  
            // The refresh button is hidden once the star count reaches 10.
            nUpdateTask.gameObject.SetActive(bhInfo.star < 10);
        }
        else
        {
            // With no task, the rewards and costs above are left as they were.
            nTaskInfo.text = "无任务";
            nUpdateTask.gameObject.SetActive(false);
        }

        // Hides refresh once all finishes are used, overriding the star check above.
        if (bhInfo.finish_times == bhInfo.max_times)
        {
            nUpdateTask.gameObject.SetActive(false);
        }

        // The one-key cost scales with the finishes left; for example, num 20 with 3 left costs
        // 60. When none are left, the cost display and isOneKeyCostEnough keep their previous
        // values.
        int canCompleteTimes = bhInfo.max_times - bhInfo.finish_times;
        if (canCompleteTimes > 0)
        {
            this.isOneKeyCostEnough = false;
            for (int i = 0; i < dtcdt.data[0].oneKeyCost.Count; i++) //逐个检查一键需要花费的货币
            {
                if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(dtcdt.data[0].oneKeyCost[i].type) >= (dtcdt.data[0].oneKeyCost[i].num * canCompleteTimes))
                {
                    ((MoneyTool)Money_taskAll.instance).SetData(dtcdt.data[0].oneKeyCost[i].type, (dtcdt.data[0].oneKeyCost[i].num * canCompleteTimes).ToString());
                    this.isOneKeyCostEnough = true;
                    this.curSelectingCostId = ConstValue.CurrencyList.Find(e => { return e.currencyName == dtcdt.data[0].oneKeyCost[i].type; }).currencyGoodsId;
                    break;
                }
            }
            if (!isOneKeyCostEnough) //如果靠前的货币不满足一键完成，则显示优先级较低的货币
            {
                ((MoneyTool)Money_taskAll.instance).SetData(dtcdt.data[0].oneKeyCost[0].type, (dtcdt.data[0].oneKeyCost[0].num * canCompleteTimes).ToString());
                this.curSelectingCostId = ConstValue.CurrencyList.Find(e => { return e.currencyName == dtcdt.data[0].oneKeyCost[0].type; }).currencyGoodsId;
                ((MoneyTool)Money_taskAll.instance).nValueLab.text = ColorConst.colorStringI + ((MoneyTool)Money_taskAll.instance).nValueLab.text;
                ((MoneyTool)Money_taskAll.instance).nValueLab.effectColor = new Color(67f / 255, 37f / 255, 0f / 255);
            }
            else
            {
                ((MoneyTool)Money_taskAll.instance).SetMoneyToolEnable(true);
                ((MoneyTool)Money_taskAll.instance).nValueLab.text = ColorConst.colorStringI + ((MoneyTool)Money_taskAll.instance).nValueLab.text;
                ((MoneyTool)Money_taskAll.instance).nValueLab.effectColor = new Color(67f / 255, 37f / 255, 0f / 255);
            }
        }

        // The message area shows when all finishes are used (with a nonzero max) or when there is
        // no task. Otherwise it is hidden and the middle content is shown.
        nOver.gameObject.SetActive(true);
        if (bhInfo.max_times == bhInfo.finish_times && bhInfo.max_times != 0)
        {
            hide_middle(true);
            nOver.text = "今日讨伐任务已完成";
        }
        else if (info == null)
        {
            hide_middle(true);
            nOver.text = "当前没有可接的讨伐任务";
        }
        else
        {
            hide_middle(false);
            nOver.text = string.Empty;
            nOver.gameObject.SetActive(false);
        }
        // The one-key cost is visible only while the message is hidden.
        Money_taskAll.SetActive(!nOver.gameObject.activeSelf);
        ((MoneyTool)nUpdateMoneyPre.instance).SetMoneyToolEnable(nUpdateTask.isEnabled);
    }

    void hide_middle(bool isHide)
    {
        Transform tran = null;
        // Children are looked up by name directly under this transform; missing ones are skipped.
        string[] tranName = { "group", "OneOver_b", "TakeTask", "Money_over_b" };
        for (int i = 0; i < tranName.Length; i++)
        {
            tran = base.transform.Find(tranName[i]);
            if (tran != null)
                tran.gameObject.SetActive(!isHide);
        }
        middle.SetActive(!isHide);
    }

    long GetGoodsID(string valueType)
    {
        // Two currencies map to fixed goods ids; every other currency goes through
        // CurrencyUtil.P2G.
        if (valueType == ConfigGroup.PLAYER_CURRENCY_GOD_ARMOR)
            return 299986L;
        else if (valueType == ConfigGroup.PLAYER_CURRENCY_GOD_WEAPON)
            return 299966L;
        return CurrencyUtil.P2G(valueType);
    }

    void InitButton(TaskInfo taskInfo)
    {
        switch (taskInfo.status)
        {
            case (int)Taskcfg.EType.Accept:
                taskButtonLabel.text = "接受任务";
                break;
            case (int)Taskcfg.EType.Doing:
                // For a task in progress, the label is localized text keyed by the first target's
                // type.
                taskButtonLabel.text = OTManager.Get("task_tareget_btn" + taskInfo.target[0].type);
                break;
            case (int)Taskcfg.EType.Finish:
                taskButtonLabel.text = "领取奖励";
                break;
            case (int)Taskcfg.EType.UnAccept:
                var tcfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
                if (tcfg.accessCond[0].condKey == "lv")
                {
                    // Shows one more than condVal1; for example, "29" displays 30. A status not
                    // listed only logs, and the label stays unchanged.
                    int nextLv = int.Parse(tcfg.accessCond[0].condVal1);
                    taskButtonLabel.text = ColorConst.colorString05 + (nextLv+1) + "[-]级可接";
                }
                else
                {
                    taskButtonLabel.text = "不可接";
                }                           
                break;
            default:
                JZLog.Log(taskInfo.status);
                break;
        }
    }

    void ClickTask(GameObject go)
    {
        EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
        ManagerTemplate<FightManager>.instance.cleanCurTarget();
        // The coroutine stops at its first yield, so the flag below is set before it continues.
        StartCoroutine(playFun(info,go));
        // Compares against the label text that InitButton sets for a finished task, to detect a
        // claim.
        if (taskButtonLabel.text == "领取奖励")
        {
            _completeTask = true;
        }
    }

    System.Collections.IEnumerator playFun(TaskInfo task, GameObject go)
    {
        yield return 0;
        yield return 0;//重置镜头需要一帧的时间
        bool isContine = true;
        // The double-claim button is told apart by name. Without enough currency it opens the
        // output panel and stops.
        if (go.name == nTaskBt2.gameObject.name && !isDoubleCostEnough)
        {
            TipsManager.ShowMaterialOutPutPanel(curDoubleCosrId, cp);
            isContine = false;
        }
        if (isContine)
        {
            ManagerTemplate<TaskManager>.instance.RemoveTaskDelay();//移除延时任务

            Taskcfg cfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(task.tid);
            // Marks this task as active before the task is handled.
            ManagerTemplate<TaskManager>.instance.ActiveTaskID = task.id;

            ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
            EventManager.instance.DispatchEvent(EventManager.instance, "ACTIVE_SHOURTCUT_INFO", false);
            // Tasks delivered by panel are handled here; all others send a notification to show
            // the task panel.
            if (cfg.deliveryWay == "panel") //直接弹出面板
            {
                OnBtnClick(go);
            }
            else //寻找NPC
            {
                Facade.Instance.SendNotification("SHOW_TASK_PANEL");
            }
        }
    }


    void OnBtnClick(GameObject go)
    {
        // Statuses other than these three do nothing.
        switch (info.status)
        {
            case (int)Taskcfg.EType.Accept:
                OnAcceptClick();
                break;
            case (int)Taskcfg.EType.Doing:
                OnContinueClick();
                break;
            case (int)Taskcfg.EType.Finish:
                // 0 means a single claim and 1 a double claim. The double claim checks
                // affordability again here.
                byte type = 0; //单倍领取
                if (go.name == nTaskBt2.gameObject.name)
                {
                    type = 1; //双倍领取
                    if (!isDoubleCostEnough)
                    {
                        TipsManager.ShowMaterialOutPutPanel(curDoubleCosrId, cp);
                        return;
                    }
                }
                OnAwardClick(type);
                break;
        }
    }

    void OnContinueClick()
    {
        EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = info.id;
        ManagerTemplate<TaskManager>.instance.GuideToTask(info, false);
        Close();
    }

    void OnAwardClick(byte type)
    {
        // Appends the type digit to the id; for example, id 1234 with type 1 becomes "12341".
        string tmpStr = info.id.ToString() + type;
        Facade.Instance.SendNotification(TaskCommand.NAME, tmpStr, "REWARD_TASK_SPEC");
    }

    void OnAcceptClick()
    {
        // Accepting also closes the panel.
        Facade.Instance.SendNotification(TaskCommand.NAME, info.id, "ACCEPT_TASK");
        Close();
    }

    void Close()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Task/NewTaskPanel");
    }

    public override void InitPanel(string str)
    {
        // The string argument is ignored; the tab always redraws from manager data.
        UpdateBangHuiData(false);
    }
}
