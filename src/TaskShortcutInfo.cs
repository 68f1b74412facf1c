/*
 * Runs the main-screen task tracker: a grid of entries for main, side, 讨伐, bounty, daily, escort
 * and treasure-map tasks, whose labels, visibility and reward icons come from TaskManager,
 * RewardManager, EscortManager and NewActivityManager. ShowTaskInfo is the central refresh: it
 * defers the daily, side, offer, main and treasure updates through DelayCallManager and queues the
 * 讨伐 update separately. Each update shows or hides its entry and repositions taskGrid, while
 * Update resizes the background every frame to match the number of visible entries. Clicks record
 * the clicked entry in lasterObject, may set TaskManager.ActiveTaskID, and either open a task
 * panel by notification or hand a deferred task lookup to TaskManager.GuideToTask through
 * DelayGuildToTask. Awake must run before Start, because it sets the singleton and binds every
 * entry to the TaskShotcutInfoPos scroller that the click handlers use.
 */
#region using

using System;
using System.Collections.Generic;
using NetProtocol;
using Config;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using PrireLin;

#endregion


//任务显示主界面

public class TaskShortcutInfo : MonoBehaviour
{
    /// <summary>Tracker entries of the liveness tasks: they show in the daily entry.</summary>
    public enum LiveType { Vitality = NetProtocol.TaskType.day_task }
    public UILabel txtTaskInfo;                                 //任务Tips标题，目前为活动名
    public UILabel txtDetailTaskInfo;                           //任务描述
    public UIButton btnMainTaskInfo;                            //任务显示主界面按钮
    public UILabel txtTaskInfo_ri;                              //日常Tips标题，目前为”日常任务”
    public UILabel txtDetailTaskInfo_ri;                        //日常任务描述
    public UIButton btnMainTaskInfo_ri;                         //日常任务显示主界面按钮
    public UILabel txtTaskInfo_sub;                             //副本Tips标题，目前为”副本任务”
    public UILabel txtDetailTaskInfo_sub;                       //副本任务描述
    public UIButton btnMainTaskInfo_sub;                        //副本任务显示主界面按钮
    public UILabel txtTaskInfo_taofa;                           //讨伐任务标题 
    public UILabel txtDetailTaskInfo_taofa;                     //讨伐任务描述
    public UIButton btnMainTaskInfo_taofa;                      //讨伐任务显示主界面按钮 
    public UILabel txtDetailTaskInfo_treasure;                  //宝图任务描述
    public UIButton btnMainTaskInfo_treasure;                   //宝图任务显示主界面按钮 
    public UIGrid taskGrid;                                     //非活动任务Grid
    public UISprite bg;                                         //背景框（默认隐藏）
    public GameObject noTaskTips;                               //无任务时显示
    public UILabel txtRollTaskInfo;                             //讨伐任务/日常任务 标题
    public UILabel txtDetailRollTaskInfo;                       //讨伐任务/日常任务 文本
    public UIButton btnTaskIcon;                                //Tips图标按钮
    public UIButton btnRollTaskInfo;                            //讨伐任务/日常任务按钮
    public UILabel txtRollTaskTitle;                            //主界面任务左上角”伐”或”日”,对应公会任务或日常任务
    public UIToggle btnTaskSwitch;                              //任务切换开关
    public UIButton btnHideShow;                                //任务界面Tips隐藏开关
    public GameObject TipEffect;                                //新任务提示
    public UILabel txtOfferTaskInfo;                            //赏金任务tips标题
    public UILabel txtDetailOfferTaskInfo;                      //赏金任务 文本
    public UIButton btnOfferTask;                               //赏金任务按钮

    public UIButton btnDailyEscortTaskViewCommon;               //普通每日护送任务按钮
    public UIButton btnDailyEscortTaskViewInfo;                 //情报每日护送任务按钮

    public ButtonHint mainTaskHint;                             //主任务情报状态提示
    /// <summary>
    /// Written only by UpdateMainTaskInfo, as the main task it last displayed.
    /// </summary>
    private TaskInfo lastTaskInfo = null;                       //用于显示的当前任务信息
    /// <summary>
    /// Shared by two refreshes: UpdateGuildTaskInfo stores the 讨伐 task id here and compares against
    /// it to skip non-forced refreshes, and UpdateDailyTaskInfo stores the liveness id and uses it
    /// as its second choice.
    /// </summary>
    private long showedRollTaskId = 0;                          //当前讨伐5/日常任务id
    /// <summary>
    /// Cleared by every ShowTaskInfo and set only by UpdateMainTaskInfo for an invalid (locked)
    /// main task. While it is set, TaskInfoClick runs it instead of guiding.
    /// </summary>
    private Action taskInfoExClick;
    private bool IsHide = false;                                //当前界面是否隐藏
    public UIToggle toggleTask;                                 //任务按钮
    public UIButton buttonTask;                                 //任务按钮
    /// <summary>
    /// Mirrors toggleTask.value, copied in a deferred call by OnShowTask; while false, buttonTask
    /// clicks do nothing.
    /// </summary>
    private bool canClickButtonTask = true;                     //是否可以点击任务按钮

    public UIToggle toggleShowTeam;                             //组队按钮开关
    public UIButton btnShowTeam;
    public GameObject teamItem;
    public UIGrid teamGrid;

    public DailyEscortTaskView dailyEscortTaskView_common;      //普通每日护送任务面板
    public DailyEscortTaskView dailyEscortTaskView_info;        //情报每日护送任务面板

    private TaskShotcutInfoPos mTaskShotcutInfoPos;             //任务子目录移动脚本
    /// <summary>
    /// Last entry the player clicked. The side, bounty and main handlers compare it with the click
    /// source to ignore a repeat click on the task already in progress.
    /// </summary>
    private GameObject lasterObject;
    private List<TeamInfoItem> teamMateList = new List<TeamInfoItem>();
    /// <summary>
    /// One item slot per key, reused across refreshes. Keys are the literal 1, 2 and 4 and
    /// NetProtocol.TaskType.offer_task, as passed to SetTipsRewardByType.
    /// </summary>
    private Dictionary<int, CommonItemSlot> tipsRewardsDict = new Dictionary<int, CommonItemSlot>();

    /// <summary>
    /// Local offset of the reward slot inside its entry.
    /// </summary>
    private Vector3 tipPosition = new Vector3(8, -4, 0);

    /// <summary>
    /// The shown slot is scaled to half size. A zero scale is how SetTipsRewardByType hides it,
    /// instead of deactivating it.
    /// </summary>
    private float tipsScaleRate = 0.5f;

    /// <summary>
    /// Returns the gid of the first mainTipsReward entry that ItemManager accepts as valid goods.
    /// For example, with gids [a, b] where only b is valid, it returns b; a null config or no valid
    /// entry gives -1.
    /// </summary>
    int GetTipsRewardID(Taskcfg cfg)
    {
        if (cfg == null)
        {
            return -1;
        }
        for (int i = 0; i < cfg.mainTipsReward.Count; i++)
        {
            if (ManagerTemplate<ItemManager>.instance.IsValidGoods(cfg.mainTipsReward[i].gid))
            {
                return cfg.mainTipsReward[i].gid;
            }
        }
        return -1;
    }

    /// <summary>
    /// Creates the slot for a type lazily: a new one when the key is absent, and a replacement when
    /// the stored entry compares equal to null. It then refreshes the slot's content and placement.
    /// </summary>
    void ShowTipsReward(int type, int tipsRewardId, Transform parent)
    {
        if (tipsRewardsDict.ContainsKey(type))
            if (null != tipsRewardsDict[type])
            {
            }
            else
            {
                tipsRewardsDict[type] = ManagerTemplate<UIManager>.instance.createItemSlot(parent.gameObject, UIManager.ObjectType.OT_ITEM);
            }
        else
        {
            tipsRewardsDict.Add(type, ManagerTemplate<UIManager>.instance.createItemSlot(parent.gameObject, UIManager.ObjectType.OT_ITEM));
        }

        tipsRewardsDict[type].UpdateCommonItemSlot(tipsRewardId, -1, true, false, CommonItemSlot.ShowLevelType.strength);

        // Re-parenting every time keeps the slot under the entry passed in, even for a slot
        // created earlier.
        tipsRewardsDict[type].transform.parent = parent;

        tipsRewardsDict[type].transform.localPosition = tipPosition;

        // Restoring the scale here also undoes the zero scale a previous hide applied, so
        // re-showing needs no separate step.
        tipsRewardsDict[type].transform.localScale = Vector3.one * tipsScaleRate;
    }

