/*
 * Shows the player's daily bounty task panel. Each time it is enabled it reads the daily offer
 * response and the first offer-type task from TaskManager. It then fills in the name, quality
 * icon, description, remaining count, monster previews, reward slots and refresh-cost slots, and
 * picks the visible buttons by task status. With no task it shows either a finished message or a
 * countdown, ticked once a second until the server cd time passes. Button handlers accept, refresh
 * quality, claim a normal or double reward, or guide the player to the target, each through
 * TaskManager or a PureMVC notification; the panel only redraws when setInfo runs.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using Config;
using TypeNum = Config.TypeNum;
using PureMVC.Patterns;
using System.Linq;
using UnityEngine;

public class OfferTaskView :Panel{

    public UILabel txtName;

    public UISprite spIcon;

    public UILabel txtDesc;

    public UILabel txtTimes;

    public UIScrollView sv;

    public UIGrid gr;

    public GameObject rewardIcon;

    public UIButton btnReceive;

    public UIButton btnRefresh;

    public UIToggle togOneKeyRefresh;

    public GameObject refreshCostObj;

    public UILabel txtWaitTime;

    public UILabel txtWaitShow;

    public UIButton btnDoubleReward;

    public UIButton btnReward;

    public UIButton btnToTarget;

    public UISprite DoubleCostIcon;
    public UILabel DoubleCost;

    public GameObject nameObj;


    /// <summary>
    /// Preallocated preview views; InitMonsters needs at least as many as the monster count it is
    /// given (at most 5) and logs an error otherwise.
    /// </summary>
    public List<MonsterView> MonsterViews = new List<MonsterView>();

    
    /// <summary>
    /// Cached from TaskManager in setInfo: color picks the reward tier, times counts tasks used
    /// today, and cd is the next task's release time in server seconds.
    /// </summary>
    private DailyOfferTaskInfoResp dailyOfferTaskResp;

    /// <summary>
    /// First offer-type task found by setInfo; every button handler reads its id and status, so
    /// setInfo must have assigned it before any click.
    /// </summary>
    private TaskInfo taskInfo;

    /// <summary>
    /// Level-based config giving the base daily times, the refresh cost items and the list of
    /// double reward costs.
    /// </summary>
    private CfgDailyOffer dailyOffer;

    private Taskcfg taskCfg;

    private CfgDailyOfferReward offerReward;

    /// <summary>
    /// Slot pool grown on demand by refreshCostShow and reused on later redraws; slot i shows cost
    /// entry i.
    /// </summary>
    private List<CommonItemSlot> refreshCostSlot = new List<CommonItemSlot>();

    /// <summary>
    /// Reward slot pool reused by RewardShow; slots past the current reward count are hidden rather
    /// than destroyed.
    /// </summary>
    private List<CommonItemSlot> rewardSlot = new List<CommonItemSlot>();
    /// <summary>
    /// Set by RewardShow from the player's money at that moment, not at click time; it gates the
    /// double reward button.
    /// </summary>
    private bool _doubleCostEnough;
	
    protected override void _Start()
    {
		Pool.GetComponent<UIEventListener>(btnReceive).onClick = onBtnReceive;

        Pool.GetComponent<UIEventListener>(btnRefresh).onClick = onBtnRefresh;

        Pool.GetComponent<UIEventListener>(btnDoubleReward).onClick = OnClickDoubleReward;

        Pool.GetComponent<UIEventListener>(btnReward).onClick = onBtnReward;

        Pool.GetComponent<UIEventListener>(btnToTarget).onClick = onBtnToTarget;
	}

    protected override void _OnEnable()
    {
        // CancelInvoke() with no name stops every pending Invoke on this behaviour, so a countdown
        // left from an earlier showing cannot run beside one started by setInfo.
        CancelInvoke();
        setInfo();
    }

    protected override void _OnDisable()
    {
        // Stops the countdown while hidden; _OnEnable restarts it through setInfo when it is still
        // needed.
        CancelInvoke("taskCdTimeRefresh");
    }

    //领取奖励
    private void onBtnReward(GameObject go)
    {
        // 0 asks for the normal reward; OnClickDoubleReward passes 1.
        GetRewardHandle(0);
    }

    private void OnClickDoubleReward(GameObject go)
    {
        if (!_doubleCostEnough)
        {
            TipsManager.ShowTip("双倍消耗不足");
            return;
        }
        GetRewardHandle(1);
    }

    private void GetRewardHandle(int isDouble)
    {
        // Only the REWARD state sends the request; in any other state the click does nothing.
        if (taskInfo.status != (int)TaskManager.TaskState.REWARD)
        {
            return;
        }
        ManagerTemplate<TaskManager>.instance.OfferTaskReward(taskInfo.id, isDouble);
    }

    //去完成
    private void onBtnToTarget(GameObject go)
    {
        // The countdown is stopped and the panel hidden before guidance starts, whichever branch
        // follows.
        CancelInvoke("taskCdTimeRefresh");

        gameObject.SetActive(false);

        if (taskInfo.status == TaskStatus.DOING)
        {
            // Only the first target's id is used to find the monster and its scene; without
            // monster data the handler returns before SetSelectTaskType runs.
            Config.MonData monstData = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(this.taskInfo.target[0].id);
            if (monstData == null)
            {
                return;
            }
            // In the same scene guidance starts at once. Otherwise ActiveTaskID is set first and
            // guidance waits for the scene change callback, which also clears the escort manager's
            // cached type.
            if (MapSceneManager.curMapID == monstData.sceneId)
            {
                FightManager.CleanAutoTaskAndMove();
                ManagerTemplate<TaskManager>.instance.GuideToTask(taskInfo);
            }
            else
            {
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = taskInfo.id;
                Action callback = delegate()
                {
                    ManagerTemplate<TaskManager>.instance.GuideToTask(taskInfo);
                    FightManager.CleanAutoTaskAndMove();
                    ManagerTemplate<EscortManager>.instance.cacheGuildType = ConvoyType.None;
                };
                ManagerTemplate<PlayerManager>.instance.TaskChangeScene(monstData.sceneId, callback);
            }
        }
        else
        {
            FightManager.CleanAutoTaskAndMove();
            ManagerTemplate<TaskManager>.instance.GuideToTask(taskInfo);
        }
    
        //设置快捷键类型，供外部调用
        SetSelectTaskType();
}
    /// <summary>
    /// Tells the task shortcut panel, when one exists, to select the offer task type.
    /// </summary>
    private void SetSelectTaskType()
    {
        if (null != TaskShortcutInfo.Instance())
        {
            TaskShortcutInfo.Instance().OnUpdateSelectTaskType((int)Config.TaskType.TASK_TYPE_OFFER, true);
        }
    }
    
    //领取任务
    private void onBtnReceive(GameObject go)
    {
        // Only NORMAL and COMPLETE_WITHOUT_MINUS tasks can be accepted; other states send nothing
        // but still update the shortcut type.
        if (taskInfo.status == TaskStatus.NORMAL || taskInfo.status == TaskStatus.COMPLETE_WITHOUT_MINUS)
        {
            Facade.Instance.SendNotification(TaskCommand.NAME, taskInfo.id, "ACCEPT_TASK");
        }

        //设置快捷键类型，供外部调用
        SetSelectTaskType();
    }

    //刷新任务品质
    private void onBtnRefresh(GameObject go)
    {
        // When color is 4 neither the cost check nor the request runs; taskInitShow also disables
        // this button for color 4.
        if(dailyOfferTaskResp.color != 4)
        {
            List<TypeNum> RefreshList = dailyOffer.refreshCost;

            // Every cost item is checked; at the first one the player holds too few of, tip 5307
            // and that item's source panel are shown and no request is sent.
            for (int i = 0; i < RefreshList.Count; i++)
            {
                if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(RefreshList[i].type ) < RefreshList[i].num)
                {
                    TipsManager.ShowTip(5307);

                    TipsManager.ShowMaterialOutPutPanel(RefreshList[i].type, new CloseParam());

                    return;
                }
            }

            // The one-key toggle picks the operation code: off sends 1, on sends 2.
            byte opType = (byte)(!togOneKeyRefresh.value ? 1 : 2);

            Facade.Instance.SendNotification(TaskCommand.NAME, opType, "REFRESH_OFFER_TASK_COLOR");
        }

        //设置快捷键类型，供外部调用
        SetSelectTaskType();
    }

	/// <summary>
	/// Rebuilds the whole panel from TaskManager state. With no offer task it hides the content and
	/// shows the finished text or the countdown. With a task and a response it fills every widget
	/// and calls RewardShow and refreshCostShow. With a task but no response it shows only accept
	/// and refresh.
	/// </summary>
	public void setInfo()
    {
        CancelInvoke("taskCdTimeRefresh");

        dailyOfferTaskResp = ManagerTemplate<TaskManager>.instance.dailyOfferTaskResp;

        List<NetProtocol.TaskInfo> tempTasks = ManagerTemplate<TaskManager>.instance.FindTaskFromType((int)Config.TaskType.TASK_TYPE_OFFER);

        dailyOffer = ManagerTemplate<TaskManager>.instance.getCfgDailyOffer(PlayerManager.me.lv);

        // The daily allowance is config times plus VIP extra times; for example 10 and 2 give 12,
        // and a response times of 5 then shows "剩余次数：7/12".
        int dailyTimes = dailyOffer.times + ManagerTemplate<TaskManager>.instance.offerTaskVipTimes();

        //没有剩余次数
        if (tempTasks == null || tempTasks.Count == 0)
        {
            // The content is hidden first; gameObjectActive also hides the wait labels, so the
            // branches below must turn them on again.
            gameObjectActive(false);
            
            if (dailyOfferTaskResp == null)
            {
                return;
            }

            // Equal counts mean every task for today is used, so the finished text is shown;
            // otherwise the next task is pending and the countdown starts.
            if (dailyOfferTaskResp.times == dailyTimes)
            {
                txtWaitTime.gameObject.SetActive(true);
                txtWaitShow.gameObject.SetActive(true);
                txtWaitTime.text = "今日任务已完成";
            }
            else
            {
                taskCd();
            }
        }
        else
        {
            // Only the first task of the offer type is shown.
            taskInfo = tempTasks[0];

            if(taskInfo == null)
            {
                gameObjectActive(false);

                return;
            }

            if (ManagerTemplate<TaskManager>.instance.dailyOfferTaskResp != null)
            {
                if (taskInfo == null)
                {
                    gameObjectActive(false);
                    return;
                }

                taskCfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);

                if (taskCfg == null)
                {
                    gameObjectActive(false);
                    return;
                }

                // The tier entry for the current color supplies the quality icon sprite;
                // RewardShow looks up the same entry for its rate.
                offerReward = ManagerTemplate<TaskManager>.instance.getCfgDailyOfferReward(dailyOfferTaskResp.color);

                gameObjectActive(true);

                //名字
                txtName.color = Color.white;
                txtName.text = ManagerTemplate<ItemManager>.instance.GetColorRandomProperty(dailyOfferTaskResp.color)  + taskCfg.name;

                spIcon.spriteName = offerReward.res;
                // Runs after the name text is set because setPosition reads the label's width.
                setPosition();

                if (taskInfo.target != null && taskInfo.target.Length > 0)
                {
                    txtDesc.text = taskCfg.desc + "(" + this.taskInfo.target[0].srcnum + "/" + this.taskInfo.target[0].destnum + ")";
                    // Monster previews scale with the kill target: destnum / 10 clamped to 1..5,
                    // so 30 gives 3, 5 gives 0 and then 1, and 80 gives 8 and then 5.
                    int monsterCount = this.taskInfo.target[0].destnum / 10;
                    if (monsterCount < 1)
                    {
                        monsterCount = 1;
                    }
                    else if (monsterCount > 5)
                    {
                        monsterCount = 5;
                    }
                    InitMonsters(monsterCount, this.taskInfo.target[0].id);

                }
                else
                {
                    txtDesc.text = taskCfg.desc;
                }
                
                //次数
                txtTimes.text = "剩余次数：" + (dailyTimes - dailyOfferTaskResp.times) + "/" + dailyTimes;
                
                // NORMAL shows accept and refresh, DOING shows only the go-to-target button, and
                // COMPLETE shows both reward buttons.
                if (taskInfo.status == TaskStatus.NORMAL)
                {
                    taskInitShow(dailyOfferTaskResp.color);
                }
                else if (taskInfo.status == TaskStatus.DOING)
                {
                    btnReceive.gameObject.SetActive(false);
                    btnRefresh.gameObject.SetActive(false);
                    btnReward.gameObject.SetActive(false);
                    btnDoubleReward.gameObject.SetActive(false);
                    btnToTarget.gameObject.SetActive(true);
                }
                else if (taskInfo.status == TaskStatus.COMPLETE)
                {
                    btnReceive.gameObject.SetActive(false);
                    btnRefresh.gameObject.SetActive(false);
                    btnReward.gameObject.SetActive(true);
                    btnDoubleReward.gameObject.SetActive(true);
                    btnToTarget.gameObject.SetActive(false);
                }
                
                RewardShow();
                
                refreshCostShow();
            }
            else
            {
                // Without a response, the accept and refresh pair is shown with refresh disabled
                // by passing color 4; any other status hides the content.
                if (taskInfo.status == TaskStatus.COMPLETE_WITHOUT_MINUS || taskInfo.status == TaskStatus.NORMAL)
                {
                    taskInitShow(4);
                }
                else
                {
                    gameObjectActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Hides every preview view, then shows and loads the first num views with the given monster.
    /// If num exceeds the view count it logs an error and returns, leaving the views as they were.
    /// </summary>
    private void InitMonsters(int num, long monsterId)
    {
        if(num > MonsterViews.Count)
        {
            JZLog.LogError("Class[OfferTaskView] Monster Data Init Error!");
            return;
        }

        int j = 0;

        do
        {
            this.MonsterViews[j].gameObject.SetActive(false);

            if (j < num)
            {
                UpdateMonsterView(MonsterViews[j], monsterId);
            }
            
            j++;
        }
        while (j < this.MonsterViews.Count);
    }

    private void SetMonsterActive(bool active)
    {
        for (int i = 0; i < MonsterViews.Count; i++)
        {
            this.MonsterViews[i].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Releases each view's loaded resources; called from _OnDestroy.
    /// </summary>
    private void ResetMonsters()
    {
        for (int i = 0; i < this.MonsterViews.Count; i++)
        {
            this.MonsterViews[i].disposeRes();
        }
    }

    private void UpdateMonsterView(MonsterView monsterView, long monsterId)
    {
        monsterView.gameObject.SetActive(true);
        monsterView.InitBodyView(monsterId);
        // Scale is set after the body is loaded, with 100 on each axis.
        monsterView.transform.localScale = new UnityEngine.Vector3(100, 100, 100);
    }

    //开始状态
    private void taskInitShow(int color)
    {
        btnReceive.gameObject.SetActive(true);
        btnRefresh.gameObject.SetActive(true);

        btnReceive.isEnabled = true;
        if (color == 4)
        {
            btnRefresh.isEnabled = false;
        }else
        {
            btnRefresh.isEnabled = true;
        }

        btnReward.gameObject.SetActive(false);
        btnDoubleReward.gameObject.SetActive(false);
        btnToTarget.gameObject.SetActive(false);
    }

    //冷却时间
    private void taskCd()
    {
        // The wait labels are shown and the first countdown text set; the repeat starts with no
        // delay and then fires every second.
        txtWaitTime.gameObject.SetActive(true);
        txtWaitShow.gameObject.SetActive(true);

        txtName.text = "         等待发布";
        txtName.color = txtWaitTime.color;
        txtWaitTime.text = ManagerTemplate<TimeManager>.instance.TimeFormatColonShort((int)(dailyOfferTaskResp.cd - ManagerTemplate<TimeManager>.instance.CurServerTimeSec())  ) + " 后发布";
        InvokeRepeating("taskCdTimeRefresh", 0, 1);
    }

    private void taskCdTimeRefresh()
    {
        // gameObjectActive(false) in setInfo hides the name before taskCd runs, so the first tick
        // shows it again with the waiting text and color.
        if (!this.txtName.gameObject.activeSelf)
        {
            this.txtName.gameObject.SetActive(true);
            this.txtName.text = "         等待发布";
            this.txtName.color = this.txtWaitTime.color;
        }
        // Remaining seconds are cd minus server time; once negative (cd 1000, now 1001 gives -1)
        // the timer cancels itself and the last text stays.
        int num = (int)(this.dailyOfferTaskResp.cd - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
        if (num < 0)
        {
            this.CancelInvoke("taskCdTimeRefresh");
            return;
        }
        this.txtWaitTime.text = TimeManager.TimeFormat_Full(this.dailyOfferTaskResp.cd - ManagerTemplate<TimeManager>.instance.CurServerTimeSec()) + " 后发布";
    }
    //刷新消耗
    private void refreshCostShow()
    {
        // New slots are cloned from refreshCostObj under the same parent and shifted right 120
        // units per index, so entry 2 sits at the template x plus 240. Each slot shows how many of
        // that item the player owns.
        List<TypeNum> refreshList = dailyOffer.refreshCost;

        for (int i = 0; i < refreshList.Count; i++)
        {
            CommonItemSlot iconData = null;
            if (i >= refreshCostSlot.Count)
            {
                UnityEngine.Vector3 pos = this.refreshCostObj.transform.localPosition;
                pos.x =  pos.x + i * 120;
                iconData = ManagerTemplate<UIManager>.instance.createItemSlot(refreshCostObj, UIManager.ObjectType.OT_ITEM);
                iconData.gameObject.transform.parent = this.refreshCostObj.gameObject.transform.parent;
			    iconData.gameObject.transform.localPosition = pos;
			    iconData.gameObject.transform.localScale = this.refreshCostObj.gameObject.transform.localScale;
                iconData.isShowCountOne = true;
                refreshCostSlot.Add(iconData);
            }
            else
            {
                iconData = refreshCostSlot[i];
            }
            int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(refreshList[i].type );

            iconData.UpdateSlotWithNum(refreshList[i].type , UnityEngine.Vector3.zero, ownCount);

            iconData.border.gameObject.SetActive(true);
            iconData.gameObject.SetActive(true);
        }
    }

    //奖励
    private void RewardShow()
    {
        #region
        // The first doubleCost entry whose value is strictly below the player's money in that
        // currency counts as enough and is shown in green. If none is, the last entry is shown in
        // red. An empty list leaves the icon and label unchanged and the flag false.
        OfferTaskCurrency currency = null;
        _doubleCostEnough = false;
        for (int i = 0; i < dailyOffer.doubleCost.Count; i++)
        {
            currency = dailyOffer.doubleCost[i];
            if(currency.value< ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currency.currency))
            {
                _doubleCostEnough = true;
                break;
            }
        }
        if (null != currency)
        {
            DoubleCostIcon.spriteName = CurrencyUtil.P2G(currency.currency).ToString();
            DoubleCost.text = (_doubleCostEnough ? "[44fd6c]" : "[ff4545]") + currency.value;
        }
        #endregion

        // Goods rewards are taken as they are; currency rewards become item ids through
        // ItemManager, are skipped when the id is 0, and are marked bound.
        List<TaskReward> taskRewardList = taskCfg.reward;
        List<TaskRewardDataGoods> rewardGoodsList = new List<TaskRewardDataGoods>();

        //道具显示
        CfgDailyOfferReward reward = ManagerTemplate<TaskManager>.instance.getCfgDailyOfferReward(dailyOfferTaskResp.color);
        for (int i = 0; i < taskRewardList.Count; i++)
        {
            rewardGoodsList.AddRange(taskRewardList[i].data.goods);

            for (int j = 0; j < taskRewardList[i].data.currency.Count; j++)
            {
                int id = ManagerTemplate<ItemManager>.instance.currency2Id(taskRewardList[i].data.currency[j].currency);
                if (id == 0) continue;

                TaskRewardDataGoods goods = new TaskRewardDataGoods();
                goods.gid = id;
                goods.number = taskRewardList[i].data.currency[j].count;
                goods.bind = ConfigGroup.GOOD_BIND_TYPE_BIND;

                rewardGoodsList.Add(goods);
            }
        }

        CommonItemSlot iconData;
        for (int i = 0; i < rewardGoodsList.Count; i++)
        {
            iconData = null;
            if (i >= rewardSlot.Count)
            {
                iconData = ManagerTemplate<UIManager>.instance.createItemSlot(rewardIcon, UIManager.ObjectType.OT_ITEM);
                iconData.gameObject.transform.localScale = this.rewardIcon.gameObject.transform.localScale;
                rewardSlot.Add(iconData);
            }
            else
            {
                iconData = rewardSlot[i];
            }

            // The shown count is scaled by the tier rate as a percent with integer division: 15 ×
            // 150 / 100 gives 22.
            iconData.UpdateSlotWithNum(rewardGoodsList[i].gid, UnityEngine.Vector3.zero, rewardGoodsList[i].number * reward.rate / 100);
            iconData.border.gameObject.SetActive(true);
            iconData.gameObject.SetActive(true);

            // Each slot is reparented under the grid; after the loop any spare slots are hidden
            // and the grid is repositioned to close gaps.
            NGUITools.AddChild(this.gr.gameObject, iconData.gameObject, false);
        }

        for (int i = rewardGoodsList.Count; i < rewardSlot.Count; i++)
        {
            rewardSlot[i].gameObject.SetActive(false);
        }

        this.gr.Reposition();
    }

    /// <summary>
    /// Centres the name and icon pair. With an icon width of 40, spWidth is 45 and the name moves
    /// to x = -22.5. A name width of 100 then puts the icon at -22.5 + 5 + 50 = 32.5.
    /// </summary>
    private void setPosition()
    {
        int txtWidth = this.txtName.width;
        int spWidth = this.spIcon.width + 5;

        this.txtName.transform.localPosition = new UnityEngine.Vector3(-spWidth / 2f, this.txtName.transform.localPosition.y, 0);

        this.spIcon.transform.localPosition = new UnityEngine.Vector3(this.txtName.transform.localPosition.x + 5 + txtWidth / 2, this.spIcon.transform.localPosition.y, this.spIcon.transform.localPosition.z);
    }
    /// <summary>
    /// Toggles the content widgets and monster previews together, while the wait labels are always
    /// hidden; callers that need them turn them on afterwards.
    /// </summary>
    private void gameObjectActive(bool active)
    {
        txtName.gameObject.SetActive(active);
        spIcon.gameObject.SetActive(active);
        txtDesc.gameObject.SetActive(active);

        txtTimes.gameObject.SetActive(active);

        sv.gameObject.SetActive(active);

        btnReceive.gameObject.SetActive(active);
        btnRefresh.gameObject.SetActive(active);
        btnReward.gameObject.SetActive(active);
        btnDoubleReward.gameObject.SetActive(active);

		this.SetMonsterActive(active);
        
        txtWaitTime.gameObject.SetActive(false);
        txtWaitShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Disposes the monster preview resources after the base cleanup.
    /// </summary>
    protected override void _OnDestroy()
    {
        base._OnDestroy();
        ResetMonsters();
    }
}