    /// <summary>
    /// Hides the reward icon by zeroing its scale whenever no valid reward id exists. A null cfg
    /// also reaches GetTipsRewardID, which returns -1, so it ends in the same hide branch; slots
    /// are never destroyed here.
    /// </summary>
    void SetTipsRewardByType(Taskcfg cfg, int taskType, Transform parent)
    {
        if (cfg == null)
        {
            if (tipsRewardsDict.ContainsKey(taskType))
            {
                tipsRewardsDict[taskType].transform.localScale = Vector3.zero;
            }
        }
        int id = GetTipsRewardID(cfg);
        if (id == -1)
        {
            if (tipsRewardsDict.ContainsKey(taskType))
            {
                tipsRewardsDict[taskType].transform.localScale = Vector3.zero;
            }
        }
        else
        {
            ShowTipsReward(taskType, id, parent);
        }
    }

    void ClearTipsRewardsDict()
    {
        // Only drops the references; the slots stay parented under their entries.
        tipsRewardsDict.Clear();
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance returns null before Awake and after
    /// destruction.
    /// </summary>
    private static TaskShortcutInfo gInstance = null;
    public static TaskShortcutInfo Instance()
    {
        return gInstance;
    }

    private UIScrollView scrollView;

    void Awake()
    {
        gInstance = this;
        // The scroll view is expected on the grid's parent, and the position helper is attached to
        // that object.
        scrollView = taskGrid.transform.parent.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            mTaskShotcutInfoPos = UIUtil.GetComponent<TaskShotcutInfoPos>(scrollView.transform.gameObject);
            mTaskShotcutInfoPos.Initialization(taskGrid, scrollView);
        }
        // Each entry is bound to its task type so that OnUpdateSelectTaskType and the click
        // handlers can locate and scroll to it through TaskShotcutInfoPos.
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.main_task, btnMainTaskInfo.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.gang_task, btnMainTaskInfo_taofa.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.offer_task, btnOfferTask.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.side_task, btnMainTaskInfo_sub.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.day_task, btnMainTaskInfo_ri.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.daily_escort_common, dailyEscortTaskView_common.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.daily_escort_info, dailyEscortTaskView_info.gameObject);
        mTaskShotcutInfoPos.BindTaskButton(NetProtocol.TaskType.treasure_map, btnMainTaskInfo_treasure.gameObject);
    }
    void OnDestroy()
    {
        // Clearing the singleton first stops other code from reaching this panel while it is torn
        // down.
        gInstance = null;

        // Removes the four EventManager listeners Start adds and the level listener OnEnable adds.
        EventManager.instance.RemoveEventListener(EventManager.instance, "ShowDailyEscortCommonInTask", RefreshDailyEscortTaskViewCommon);
        EventManager.instance.RemoveEventListener(EventManager.instance, "ShowDailyEscortInformationInTask", RefreshDailyEscortTaskViewInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_PLAYER_LV", _OnPlayerLvChange);
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_OUT_REDPOINT", OnUpdateTaskRedPoint);
        ClearTipsRewardsDict();
    }

    //更新每日护送普通任务信息
    private void RefreshDailyEscortTaskViewCommon(params object[] args)
    {
        // args[0] is the escort info (possibly null) and args[1] a bool. The flag is stored before
        // the null check, so a null info still updates it.
        DailyEscortInfo info = (DailyEscortInfo)args[0];
        isEscortTaskViewCommonTime = (bool)args[1];

        if (info == null) return;

        // The view update is deferred, and it reads the field when it runs, so the flag from the
        // latest event wins. Reposition follows because the escort view can change its size or
        // visibility.
        DelayCallManager.Instance().AddDelay(
            delegate(object msgArg)
            {
                DailyEscortInfo _info = (DailyEscortInfo)msgArg;

                // Unity's bool conversion skips a missing or destroyed view.
                if(dailyEscortTaskView_common)
                    dailyEscortTaskView_common.SetInfo(_info, isEscortTaskViewCommonTime);

                taskGrid.Reposition();
            },
            info, 1, true);
    }

    //更新每日护送情报任务信息
    private void RefreshDailyEscortTaskViewInfo(params object[] args)
    {
        // Same flow as the common escort handler, for the 情报 escort view.
        DailyEscortInfo info = (DailyEscortInfo)args[0];
        isEscortTaskViewInfoTime = (bool)args[1];
        if (info == null) return;
        DelayCallManager.Instance().AddDelay(
            delegate(object msgArg)
            {
                if(dailyEscortTaskView_info)
                    dailyEscortTaskView_info.SetInfo((DailyEscortInfo)msgArg, isEscortTaskViewInfoTime);
                taskGrid.Reposition();
            },
            info, 1, true);
    }

    /// <summary>
    /// 任务提示情报红点
    /// </summary>
    /// <param name="args"></param>
    private void OnUpdateTaskRedPoint(params object[] args)
    {
        // args[0] must be a boxed bool; it toggles the main entry's hint.
        bool isShow = (bool)args[0];
        mainTaskHint.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Maps a task type to its entry's UIToggle, checks it, and asks the TaskShotcutInfoPos
    /// singleton to scroll to that type. Types with no entry leave everything unchanged.
    /// isImmediately is passed through to the scroller.
    /// </summary>
    public void OnUpdateSelectTaskType(int taskType, bool isImmediately = false)
    {
        UIToggle toggle = null;

        switch (taskType)
        {
            case NetProtocol.TaskType.main_task:          //主线
                toggle = btnMainTaskInfo.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.gang_task:          //讨伐
                toggle = btnMainTaskInfo_taofa.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.offer_task:         //赏金
                toggle = btnOfferTask.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.side_task:          //支线
                toggle = btnMainTaskInfo_sub.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.day_task:           //日常
                toggle = btnMainTaskInfo_ri.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.daily_escort_common:          //每日护送
                toggle = dailyEscortTaskView_common.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.daily_escort_info:          //每日护送
                toggle = dailyEscortTaskView_info.GetComponent<UIToggle>();
                break;
            case NetProtocol.TaskType.treasure_map:       //宝图
                toggle = btnMainTaskInfo_treasure.GetComponent<UIToggle>();
                break;
            default:
                toggle = null;
                break;
        }
        if (toggle != null)
        {
            toggle.value = true;
            TaskShotcutInfoPos.Instance().SetTaskType(taskType, isImmediately);
        }

    }


    void Start()
    {
        // Red points are refreshed before anything binds, so the first state is current.
        TaskRedPointLogic.UpdateTaskRedPoint();
        ManagerTemplate<RedPointManager>.instance.bindView("TEAM_CHANGE", btnShowTeam.hint);

        // Pulls the current escort state directly before subscribing, so both escort views are
        // filled even if no event arrives. params packs the two values into args[0] and args[1].
        RefreshDailyEscortTaskViewCommon(ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common, ManagerTemplate<EscortManager>.instance.IsDailyEscortCommonTimesEnough);
        RefreshDailyEscortTaskViewInfo(ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info, ManagerTemplate<EscortManager>.instance.IsDailyEscortInfoTimesEnough);

        EventManager.instance.AddEventListener(EventManager.instance, "ShowDailyEscortCommonInTask", RefreshDailyEscortTaskViewCommon);
        EventManager.instance.AddEventListener(EventManager.instance, "ShowDailyEscortInformationInTask", RefreshDailyEscortTaskViewInfo);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_OUT_REDPOINT", OnUpdateTaskRedPoint);
        // OnShowTask updates canClickButtonTask after the toggle changes.
        EventDelegate.Add(toggleTask.onChange, OnShowTask);

        teamItem.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnShowTeam).onClick = OnClickTeamSwitch;
        // Opens the task panel on tab "0" only while canClickButtonTask is true.
        Pool.GetComponent<UIEventListener>(buttonTask).onClick = delegate (GameObject e)
        {
            if (canClickButtonTask)
            {
                Facade.Instance.SendNotification("SHOW_TASK_PANEL", "0");
            }
        };
        // Uses += so handlers added elsewhere stay attached. TaskInfoClick sets lasterObject
        // itself.
        Pool.GetComponent<UIEventListener>(btnMainTaskInfo).onClick += delegate (GameObject e)
        {
            mTaskShotcutInfoPos.OnClickButton(e);
            TaskInfoClick(e);
        };
        Pool.GetComponent<UIEventListener>(btnTaskIcon).onClick = delegate(GameObject e)
        {
            Facade.Instance.SendNotification("SHOW_TASK_PANEL", "0");
        };

        Pool.GetComponent<UIEventListener>(btnRollTaskInfo).onClick = delegate(GameObject e)
        {
            OnClickedRollTask();
        };

        // In these entry handlers the action runs before lasterObject is assigned. The action's
        // repeat-click check therefore compares against the previous click.
        Pool.GetComponent<UIEventListener>(btnMainTaskInfo_ri).onClick = delegate(GameObject e)
        {
            OnClickedDailyTask();
            lasterObject = btnMainTaskInfo_ri.gameObject;
            mTaskShotcutInfoPos.OnClickButton(e);
        };

        Pool.GetComponent<UIEventListener>(btnMainTaskInfo_sub).onClick = delegate(GameObject e)
        {
            OnClickedSubTask(e);
            lasterObject = btnMainTaskInfo_sub.gameObject;
            mTaskShotcutInfoPos.OnClickButton(e);
        };

        Pool.GetComponent<UIEventListener>(btnMainTaskInfo_taofa).onClick = delegate(GameObject e)
        {
            OnClickedRollTask();
            lasterObject = btnMainTaskInfo_taofa.gameObject;
            mTaskShotcutInfoPos.OnClickButton(e);
        };
        Pool.GetComponent<UIEventListener>(btnMainTaskInfo_treasure).onClick = delegate(GameObject e)
        {
            OnBtnTreasureTask(e);
            lasterObject = btnMainTaskInfo_treasure.gameObject;
            mTaskShotcutInfoPos.OnClickButton(e);
        };
        Pool.GetComponent<UIEventListener>(btnOfferTask).onClick = delegate (GameObject e)
        {
            OnBtnOfferTask(e);
            lasterObject = btnOfferTask.gameObject;
            mTaskShotcutInfoPos.OnClickButton(e);
        };

        // The escort buttons only record the last clicked object here; += keeps any existing
        // handler.
        Pool.GetComponent<UIEventListener>(btnDailyEscortTaskViewCommon).onClick += delegate (GameObject e)
        {
            lasterObject = btnDailyEscortTaskViewCommon.gameObject;
        };

        Pool.GetComponent<UIEventListener>(btnDailyEscortTaskViewInfo).onClick += delegate (GameObject e)
        {
            lasterObject = btnDailyEscortTaskViewInfo.gameObject;
        };

        Pool.GetComponent<UIEventListener>(btnHideShow).onClick = _hideOrShow;
        // Polls twice a second so TipEffect tracks ActiveTaskID without an event.
        InvokeRepeating("CheckShowTaskTip", 0.5f, 0.5f);
        // Lets TaskManager trigger the same click logic as the main entry.
        ManagerTemplate<TaskManager>.instance.nBtEvent = TaskInfoClick;
        // params wraps false as args[0], so this is the first refresh, with the trigger-delay flag
        // false.
        ActiveShowTaskInfo(false);
    }

    /// <summary>
    /// Acts only when isShow differs from IsHide. For example, isShow true with IsHide false calls
    /// _hideOrShow, which sets IsHide to true; isShow false with IsHide false returns.
    /// </summary>
    public void HideOrShow( bool isShow )
    {
        if (isShow == IsHide)
            return;
        _hideOrShow( gameObject );
    }

    /// <summary>
    /// Flips IsHide. The UIPlayTween plays forward to hide and in reverse to show, and the toggle
    /// arrow is turned 180 degrees while hidden.
    /// </summary>
    void _hideOrShow( GameObject go )
    {
        if (!IsHide)
        {
            IsHide = true;
            GetComponent<UIPlayTween>().Play(true);
            btnHideShow.tweenTarget.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            IsHide = false;
            GetComponent<UIPlayTween>().Play(false);
            btnHideShow.tweenTarget.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        // CheckShowTaskTip may switch TipEffect off again within half a second if a task is
        // active.
        TipEffect.SetActive(!IsHide);
    }

    //界面切换
    void OnClickedSwitch()
    {
        // On the first call only, it switches to 伐 when no liveness task remains and the 讨伐 task
        // can be played. Later calls keep the player's choice.
        if (!isInited)
        {
            isInited = true;
            if (ManagerTemplate<RewardManager>.instance.getMinLivenessTaskInfo() == null && ManagerTemplate<TaskManager>.instance.isCanPlayTaskBangHuiInfo())
                btnTaskSwitch.value = false;
        }

        // The title follows the switch: true shows 【日】 and false shows 【伐】.
        txtRollTaskTitle.text = btnTaskSwitch.value ? "【日】" : "【伐】";
        ShowTaskInfo(false, true);
    }

    void OnEnable()
    {
        // The level listener is active only while the panel is enabled. OnEnable runs before
        // Start, so this refresh happens before Start's listeners exist.
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_PLAYER_LV", _OnPlayerLvChange);
        ShowTaskInfo(false);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_PLAYER_LV", _OnPlayerLvChange);
    }

    //刷新显示任务显示面板
    void Update()
    {
        // Counts the active grid children. firstTaskItem ends up as the last active child, because
        // every active child overwrites it.
        GameObject firstTaskItem = null;
        int visiableChildCount = 0;
        for (int i = 0; i < taskGrid.transform.childCount; i++)
        {
            if (taskGrid.transform.GetChild(i).gameObject.activeSelf)
            {
                firstTaskItem = taskGrid.transform.GetChild(i).gameObject;
                visiableChildCount++;
            }
        }
        // The no-task tip is hidden every frame and turned back on only in the empty case below.
        if (noTaskTips.activeInHierarchy)
        {
            noTaskTips.gameObject.SetActive(false);
        }
        // The background grows 62 units per entry, up to three: 0 or 1 → 70, 2 → 132, 3 or more →
        // 194. With zero entries the y position is left unchanged.
        switch (visiableChildCount)
        {
            case 0:
                bg.height = 70;
                noTaskTips.gameObject.SetActive(true);
                break;
            case 1:
                bg.height = 70;
                bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 24, bg.transform.localPosition.z);
                // With a single entry, its selected icon is forced on.
                Transform selectedicon = firstTaskItem.transform.FindChild("selectedicon");
                if (null != selectedicon)
                {
                    selectedicon.gameObject.SetActive(true);
                }
                break;
            case 2:
                bg.height = 132;
                bg.transform.localPosition = new Vector3( bg.transform.localPosition.x, 22, bg.transform.localPosition.z );
                break;
            default:
                {
                    bg.height = 194;
                    bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, 22, bg.transform.localPosition.z);
                }
                    break;
        }

        //当变量开关打开，并且改变transform.Translate时，position是不会变化的把 每五帧重新设置下position解决此问题
        if (Time.frameCount % 5 == 0)
            taskGrid.Reposition();
    }

    void OnShowTask()
    {
        DelayCallManager.Instance().AddDelay(
            delegate(object msgArg)
            {
                // Reads toggleTask.value in a deferred call rather than at the change event.
                canClickButtonTask = toggleTask.value;
            },
            null, 1, true);
    }

    void OnClickTeamSwitch(GameObject go)
    {
        // Clicking the team switch resets the TEAM_CHANGE red point count to 0.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("TEAM_CHANGE", 0);
    }

    /// <summary>
    /// Lets callers hand over a task lookup that runs later, when guiding starts, instead of a
    /// TaskInfo captured at click time.
    /// </summary>
    delegate TaskInfo GetTaskInfo();

    /// <summary>
    /// Clears any pending task delay, makes the task active and guides to it, then acts on
    /// deliveryWay. "auto" sends REWARD_TASK. "panel" opens the task panel tab mapped from cfg
    /// type: 1 → "0", 2 → "2", 4 → "3", and any other type → "0".
    /// </summary>
    void DelayPlayFun(TaskInfo task)
    {
        ManagerTemplate<TaskManager>.instance.RemoveTaskDelay();
        Taskcfg taskcfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(task.tid);
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = task.id;
        ManagerTemplate<TaskManager>.instance.GuideToTask(task);
        if (taskcfg.deliveryWay == "auto")
        {
            Facade.Instance.SendNotification(TaskCommand.NAME, task.id, "REWARD_TASK");
        }
        else if (taskcfg.deliveryWay == "panel")
        {
            int tempSelcetedType = 0;
            switch (taskcfg.type) {
                case 1:
                    tempSelcetedType = 0;
                    break;
                case 2:
                    tempSelcetedType = 2;
                    break;
                case 4:
                    tempSelcetedType = 3;
                    break;
            }
            Facade.Instance.SendNotification("SHOW_TASK_PANEL", tempSelcetedType.ToString());
        }
    }

    //支线任务按钮
    void OnClickedSubTask(GameObject go)
    {
        // GetSubTaskInfo prefers the last active side task, so the entry opens the task shown on
        // it.
        TaskInfo task = GetSubTaskInfo();

        if (task != null)
        {
            // A repeat click on the same entry, while its side task is active and in progress, is
            // ignored so the current guide is not restarted.
            if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == task.id && lasterObject == go && ManagerTemplate<TaskManager>.instance.isDoingCurActivity)
            {
                return;
            }
            else
            {
                if (task.status == (int)TaskState.TaskStateReceived)
                {
                    // For a received task, auto-task movement is cleared at once, and DelayPlayFun
                    // runs on a later deferred call with the task as argument.
                    FightManager.CleanAutoTaskAndMove();
                    DelayCallManager.Instance().AddDelay(
                    delegate(object msgArg)
                    {
                        TaskInfo tempTask = msgArg as TaskInfo;
                        DelayPlayFun(tempTask);
                    }, task, 2, true);
                }
                else if (task.status == (int)TaskState.TaskStateNone || task.status == (int)TaskState.TaskStateComplete)
                {
                    Taskcfg taskcfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(task.tid);
                    if (taskcfg != null)
                    {
                        // A not-yet-accepted task uses the access way and NPC, and a completed
                        // task uses the delivery ones. For example, status None with accessWay
                        // "npc" guides to the task; any way other than "npc" opens tab "3".
                        string deliveryWay = task.status == (int)NetProtocol.TaskState.TaskStateNone ? taskcfg.accessWay : taskcfg.deliveryWay;
                        int npcid = task.status == (int)NetProtocol.TaskState.TaskStateNone ? taskcfg.accessTarget.npcId : taskcfg.deliveryTarget.npcId;
                        if (deliveryWay == "panel")     //面板
                        {
                            Facade.Instance.SendNotification("SHOW_TASK_PANEL", "3");
                        }
                        else if (deliveryWay == "npc")    //寻路交任务
                        {
                            ManagerTemplate<TaskManager>.instance.GuideToTask(task);
                        }
                        else
                        {
                            Facade.Instance.SendNotification("SHOW_TASK_PANEL", "3");
                        }
                    }
                }
                else
                {
                    // Any other status, such as invalid, opens the side tab "3".
                    Facade.Instance.SendNotification("SHOW_TASK_PANEL", "3");
                }
            }
        }
    }

    //日常任务按钮
    void OnClickedDailyTask()
    {
        // Does nothing until the DailyActivity feature is open; otherwise opens tab "1".
        if (!PlayerManager.instance.isOpenUI((int)OpenUiMapKey.DailyActivity))
            return;
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", "1");
    }

    //讨伐任务/日常任务按钮
    void OnClickedRollTask()
    {
        // Does nothing without a 讨伐 task. A received one is guided to, and any other status opens
        // tab "2".
        if (ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo() == null)
        {
            return;
        }

        if (ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo().status == (int)TaskState.TaskStateReceived)
            RollTaskInfoClick(gameObject);
        else
            Facade.Instance.SendNotification("SHOW_TASK_PANEL", "2");
    }

    /// <summary>
    /// The lookup re-reads the 讨伐 task when the deferred guide runs, while ActiveTaskID is set
    /// immediately.
    /// </summary>
    void RollTaskInfoClick(GameObject e)
    {
        GetTaskInfo getTaskInfo = () => ManagerTemplate<TaskManager>.instance.getTaskInfo(ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo().id);
        if (ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo() != null)
        {
            ManagerTemplate<TaskManager>.instance.ActiveTaskID = ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo().id;
        }
        DelayGuildToTask(getTaskInfo);
    }

    /// <summary>
    /// Requires the OfferTask feature and an offer task. A task still in state None opens the
    /// activity panel on the RewardTask tab instead of guiding.
    /// </summary>
    void OnBtnOfferTask(GameObject go)
    {
        //检测赏金任务是否开启
        if (!PlayerManager.instance.isOpenUI((int)OpenUiMapKey.OfferTask))
        {
            return;
        }
        TaskInfo offerInfo = ManagerTemplate<TaskManager>.instance.getOfferTask();
        if (offerInfo == null)
        {
            return;
        }
        if (offerInfo.status != (int)NetProtocol.TaskState.TaskStateNone)
        {
            // Same repeat-click rule as the side entry: the same active, in-progress task clicked
            // from the same entry is ignored.
            if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == offerInfo.id && lasterObject == go && ManagerTemplate<TaskManager>.instance.isDoingCurActivity)
            {
                return;
            }
            ManagerTemplate<TaskManager>.instance.ActiveTaskID = offerInfo.id;
            if(offerInfo.status == (int)NetProtocol.TaskState.TaskStateReceived)
            {
                // Guiding is based on the scene of the monster named by the first target; an
                // unknown monster aborts without guiding.
                MonData md = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(offerInfo.target[0].id);
                if(md == null)
                {
                    return;
                }
                //如果怪物在当前地图则不需要切图
                if(MapSceneManager.curMapID == md.sceneId)
                {
                    FightManager.CleanAutoTaskAndMove();
                    ManagerTemplate<TaskManager>.instance.GuideToTask(offerInfo);
                }
                else
                {
                    // For another scene, guiding is passed to TaskChangeScene as a callback, so it
                    // runs after the scene switch. Auto-attack is cleared only when the change
                    // request is accepted.
                    System.Action act = delegate()
                    {
                        ManagerTemplate<TaskManager>.instance.GuideToTask(offerInfo);
                        ManagerTemplate<EscortManager>.instance.cacheGuildType = 0;
                    };
                    bool valid = ManagerTemplate<PlayerManager>.instance.TaskChangeScene(md.sceneId, act);
                    if(valid)
                    {
                        FightManager.CleanAutoATKState();
                    }
                }
            }
            else
            {
                // Other accepted statuses, such as complete, guide directly without a scene check.
                FightManager.CleanAutoTaskAndMove();
                ManagerTemplate<TaskManager>.instance.GuideToTask(offerInfo);
            }
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true, ((int)OpenUiMapKey.RewardTask).ToString());
        }        
    }

    void OnBtnTreasureTask(GameObject go)
    {
        // A treasure in progress (current not 0) opens the treasure map panel and refreshes its
        // view. Otherwise the activity panel opens on the Treasure_map tab.
        var info = ManagerTemplate<NewActivityManager>.instance.findTreasureResp;
        if(info!=null && info.current!=0)
        {
            GameObject go2 = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/TreasureMap/TreasureMapPanel", true);
            var panel = go2.GetComponent<TreasureMapPanel>();
            if(panel != null)
            {
                panel.treasureMapView.UpdateInfo();
            }   
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true, ((int)OpenUiMapKey.Treasure_map).ToString());
        }
    }

    /// <summary>
    /// 切换选择任务
    /// </summary>
    /// <param name="args"></param>
    public void OnUpdateTaskList(params object[] args)
    {
        // Refreshes with the trigger-delay flag true, which later reaches GuideToTask.
        ShowTaskInfo(true);
    }

    /// <summary>
    /// 主界面主动弹出任务提示
    /// </summary>
    public void ActiveShowTaskInfo(params object[] args)
    {
        /*
         * 如果当前任务ID大于0
         * ActiveTaskInfo不为null && ActiveTaskInfo == 公会任务 日常变0
         * 如果ActiveTaskInfo == null && 活跃度任务info != null 日常变1
         * 
         * */
        if (ManagerTemplate<TaskManager>.instance.ActiveTaskID > 0)
        {
            // With an active 讨伐 task, the switch moves to 伐 (false). With no ActiveTaskInfo but a
            // liveness task of that id, it moves to 日 (true). Otherwise the switch is left as it
            // is.
            if (ManagerTemplate<TaskManager>.instance.ActiveTaskInfo != null && ManagerTemplate<TaskManager>.instance.ActiveTaskInfo == ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo())
            {
                btnTaskSwitch.value = false;
            }
            else if (ManagerTemplate<TaskManager>.instance.ActiveTaskInfo == null && ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo((int)ManagerTemplate<TaskManager>.instance.ActiveTaskID) != null)
            {
                btnTaskSwitch.value = true;
            }
        }

        // args[0] must be a boxed bool.
        ShowTaskInfo((bool)args[0]);
    }
    /// <summary>
    /// The new-task tip shows only when no task is active and the panel is not hidden.
    /// </summary>
    void CheckShowTaskTip()
    {
        if (ManagerTemplate<TaskManager>.instance.ActiveTaskID != 0)
        {
            TipEffect.SetActive(false);
            return;
        }
        TipEffect.SetActive(!IsHide);
    }
    /// <summary>
    /// 更新任务信息
    /// </summary>
    /// <param name="args"></param>
    public void UpdateTaskInfo(params object[] args)
    {
        // A non-string argument becomes null through as, and concatenating null leaves only the
        // color prefix.
        txtTaskInfo.text = ColorConst.colorString02 + (args[0] as string);
    }

    /// <summary>
    /// 暴露接口，供其他模块调用，用于更新简易任务Tips
    /// </summary>
    /// <param name="info">tips内容</param>
    public static void SetInfo(string info)
    {
        // Raises UPDATE_SHOURTCUT_INFO with the text for whichever listener subscribes.
        EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_SHOURTCUT_INFO", info);
    }

    //查找当前最合适的可接的任务--可能是回滚到主线任务（如刚通过转生任务）
    private TaskInfo FindFromTaskList()
    {
        // Returns the head of TaskManager.TaskList, or null when the list is empty.
        if (ManagerTemplate<TaskManager>.instance.TaskList.Count > 0)
        {
            return ManagerTemplate<TaskManager>.instance.TaskList[0];
        }
        return null;
    }

    // Treasure task info
    public void UpdateTreasureInfo()
    {
        bool isShowTreasureTask = false;
        var info = ManagerTemplate<NewActivityManager>.instance.findTreasureResp;
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)NetProtocol.OpenUiMapKey.Treasure_map))
        {
            // This reduces to: time left above 0, or a treasure in progress. For example,
            // LeftTreasureTime 0 with info.current 3 still shows the entry.
            if (ManagerTemplate<NewActivityManager>.instance.LeftTreasureTime > 0 ||
                ManagerTemplate<NewActivityManager>.instance.LeftTreasureTime <= 0 && info != null && info.current != 0)
            {
                isShowTreasureTask = true;
            }
        }
        btnMainTaskInfo_treasure.gameObject.SetActive(isShowTreasureTask);

        if (isShowTreasureTask)
        {
            // Label choice: with a current treasure in this map → 打开宝图; in another scene → a go-to
            // text with that scene name; with no current treasure → a text built from
            // LeftTreasureTime.
            if (ManagerTemplate<NewActivityManager>.instance.currentTreasure != null)
            {
                if (MapSceneManager.curMapID == ManagerTemplate<NewActivityManager>.instance.currentTreasure.scenePos.scene)
                {
                    txtDetailTaskInfo_treasure.text = "打开宝图";
                }
                else
                {
                    txtDetailTaskInfo_treasure.text = OTManager.Get("TASK_GOTO_TREASURE", ManagerTemplate<NewActivityManager>.instance.currentTreasure.sceneName);
                }
            }
            else
            {
                txtDetailTaskInfo_treasure.text = OTManager.Get("TASK_GOTO_TREASURE2", ManagerTemplate<NewActivityManager>.instance.LeftTreasureTime.ToString());
            }
        }
        taskGrid.Reposition();
    }

    /// <summary>
    /// 公会任务
    /// </summary>
    /// <param name="_isForceUpdate">更新界面</param>
    /// <param name="_isByClicked">点击界面</param>
    public void UpdateGuildTaskInfo(bool _isForceUpdate = true, bool _isByClicked = false, bool _canCoutinueFinish = true)
    {
        // Both flags are packed into one int for the deferred call: force adds 10 and click adds
        // 1. So (true, false) → 10, (true, true) → 11, and (false, true) → 1. _canCoutinueFinish
        // is captured by the closure directly.
        int argsIndex = (_isForceUpdate ? 10 : 0) + (_isByClicked ? 1 : 0);
        DelayCallManager.Instance().AddDelay(
            delegate(object msgArg)
            {
                // The reward icon is hidden first and is re-shown at the end only if the task
                // config yields a valid reward.
                SetTipsRewardByType(null, 2, btnMainTaskInfo_taofa.transform);
                int nMs = (int)msgArg;
                // nMs >= 10 recovers the force flag: 10 and 11 give true, 0 and 1 give false.
                bool isForceUpdate = nMs >= 10;
                bool isByClicked = nMs / 10 > 0;

                // A non-forced refresh stops here unless the id last shown still maps to the
                // current 讨伐 task.
                if (!isForceUpdate && ManagerTemplate<TaskManager>.instance.getTaskInfo(showedRollTaskId) != ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo())
                    return;

                // The entry is reset and shown before validation; the branches below hide it again
                // when there is no task or no attempts are left.
                txtDetailTaskInfo_taofa.text = string.Empty;
                txtTaskInfo_taofa.text = ColorConst.colorString06 + "讨伐任务";
                btnMainTaskInfo_taofa.gameObject.SetActive(true);
                taskGrid.Reposition();

                TaskInfo taskInfo = ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo();
                if (taskInfo == null)
                {
                    btnMainTaskInfo_taofa.gameObject.SetActive(false);
                    taskGrid.Reposition();
                    return;
                }
                // Target progress text is filled only for an accepted task; the other states
                // append their own suffix below.
                if (taskInfo.status == (int)NetProtocol.TaskState.TaskStateReceived)
                {
                    Taskcfg taskDef = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
                    txtDetailTaskInfo_taofa.text = ManagerTemplate<TaskManager>.instance.GetTaskTargetInfo(taskDef, taskInfo);
                }
                Taskcfg tempTaskDef = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
                SetTipsRewardByType(tempTaskDef, 2, btnMainTaskInfo_taofa.transform);
                DailyTaskInfoResp bhTaskData = ManagerTemplate<TaskManager>.instance.GetBangHuiTaskData();
                if (taskInfo.status == (int)NetProtocol.TaskState.TaskStateComplete)
                {
                    txtDetailTaskInfo_taofa.text += "(已完成)";
                    // When the completed task is the active one, the entry click is replayed (when
                    // _canCoutinueFinish allows) so the player is led to hand it in.
                    if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == taskInfo.id)
                    {
                        if (_canCoutinueFinish)
                        {
                            OnClickedRollTask();
                            lasterObject = btnMainTaskInfo_taofa.gameObject;
                            mTaskShotcutInfoPos.OnClickButton(btnMainTaskInfo_taofa.gameObject);
                        }
                    }

                }
                else if (taskInfo.status == (int)NetProtocol.TaskState.TaskStateNone)
                {
                    int finishTimeLeft = 0;
                    if (bhTaskData != null)
                    {
                        // Remaining attempts = max_times - finish_times, or 0 without data. For
                        // example, 10 and 7 give "剩余3"; 0 or less hides the entry.
                        finishTimeLeft = bhTaskData.max_times - bhTaskData.finish_times;
                    }
                    txtDetailTaskInfo_taofa.text += "剩余" + ColorConst.colorString06 + finishTimeLeft + "[-]" + "个讨伐任务可接取";
                    if (finishTimeLeft <= 0)        //讨伐已经完成
                    {
                        btnMainTaskInfo_taofa.gameObject.SetActive(false);
                        taskGrid.Reposition();
                    }
                }
                else if(taskInfo.status == (int)NetProtocol.TaskState.TaskStateReceived)
                {
                    if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == taskInfo.id)
                    {
                        // An accepted active 讨伐 task is re-guided through the null-object path,
                        // which resolves ActiveTaskInfo.
                        TaskInfoClick(null);
                    }
                }

                // Appends the count to the title, e.g. "(7/10)", and appends nothing without data.
                txtTaskInfo_taofa.text += ( (bhTaskData == null) ? string.Empty : ("(" + bhTaskData.finish_times + "/" + bhTaskData.max_times + ")") );
                showedRollTaskId = taskInfo.id;
            },
            argsIndex, 1, true);
    }
    /// <summary>
    /// 更新界面
    /// </summary>
    void ShowTaskInfo(bool isTriggerDelay, bool isByClicked = false)
    {
        //日常任务和活跃度任务是分开的 所以点击切换的时候也会刷新一次日常任务 所以日常任务的UpdateDailyTaskInfo 函数接受一个参数是否是点击进入
        taskInfoExClick = null;
        // Stored for DelayGuildToTask, which passes it to GuideToTask on every guide started after
        // this refresh.
        _isTriggerDelay = isTriggerDelay;
        DelayCallManager.Instance().AddDelay(
            delegate(object msgArg)
            {
                bool _isByClicked = (bool)msgArg;
                // Deferred order: daily, side, offer, main, then treasure. Main runs after
                // ShowTaskInfo has cleared taskInfoExClick, so only this refresh can set it again.
                UpdateDailyTaskInfo(_isByClicked);
                UpdateSubTaskInfo();
                UpdateOfferTaskInfo();
                UpdateMainTaskInfo();
                UpdateTreasureInfo();
            },
            isByClicked, 1, true);
        // The 讨伐 update is always forced here and queues its own deferred call.
        UpdateGuildTaskInfo( true, isByClicked, true );
    }

    void UpdateOfferTaskInfo()
    {
        // A closed OfferTask feature hides the entry and stops.
        if(!PlayerManager.instance.isOpenUI((int)OpenUiMapKey.OfferTask))
        {
            btnOfferTask.gameObject.SetActive(false);
            taskGrid.Reposition();
            return;
        }
        
        // Labels are cleared first because several branches below append with += rather than
        // assign.
        txtOfferTaskInfo.text = string.Empty;
        txtDetailOfferTaskInfo.text = string.Empty;
        NetProtocol.TaskInfo offerTask = ManagerTemplate<TaskManager>.instance.getOfferTask();
        NetProtocol.DailyOfferTaskInfoResp offerData = ManagerTemplate<TaskManager>.instance.dailyOfferTaskResp;
        CfgDailyOffer cfgData = ManagerTemplate<TaskManager>.instance.getCfgDailyOffer();
        // All three sources (task, daily offer config and response data) are needed; otherwise the
        // entry shows 等待发布 and is hidden with its reward icon.
        if (offerTask != null && cfgData != null && offerData != null)
        {
            Taskcfg taskDef = ManagerTemplate<TaskManager>.instance.GetTaskDetail(offerTask.tid);
            SetTipsRewardByType(taskDef, NetProtocol.TaskType.offer_task, btnOfferTask.transform);
            long npcId = taskDef.accessTarget.npcId;
            //npc exist
            btnOfferTask.gameObject.SetActive(true);
            taskGrid.Reposition();
            txtOfferTaskInfo.text = ColorConst.colorString06 + taskDef.name;
            // Unlike the complete branch, this calls TaskInfoClick(null) without checking
            // ActiveTaskID; that call guides to whatever task is active.
            if (offerTask.status == (int)NetProtocol.TaskState.TaskStateReceived)
            {
                txtDetailOfferTaskInfo.text = ManagerTemplate<TaskManager>.instance.GetTaskTargetInfo(taskDef, offerTask);
                TaskInfoClick(null);
            }
            else if (offerTask.status == (int)NetProtocol.TaskState.TaskStateComplete)
            {
                txtDetailOfferTaskInfo.text += "(已完成)";
                if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == offerTask.id)
                {
                    TaskInfoClick(null);
                }
            }
            else if (offerTask.status == (int)NetProtocol.TaskState.TaskStateNone)
            {
                // A task not yet accepted names its giver NPC when it has one that NpcManager
                // knows; a task with no NPC gets (未接取).
                if(npcId != 0)
                {
                    NpcTemplate npcData = ManagerTemplate<NpcManager>.instance.getNpcData(npcId);
                    if(npcData != null)
                    {
                        txtDetailOfferTaskInfo.text = OTManager.Get("TASK_STATE_NONE_DESC", npcData.npcName);
                    }
                }
                else
                {
                    txtDetailOfferTaskInfo.text += "(未接取)";
                }
            }
            else if(offerTask.status == (int)NetProtocol.TaskState.TaskStateInvalid)
            {
                // Only a "lv" first access condition is rendered. For example, condVal1 "30"
                // appends "(30级可接)" to the title.
                TaskCond cond = taskDef.accessCond[0];
                if (cond.condKey == "lv")
                {
                    int target = int.Parse(cond.condVal1);
                    txtOfferTaskInfo.text += "(" + ColorConst.colorString05 + target + "[-]级可接)";
                }
            }
        }
        else
        {
            txtOfferTaskInfo.text = ColorConst.colorString06 + "赏金任务";
            txtDetailOfferTaskInfo.text = "等待发布";
            //npc not exist
            btnOfferTask.gameObject.SetActive(false);
            taskGrid.Reposition();
            SetTipsRewardByType(null, NetProtocol.TaskType.offer_task, btnOfferTask.transform);
        }
    }

    /// <summary>
    /// Defaults to the first side task, but prefers the one with the same tid as the task stored in
    /// LastActiveSubTaskID. For example, side tids [7, 9] with last active tid 9 returns the second
    /// task.
    /// </summary>
    TaskInfo GetSubTaskInfo()
    {
        TaskInfo task = null;
        // No side tasks, as a null or empty list, returns null, which hides the entry.
        List<TaskInfo> subTaskInfoList = ManagerTemplate<TaskManager>.instance.FindTaskFromType(NetProtocol.TaskType.side_task);
        if (subTaskInfoList == null || subTaskInfoList.Count == 0)
        {
            return null;
        }
        else
        {
            task = subTaskInfoList[0];
        }
        if (ManagerTemplate<TaskManager>.instance.LastActiveSubTaskID != 0)
        {
            TaskInfo lastTask = ManagerTemplate<TaskManager>.instance.getTaskInfo(ManagerTemplate<TaskManager>.instance.LastActiveSubTaskID);
            if (lastTask != null)
            {
                int count = subTaskInfoList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (subTaskInfoList[i].tid == lastTask.tid)
                    {
                        task = subTaskInfoList[i];
                        break;
                    }
                }
            }
        }

        return task;
    }

    public void UpdateSubTaskInfo()
    {
        TaskInfo task = GetSubTaskInfo();
        if (task == null)
        {
            // The reward icon is hidden under key 4 together with the entry.
            btnMainTaskInfo_sub.gameObject.SetActive(false);
            taskGrid.Reposition();

            SetTipsRewardByType(null, 4, btnMainTaskInfo_sub.transform);

            return;
        }
        else
        {
            btnMainTaskInfo_sub.gameObject.SetActive(true);

            Taskcfg sub_taskDef = ManagerTemplate<TaskManager>.instance.GetTaskDetail(task.tid);
            SetTipsRewardByType(sub_taskDef, 4, btnMainTaskInfo_sub.transform);
            if (sub_taskDef != null)
            {
                txtTaskInfo_sub.text = ColorConst.colorString06 + sub_taskDef.name + "[-]";

                // Status → label: received shows target progress, complete shows (已完成), none or
                // invalid shows (未接取), and any other status shows empty text.
                if (task.status == (int)NetProtocol.TaskState.TaskStateReceived)
                {
                    txtDetailTaskInfo_sub.text = ManagerTemplate<TaskManager>.instance.GetTaskTargetInfo(sub_taskDef, task);
                }
                else if (task.status == (int)NetProtocol.TaskState.TaskStateComplete)
                {
                    txtDetailTaskInfo_sub.text = "(已完成)";
                }
                else if (task.status == (int)NetProtocol.TaskState.TaskStateNone || task.status == (int)NetProtocol.TaskState.TaskStateInvalid)
                {
                    txtDetailTaskInfo_sub.text = "(未接取)";
                }
                else
                {
                    txtDetailTaskInfo_sub.text = string.Empty;
                }
            }
        }
    }

    public void UpdateDailyTaskInfo(bool isByClicked = false)
    {
        // The daily entry exists only once the DailyActivity feature is open.
        if (!PlayerManager.instance.isOpenUI((int)OpenUiMapKey.DailyActivity))
        {
            btnMainTaskInfo_ri.gameObject.SetActive(false);
            taskGrid.Reposition();
            return;
        }
        btnMainTaskInfo_ri.gameObject.SetActive(true);
        taskGrid.Reposition();
        txtDetailTaskInfo_ri.text = string.Empty;
        
        if (!PlayerManager.instance.isOpenUI((int)OpenUiMapKey.DailyActivity))
        {
            txtTaskInfo_ri.text = ColorConst.colorString06 + "日常任务未开启";
            if (!isByClicked && ManagerTemplate<TaskManager>.instance.isCanPlayTaskBangHuiInfo())
                btnTaskSwitch.value = false;
            return;
        }
        LivenessData ld = null;
        PlayerLivenessTaskInfo livenessTask = null;
        // Picks the liveness task to show in order: first the active task, when it is of GuildTask
        // type, is a liveness task and is not DONE; then showedRollTaskId if not DONE; then
        // RewardManager's minimum liveness task.
        if (ManagerTemplate<TaskManager>.instance.ActiveTaskID > 0 && ManagerTemplate<TaskManager>.instance.ActiveTaskType == (int)OpenUiMapKey.GuildTask && ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo((int)ManagerTemplate<TaskManager>.instance.ActiveTaskID) != null)
        {
            PlayerLivenessRewardInfo aInfo = ManagerTemplate<RewardManager>.instance.getLivenessRewarInfo((int)ManagerTemplate<TaskManager>.instance.ActiveTaskID);
            if (aInfo != null && aInfo.status != (int)LivenessStatus.DONE)
            {
                livenessTask = ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo((int)ManagerTemplate<TaskManager>.instance.ActiveTaskID);
                ld = ManagerTemplate<RewardManager>.instance.GetLivenessData((byte)ManagerTemplate<TaskManager>.instance.ActiveTaskID);
            }
        }
        else if (showedRollTaskId > 0)
        {
            PlayerLivenessRewardInfo sInfo = ManagerTemplate<RewardManager>.instance.getLivenessRewarInfo((int)showedRollTaskId);
            if (sInfo != null && sInfo.status != (int)LivenessStatus.DONE)
            {
                livenessTask = ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo((int)showedRollTaskId);
                ld = ManagerTemplate<RewardManager>.instance.GetLivenessData((byte)showedRollTaskId);
            }
        }

        if (ld == null)
        {
            ld = ManagerTemplate<RewardManager>.instance.getMinLivenessTaskInfo();
            if (ld != null)
            {
                livenessTask = ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo(ld.id);
            }
        }
        // With nothing left, the entry is hidden. Unless this refresh came from a click, the
        // switch moves to 伐 when the 讨伐 task can be played.
        if (ld == null)
        {
            txtTaskInfo_ri.text = ColorConst.colorString06 + "日常任务已完成";
            if (!isByClicked && ManagerTemplate<TaskManager>.instance.isCanPlayTaskBangHuiInfo())
                btnTaskSwitch.value = false;
            btnMainTaskInfo_ri.gameObject.SetActive(false);
            taskGrid.Reposition();
            return;
        }
        txtTaskInfo_ri.text = ColorConst.colorString06 + ld.name;

        // src equal to dest shows (已完成). Otherwise progress is shown, e.g. "desc ( 2/5 )".
        if(livenessTask.src == livenessTask.dest)
        {
            txtDetailTaskInfo_ri.text = "(已完成)";
        }
        else
        {
            txtDetailTaskInfo_ri.text = ld.desc + ColorConst.colorString05 + " ( " + livenessTask.src.ToString() + "/" + livenessTask.dest.ToString() + " )[-]";
        }
        // Stored so the next refresh keeps showing the same liveness task while it is not DONE.
        showedRollTaskId = ld.id;
    }

    void _OnPlayerLvChange(params object[] args)
    {
        // Only the main entry depends on player level, for example an invalid main task showing
        // its unlock level.
        UpdateMainTaskInfo();
    }
    /// <summary>
    /// Last escort flags delivered by the escort events; the deferred view updates read them.
    /// </summary>
    private bool isEscortTaskViewCommonTime = false;
    private bool isEscortTaskViewInfoTime = false;
    /// <summary>
    /// Makes OnClickedSwitch adjust the switch on its first call only.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Trigger-delay flag of the latest ShowTaskInfo, passed to GuideToTask.
    /// </summary>
    private bool _isTriggerDelay = false;
    /// <summary>
    /// Checked by DelayGuildToTask, which returns early while it is non-null.
    /// </summary>
    private DelayRun sendEvent;
    //活动场景初始化完成
    void OnSeneEntered(params object[] args)
    {
        // Entering the suggested hang-up scene starts auto-attack once; the suggestion is then
        // cleared so re-entering does not repeat it.
        if(ManagerTemplate<TaskManager>.instance.curSuggestHanguUpSceneId != 0 && ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId == ManagerTemplate<TaskManager>.instance.curSuggestHanguUpSceneId)
        {
            SetAutoATKState();
            ManagerTemplate<TaskManager>.instance.curSuggestHanguUpSceneId = 0;
        }
        // With an active task, the handler returns before repositioning the grid.
        if (ManagerTemplate<TaskManager>.instance.ActiveTaskID != 0)
        {
            return;
        }
        taskGrid.Reposition();
    }

    public void SetAutoATKState()
    {
        // Public pass-through so callers holding this panel can start auto-attack.
        FightManager.SetAutoATKState();
    }

    void UpdateMainTaskInfo()
    {
        txtDetailTaskInfo.text = string.Empty;
        // No valid main task hides the entry; every step below runs only when one exists.
        TaskInfo curShowInfo =  ManagerTemplate<TaskManager>.instance.FindValidMainInfoTask();

        if(curShowInfo == null)
        {
            btnMainTaskInfo.gameObject.SetActive(false);
            taskGrid.Reposition();
        }
        else
        {
            if(!btnMainTaskInfo.gameObject.activeSelf)
            {
                btnMainTaskInfo.gameObject.SetActive(true);
            }
            taskGrid.Reposition();


            lastTaskInfo = curShowInfo;
            Taskcfg taskDef = ManagerTemplate<TaskManager>.instance.GetTaskDetail(curShowInfo.tid);
            // Reward icons for the main entry use key 1.
            SetTipsRewardByType(taskDef, 1, btnMainTaskInfo.transform);
            long npcId = taskDef.accessTarget.npcId;

            TaskTarget curShowTarget = taskDef.target[0];
            bool isDelayInit = true;
            //装备属性不能自动恢复
            txtTaskInfo.text = ColorConst.colorString02 + taskDef.name + "[-]";
            // Tasks that create a strong equip or upgrade equip skip the progress tip shown at the
            // end.
            switch (curShowTarget.type)
            {
                case (int)TaskEventType.EVENT_CREATE_STRONG_EQUIP:
                case (int)TaskEventType.EVENT_UPGRADE_EQUIP:
                    isDelayInit = false;
                    break;
            }
            if (curShowInfo.status == (int)NetProtocol.TaskState.TaskStateReceived)     //刚接取的任务，且当前npc不可见
            {
                txtDetailTaskInfo.text = ManagerTemplate<TaskManager>.instance.GetTaskTargetInfo(taskDef, curShowInfo);
                if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == curShowInfo.id)
                {
                    // An active accepted task is re-guided while its first target is still below
                    // its goal, or when the target type matches gang_task or
                    // EVENT_ATTEND_ROLLTASK.
                    if (curShowInfo.target[0].srcnum < curShowInfo.target[0].destnum || curShowTarget.type == NetProtocol.TaskType.gang_task || curShowTarget.type == (int)TaskEventType.EVENT_ATTEND_ROLLTASK)
                    {
                        TaskInfoClick(null);
                    }
                }
            }
            else if (curShowInfo.status == (int)NetProtocol.TaskState.TaskStateComplete)   //下一步是提交任务
            {
                txtDetailTaskInfo.text += "(已完成)";
                // A completed active task is re-guided so the player goes to hand it in.
                if (ManagerTemplate<TaskManager>.instance.ActiveTaskID == curShowInfo.id)
                {
                    TaskInfoClick(null);
                }
            }
            else if (curShowInfo.status == (int)NetProtocol.TaskState.TaskStateNone)        //刚生成的任务，需要去接取
            {
                if (npcId != 0)
                {
                    NpcTemplate npcData = ManagerTemplate<NpcManager>.instance.getNpcData(npcId);
                    if(npcData != null)
                    {
                        txtDetailTaskInfo.text = OTManager.Get("TASK_STATE_NONE_DESC", npcData.npcName);
                    }
                }
                else
                {
                    txtDetailTaskInfo.text += "(未接取)";
                }
                // When the active task type is GuildRollTask, this passes a non-null object, so
                // TaskInfoClick resolves a main task itself and makes it the active one.
                if(ManagerTemplate<TaskManager>.instance.ActiveTaskID>0 &&ManagerTemplate<TaskManager>.instance.ActiveTaskType == (int)OpenUiMapKey.GuildRollTask)
                {
                    TaskInfoClick(gameObject);
                }
            }
            else if (curShowInfo.status == (int)NetProtocol.TaskState.TaskStateInvalid)    //刚生成的任务，需要去接取
            {
                //暂时写死，认为只有等级开启，未来可能增加其他条件处理时需要修改逻辑
                TaskCond cond = taskDef.accessCond[0];
                // A "lv" condition replaces the title with the unlock level, e.g. condVal1 "45" →
                // "45级开启". A failed parse logs an error and shows 0, since TryParse outputs 0 on
                // failure.
                if (cond.condKey == "lv")
                {
                    int target;
                    bool succ = int.TryParse(cond.condVal1, out target);
                    if(!succ)
                    {
                        DaltaVo.LogError("任务开启等级配置错误 " + target, string.Empty);
                    }
                    txtTaskInfo.text = ColorConst.colorString02 + "[-]"+ ColorConst.colorString05 + target.ToString() + "[-]"+ColorConst.colorString02+"级开启[-]";
                }

                List<TaskInfo> subTaskInfoList = ManagerTemplate<TaskManager>.instance.FindTaskFromType(NetProtocol.TaskType.side_task);
                subTaskInfoList = subTaskInfoList.FindAll(e => e.status != (int)TaskState.TaskStateInvalid);

                {
                    txtDetailTaskInfo.text += "推荐挂机:";
                    // Recommends the highest outdoor map, falling back to the fixed scene id when
                    // MapSceneManager returns none.
                    Config.SceneTemplate mapInfo = ManagerTemplate<MapSceneManager>.instance.getMaxOutdoorMapInfo();
                    int tempMapId = mapInfo != null ? mapInfo.sceneId : 1010001;
                    txtDetailTaskInfo.text += ColorConst.colorString06 + ManagerTemplate<MapSceneManager>.instance.getMapInfo(tempMapId).sceneName;
                    // While this is set, TaskInfoClick calls it and returns, so no click guides
                    // anywhere until the next ShowTaskInfo. It shows tip 569 only while this main
                    // task is the active one.
                    taskInfoExClick = delegate()
                    {
                        if (ManagerTemplate<TaskManager>.instance.ActiveTaskID != curShowInfo.id)
                        {
                            return;
                        }
                        TipsManager.ShowTip(569);
                    };
                }
            }

            if (isDelayInit)
            {
                // Shows the progress tip from the first target's current and goal counts.
                ShowTaskProcessTips(taskDef.name, curShowInfo.target[0].srcnum, curShowInfo.target[0].destnum);
            }
        }
    }

    /// <summary>
    /// Public refresh for the offer entry. When the feature is closed or there is no task, it hides
    /// the entry without repositioning the grid.
    /// </summary>
    public void updateOfferTaskInfo()
    {
        NetProtocol.TaskInfo offerTask = ManagerTemplate<TaskManager>.instance.getOfferTask();
        if (!PlayerManager.instance.isOpenUI((int)OpenUiMapKey.OfferTask) || offerTask == null)
        {
            btnOfferTask.gameObject.SetActive(false);
            return;
        }
        UpdateOfferTaskInfo();
    }

    private void ShowTaskProcessTips(string taskInfo, int currentNum, int sumNum)
    {
        // text_list order is task name, current count, then total count, for tip 103.
        NetProtocol.TipsResp tipsResp = TipsManager.CreateResp();
        tipsResp.tips_id = 103;
        tipsResp.text_list = new string[] { taskInfo, currentNum.ToString(), sumNum.ToString() };
        TipsManager.ShowTip(tipsResp);
    }
    



    /// <summary>
    /// The task is resolved inside the deferred callback, so it reflects TaskManager state when
    /// guiding starts. A lookup that yields null is logged instead of guided.
    /// </summary>
    void DelayGuildToTask(GetTaskInfo getTaskInfo)
    {
       
        if (sendEvent != null)
        {
            return;
        }
        DelayCallManager.Instance().AddDelay(
             delegate(object msgArg)
             {
                 // sendEvent is reset before guiding, so the next request is not blocked by this
                 // one.
                 sendEvent = null;
                 GetTaskInfo daTaskInfo = msgArg as GetTaskInfo;
                 TaskInfo task = daTaskInfo();
                 if (task != null)
                 {
                     ManagerTemplate<TaskManager>.instance.GuideToTask(task, _isTriggerDelay);
                 }
                 else
                 {
                     DaltaVo.LogError("here no task" ,string.Empty);
                 }
             }, getTaskInfo, 1, true);
    }

    //当前任务Tips的点击响应
    void TaskInfoClick(GameObject go)
    {
        // Two modes. With a source object, a valid main task is resolved and made active. With
        // null, it guides to whatever task is already active. In both modes taskInfoExClick, when
        // set, takes precedence and stops guiding.
        bool needAchieveTask = true;
        GetTaskInfo daTaskInfo;
        if (go != null)
        {
            daTaskInfo = () =>
            {
                // Prefers FindValidTaskFromMain and falls back to FindValidMainInfoTask. The
                // delegate runs again at guide time, so the guided task can differ from the one
                // checked here.
                TaskInfo _taskInfo = ManagerTemplate<TaskManager>.instance.FindValidTaskFromMain();
                if (_taskInfo == null)
                {
                    _taskInfo = ManagerTemplate<TaskManager>.instance.FindValidMainInfoTask();
                }
                return _taskInfo;
            };
            TaskInfo task  = daTaskInfo();
            // Nothing to guide, or the same in-progress active task clicked again from the same
            // object, leaves needAchieveTask false and the current guide untouched.
            if (task == null || (task != null && task.id == ManagerTemplate<TaskManager>.instance.ActiveTaskID && ManagerTemplate<TaskManager>.instance.isDoingCurActivity && lasterObject ==go))
            {
                needAchieveTask =  false;
            }
            else
            {
                lasterObject = go;
                if (task != null)
                {
                    // Auto-task movement is cleared before switching ActiveTaskID to the clicked
                    // task.
                    FightManager.CleanAutoTaskAndMove();
                    needAchieveTask = true;
                    ManagerTemplate<TaskManager>.instance.ActiveTaskID = task.id;
                }
            }
        }
        else
        {
            daTaskInfo = () =>
            {
                // The null-object path trusts the current active task, falling back to a lookup by
                // ActiveTaskID; needAchieveTask stays true.
                TaskInfo _taskInfo = ManagerTemplate<TaskManager>.instance.ActiveTaskInfo;
                if (_taskInfo == null)
                {
                    _taskInfo = ManagerTemplate<TaskManager>.instance.getTaskInfo(ManagerTemplate<TaskManager>.instance.ActiveTaskID);
                }
                return _taskInfo;
            };
        }
        if (taskInfoExClick != null)
        {
            taskInfoExClick();
            return;
        }
        if (needAchieveTask)
        {
            DelayGuildToTask(daTaskInfo);
        }
    }
}
