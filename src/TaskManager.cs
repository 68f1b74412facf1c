/*
 * Keeps the client's copy of the player's task list and turns the active task into scene changes,
 * path finding, dialogs and panels. Server task replies arrive in OnGetTaskList, which updates
 * taskDataDict (the guild task is held apart in mBangHuiTaskInfo), rebuilds the sorted TaskList
 * and refreshes panels, red points and listeners. Setting ActiveTaskID selects a task; GuideToTask
 * and DelayTriggerEvent then dispatch a PathGuideManager accept, continue or reward event, which
 * this same manager handles in its OnReqGuide handlers to travel, walk or open a UI.
 * OnArrivedPosition finishes a step by collecting, talking, attacking, opening a chest or
 * committing an escort. Every delayed action shares the single taskDelay slot, so at most one is
 * pending at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using PrireLin;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// Reached through TaskManager.instance; OnInit loads the config tables and registers every
/// listener, and OnDispose removes the same listeners.
/// </summary>
public class TaskManager : ManagerTemplate<TaskManager>
{
	/// <summary>
	/// NGUI color tags put in front of label text; GetTextColor picks one of these four by task
	/// status, and FillDefaultColor wraps text in the access color.
	/// </summary>
	public const string TASK_STATE_NONE_COLOR = "[F4DC00]"; //黄

	public const string TASK_STATE_FINISH_COLOR = "[00ff12]"; //绿

	public const string TASK_STATE_ACCESS_COLOR = "[ffffff]"; //白

	public const string TASK_STATE_CANT_ACCESS_COLOR = "[ff0000]"; //红

	/// <summary>TaskInfo.status as the server sends it: 0 can be accepted, 1 accepted, 2 done and waiting to be handed in, 3 not yet available.</summary>
	public enum TaskState { UNDO = 0, ACCEPTABLE = 0, INPROGRESS = 1, ACCEPTED = 1, REWARD = 2, COMPLETE = 2, LOCKED = 3 }

	/// <summary>
	/// Numbering starts at 1, so Coin is 2 and Gold is 3; GetDonateWay turns each value into a
	/// display name.
	/// </summary>
	public enum DonateTaskWay : int
	{
		Material = 1,
		Coin,
		Gold
	}

	/// <summary>
	/// Every task from the server keyed by its id, except the guild (BangHui) task, which goes to
	/// mBangHuiTaskInfo instead; getTaskInfo checks both.
	/// </summary>
	private Dictionary<long, NetProtocol.TaskInfo> taskDataDict = new Dictionary<long, NetProtocol.TaskInfo>();

	private TaskcfgTbl Tasktpl = null;

	private Config.TaskTalkTbl taskTalkTpl;

	private Config.DailyTaskCountDataTbl dailyTaskTbl;

	private Config.DataSingleEscortTbl singleEscortTbl;//单人押送

	/// <summary>
	/// Cost list per escort color, filled in OnInit from the single escort table.
	/// </summary>
	private Dictionary<int, List<Config.TypeNum>> colorCostDict = new Dictionary<int, List<Config.TypeNum>>();

	private Config.DataDailyOfferTaskTbl dataDailyOfferTaskTbl;

	private Config.DataDailyOfferRewardTbl dataDailyOfferRewardTbl;

	/// <summary>
	/// Set whenever a guild task appears in an All, Add or Modify reply and cleared only by Delete;
	/// it never enters TaskList, so list-based lookups such as FindTaskFromType do not see it.
	/// </summary>
	private NetProtocol.TaskInfo mBangHuiTaskInfo = null;

	public NetProtocol.PlayerLivenessDataResp playerLivenessDataResp = null;

	/// <summary>
	/// Last guild daily reply; isCanPlayTaskBangHuiInfo and IsHaveBangHuiRed compare its
	/// finish_times with max_times and return false while it is null.
	/// </summary>
	private NetProtocol.DailyTaskInfoResp mDailyTaskInfoResp = null;

	/// <summary>
	/// Replaced by every offer reply; the as-cast leaves it null when the argument is not a
	/// DailyOfferTaskInfoResp.
	/// </summary>
	private NetProtocol.DailyOfferTaskInfoResp dailyOfferTaskInfoResp = null;

	private UIAtlas bareIconAtlas;

	/// <summary>
	/// Rebuilt from taskDataDict at the end of every OnGetTaskList and sorted so index 0 is the
	/// highest ranked task; GuideToCurrentTaskTarget and FindFromTaskList read that first slot.
	/// </summary>
	public List<NetProtocol.TaskInfo> TaskList = new List<NetProtocol.TaskInfo>();

	/// <summary>
	/// Config type of the task last guided, accepted or handed in, -1 until the first of these; an
	/// Add reply uses it to decide whether a new SubTask becomes active automatically.
	/// </summary>
	private int cachedDoingTaskType = -1;

	public int minDailyLevel = 40;

	private bool isShowMainRedPoint = true;

	public Dictionary<int, List<Config.TypeNum>> ColorCostDict
	{
		get { return colorCostDict; }
	}

	public Config.DataSingleEscortTbl SingleEscortTbl
	{
		get { return singleEscortTbl; }
	}

	public UIAtlas BareIconAtlas
	{
		get
		{
			if(null == bareIconAtlas)
			{
				// Loaded on first access and cached; if the load yields null the next access tries
				// again.
				bareIconAtlas = Resources.Load("UI/Atlas/BareIcon/BareIcon", typeof(UIAtlas)) as UIAtlas;
			}

			return bareIconAtlas;
		}
	}

	public NetProtocol.DailyOfferTaskInfoResp dailyOfferTaskResp
	{
		get { return dailyOfferTaskInfoResp; }
	}

    /// <summary>
    /// Looked up on every read, so it is null whenever no held task has the current ActiveTaskID.
    /// </summary>
    public NetProtocol.TaskInfo ActiveTaskInfo
    {
        get
        {
            return getTaskInfo(ActiveTaskID);
        }
    }

	private long activeTaskId;

    /// <summary>
    /// Copied from the task's type each time ActiveTaskID is set, and 0 when the id is not found.
    /// </summary>
    private byte activeTaskType;

    /// <summary>
    /// Replaced only when a different SubTask becomes active; activating another task type or 0
    /// leaves it unchanged.
    /// </summary>
    private long lastActiveSubTaskID = 0;

    /// <summary>
    /// Id of a Dungeon task that was active inside a single dungeon; OnPlayerEnteredScene makes it
    /// active again on entering a town, field, city, instance or expedition scene and then clears
    /// it.
    /// </summary>
    private long finishDungeonTaskId;

	public byte ActiveTaskType
    {
        get
        {
            return activeTaskType;
        }
    }

    public long LastActiveSubTaskID
    {
        get
        {
            return lastActiveSubTaskID;
        }
    }

    /// <summary>
    /// Every change should go through this setter, since it keeps activeTaskType, the escort guide
    /// cache, the monster watcher and the shortcut panel in step. Any nonzero id, known or not,
    /// clears EscortManager.cacheGuildType and disables FindMonsterWatcher; setting 0 only resets
    /// the type and schedules the type update.
    /// </summary>
    public long ActiveTaskID
    {
        set
        {
            activeTaskId = value;
			NetProtocol.TaskInfo find = getTaskInfo(activeTaskId);
            if (find != null)
            {
                activeTaskType = find.type;
            }
            else
            {
                activeTaskType = 0;
            }

            if (activeTaskId != 0)
            {
                EscortManager.instance.cacheGuildType = 0;
				FindMonsterWatcher.instance.enabled = false;
            }
            // The shortcut panel's subtask view is refreshed only when a different SubTask becomes
            // active; reselecting the same one skips it.
            if (activeTaskType == (byte)TaskType.SubTask && lastActiveSubTaskID != activeTaskId)
            {
                lastActiveSubTaskID = activeTaskId;
                if (TaskShortcutInfo.Instance() != null)
                {
                    TaskShortcutInfo.Instance().UpdateSubTaskInfo();
                }
            }

            // Runs on every set, including 0, and the panel update itself is deferred.
            UpdateSelectTaskType(activeTaskType);
        }

        get
        {
            return activeTaskId;
        }
    }

    /// <summary>
    /// This counter and the next three are overwritten from every task list reply, whatever its
    /// update type.
    /// </summary>
    public int DailyTaskCounts = 0;

    public int MaxDailyTaskCounts = 0;


    public int HasBuyDailyCount = 0;


    public int DailyTaskMaxBuyTimes = 0;

	public List<int> TimesValues = null;

	public List<int> VipValues = null;

    public int DailyTaskNum = 0;

    public DailyTaskStarDataTbl nDailyTaskStarDataTbl;

    public DailyTaskConfigDataTbl nDailyTaskConfigDataTbl;

    public NetProtocol.DungeonLeaveResp nLastDungeonResp = null;

    public Action<GameObject> nBtEvent;

    public bool isDoingCurActivity = false;

    public bool isWaitingServerResponse = false;

    public long curSuggestHanguUpSceneId = 0;

    private DelayRun taskDelay;

    private DelayRun updateDelay;

	public bool opendFinishTaofaTask = false;

    /// <summary>
    /// Loads the task, talk, escort and offer tables, subscribes to path guide, player, input and
    /// scene events and to three server replies, then requests the task list, whose reply is
    /// handled by OnGetTaskList.
    /// </summary>
    protected override void OnInit()
    {
        curSuggestHanguUpSceneId = 0;
        nDailyTaskConfigDataTbl = ConfigDataManage.getInstance().DailyTaskConfigDataTbl;
        nDailyTaskStarDataTbl = ConfigDataManage.getInstance().DailyTaskStarDataTbl;
        Tasktpl = ConfigDataManage.getInstance().TaskcfgTbl;
        EventManager.instance.AddEventListener(PathGuideManager.instance, PathGuideManager.GUIDE_ACCEPT_TASK, OnReqGuideAcceptTask);
		EventManager.instance.AddEventListener(PathGuideManager.instance, PathGuideManager.GUIDE_CONTINUE_TASK, OnReqGuideContinueTask);
		EventManager.instance.AddEventListener(PathGuideManager.instance, PathGuideManager.GUIDE_REWARD_TASK, OnReqGuideRewardTask);
        EventManager.instance.AddEventListener(PlayerManager.instance, PlayerManager.PLAYER_SOBER, OnPlayerSober);
        // Plain user input and the minimap path guide both cancel the active task through
        // OnUserInputCancelActiveTask.
        EventManager.instance.AddEventListener(EventManager.instance, ConstInterface.USER_INPUT, OnUserInputCancelActiveTask);

		EventManager.instance.AddEventListener(PathGuideManager.instance, PathGuideManager.MINI_MAP_PATH_GUIDE, OnUserInputCancelActiveTask);
        EventManager.instance.AddEventListener(EventManager.instance, ConstInterface.SCENE_ENTERED, OnPlayerEnteredScene);

        ProtocolManager.instance.AddProtocolListent((ushort)NetProtocol.ProtocolStatu.S_TASK_LIST, OnGetTaskList);
        ProtocolManager.instance.AddProtocolListent((ushort)NetProtocol.ProtocolStatu.S_DAILY_LIST, OnGetDailyTaskList);
		ProtocolManager.instance.AddProtocolListent((ushort)NetProtocol.ProtocolStatu.S_DAILY_OFFER_INFO, OnGetOfferTaskInfo);
        ProtocolManager.instance.SendMessage((ushort)NetProtocol.ProtocolStatu.C_TASK_LIST, null);

		taskTalkTpl = ConfigDataManage.getInstance().TaskTalkTbl;
		singleEscortTbl = ConfigDataManage.getInstance().DataSingleEscortTbl;
		dataDailyOfferTaskTbl = ConfigDataManage.getInstance().DataDailyOfferTaskTbl;
		dataDailyOfferRewardTbl = ConfigDataManage.getInstance().DataDailyOfferRewardTbl;

		FindTimesValues();

		// Keeps only Daily escort rows, and because of the ContainsKey check only the first row of
		// each color; a later row with the same color is ignored.
		for(int i = 0;i<singleEscortTbl.data.Count;i++)
		{
			if(!colorCostDict.ContainsKey(singleEscortTbl.data[i].color)&&singleEscortTbl.data[i].type == TaskData.SingleEscortType.Daily)
			{
				colorCostDict.Add(singleEscortTbl.data[i].color,singleEscortTbl.data[i].cost);
			}
		}
    }

	/// <summary>
	/// Removes each listener OnInit added, with the same handler, and takes any pending delayed
	/// action off the tick loop and empties the slot.
	/// </summary>
	protected override void OnDispose ()
    {
        colorCostDict.Clear();
		base.OnDispose ();	

		EventManager.instance.RemoveEventListener(PathGuideManager.instance, PathGuideManager.GUIDE_ACCEPT_TASK, OnReqGuideAcceptTask);
		EventManager.instance.RemoveEventListener(PathGuideManager.instance, PathGuideManager.GUIDE_CONTINUE_TASK, OnReqGuideContinueTask);
		EventManager.instance.RemoveEventListener(PathGuideManager.instance, PathGuideManager.GUIDE_REWARD_TASK, OnReqGuideRewardTask);
		EventManager.instance.RemoveEventListener(PlayerManager.instance, PlayerManager.PLAYER_SOBER, OnPlayerSober);
		EventManager.instance.RemoveEventListener(EventManager.instance, ConstInterface.USER_INPUT, OnUserInputCancelActiveTask);

		EventManager.instance.RemoveEventListener(PathGuideManager.instance, PathGuideManager.MINI_MAP_PATH_GUIDE, OnUserInputCancelActiveTask);
        EventManager.instance.RemoveEventListener(EventManager.instance, ConstInterface.SCENE_ENTERED, OnPlayerEnteredScene);
        ProtocolManager.instance.RemoveProtocolListent((ushort)NetProtocol.ProtocolStatu.S_TASK_LIST, OnGetTaskList);
        ProtocolManager.instance.RemoveProtocolListent((ushort)NetProtocol.ProtocolStatu.S_DAILY_LIST, OnGetDailyTaskList);
		ProtocolManager.instance.RemoveProtocolListent((ushort)NetProtocol.ProtocolStatu.S_DAILY_OFFER_INFO, OnGetOfferTaskInfo);
        if (taskDelay != null)
        {
            ZALMERIOBaseEngine.RemoveTickObject(taskDelay);
            taskDelay = null;
        }
	}

    /// <summary>
    /// Defers the shortcut panel update through DelayCallManager; the type travels as the boxed
    /// argument and is cast back to int in the callback, and nothing happens if no TaskShortcutInfo
    /// exists when it runs.
    /// </summary>
    public void UpdateSelectTaskType(int _taskType)
    {
        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            int taskType = (int)msgArg;
            if (TaskShortcutInfo.Instance() != null)
            {
                TaskShortcutInfo.Instance().OnUpdateSelectTaskType(taskType);
            }
        }, _taskType);
    }

    /// <summary>
    /// Compares squared grid distance with maxDistance squared: with the default 5, a player 3 and
    /// 4 cells away gives 9 + 16 = 25, still within range. Returns false for npcId 0, with no
    /// player, or when the current map has no such NPC.
    /// </summary>
    public bool CheckNpcToPlayerDistance(int npcId, int maxDistance = 5)
    {
        if (npcId != 0 && PlayerManager.me != null)
        {
            if(PlayerManager.me == null)
            {
                DaltaVo.LogError("We can not get player info , PlayerManager.me == null !!!");
                return false;
            }

            NpcPosition targetNpcInfo = MapSceneManager.instance.getCurMapNpcPos(npcId);

            if(targetNpcInfo == null)
            {
                DaltaVo.LogError( "We can not get npc info , cur map has no id == [" + npcId + "] npc !!!");
                return false;
            }

            Vector2 targetPos = new Vector2(targetNpcInfo.pos.x, targetNpcInfo.pos.y);

            Vector2 diff;
            Vector2 playerPos = new Vector2(PlayerManager.PlayerVO.curGridPos.x, PlayerManager.PlayerVO.curGridPos.y);


            diff = targetPos - playerPos;

            return diff.sqrMagnitude <= maxDistance * maxDistance;
        }

        return false;
    }

	/// <summary>
	/// 根据等级获取当前等级对应的日常任务配置
	/// </summary>
	/// <param name="lv"></param>
	/// <returns></returns>
	public CfgDailyOffer getCfgDailyOffer(int lv)
	{
		// Returns the first row whose minLv to maxLv range holds lv, both ends included; with rows
		// 40-49 and 50-59, level 50 picks the second. Null when no row covers the level.
		return dataDailyOfferTaskTbl.data.Find(e =>
			{
				return e.minLv <= lv && e.maxLv >= lv;
			});
	}

	public CfgDailyOffer getCfgDailyOffer()
	{
		// Uses the current player's level, so PlayerManager.me must be set.
		return getCfgDailyOffer(PlayerManager.me.lv);
	}

	/// <summary>
	/// 根据品质获取对应的奖励
	/// </summary>
	/// <param name="colorId"></param>
	/// <returns></returns>
	public CfgDailyOfferReward getCfgDailyOfferReward(int colorId)
	{
		// First reward row with that color, or null.
		return dataDailyOfferRewardTbl.data.Find(e =>
			{
				return e.color == colorId;
			});
	}

    /// <summary>
    /// Takes the pending delayed action off the tick loop and frees the shared slot so another
    /// delayed action can be scheduled.
    /// </summary>
    public void RemoveTaskDelay()
    {
        if (taskDelay != null)
        {
            ZALMERIOBaseEngine.RemoveTickObject(taskDelay);
            taskDelay = null;
        }
    }

    private void FindTimesValues()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        TimesValues = new List<int>(dict.Keys);
        VipValues = new List<int>(dict.Values);
        VipValues.Sort();
    }

    public DailyTaskFinish GetDailyTaskFinish(int vip, int awardTimes)
    {
        return null;
    }

    /// <summary>
    /// Scans every row and keeps the largest whichCount; an empty table gives 0.
    /// </summary>
    private int FindDailyTaskMaxBuyTimes()
    {
        int maxCount = 0;
        dailyTaskTbl.data.ForEach(delegate(DailyTaskCount e) { if (maxCount < e.whichCount) maxCount = e.whichCount; });
        return maxCount;
    }

    /// <summary>
    /// 根據類型找任務
    /// </summary>
    public List<NetProtocol.TaskInfo> FindTaskFromType(int type)
    {
        // Searches only TaskList, so the guild task is never returned; an empty list, not null,
        // comes back when nothing matches.
        return TaskList.FindAll(delegate(NetProtocol.TaskInfo e) { return e.type == type; });
    }

    /// <summary>
    /// 找到主線任務目標
    /// </summary>
    public NetProtocol.TaskInfo FindMainTask()
    {
        // First MainLine task in TaskList order, which after sorting is the highest ranked one.
        return TaskList.Find(delegate(NetProtocol.TaskInfo e) { return e.type == (int)TaskType.MainLine; });
    }


    /// <summary>
    /// Resumes guidance after a scene change. With no active task it continues only when a Dungeon
    /// task was parked in finishDungeonTaskId and the new scene is one of the five listed types;
    /// otherwise it returns and the parked id waits for a later scene.
    /// </summary>
    void OnPlayerEnteredScene(params object[] args)
    {
        if (ActiveTaskID == 0)
        {
            var mapInfo = MapSceneManager.instance.getCurMapInfo();
            if (finishDungeonTaskId != 0 )
            {
                if (mapInfo.sceneType == (int)SceneType.Town || mapInfo.sceneType == (int)SceneType.Field || mapInfo.sceneType == (int)SceneType.City || mapInfo.sceneType == (int)SceneType.Instance || mapInfo.sceneType == (int)SceneType.Expedition)
                {
                    ActiveTaskID = finishDungeonTaskId;
                    finishDungeonTaskId = 0;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // For a Dungeon target inside a single dungeon the id is parked for restoring after
        // leaving; a matching nLastDungeonResp (dungeon_id for Dungeon, dungeon_layer for
        // InsLevel) makes the task active again and is consumed.
        NetProtocol.TaskInfo taskInfo = TaskManager.instance.getTaskInfo(TaskManager.instance.ActiveTaskID);
        if (taskInfo == null)
        {
            return;
        }
        // The config row is used without a null check, so the task's tid must exist in the task
        // table.
        Config.Taskcfg detail = GetTaskDetail(taskInfo.tid);
        int type = detail.target[0].type;
        if (type == (int)TaskTargetType.Dungeon)
        {
            if (MapSceneManager.IsInSingleDungeon)
            {
                finishDungeonTaskId = taskInfo.id;
            }
            if (nLastDungeonResp != null && nLastDungeonResp.dungeon_id == detail.target[0].id)
            {
                ActiveTaskID = taskInfo.id;
                nLastDungeonResp = null;
            }
        }
        if (type == (int)TaskTargetType.InsLevel && nLastDungeonResp != null && nLastDungeonResp.dungeon_layer == detail.target[0].id)
        {
            ActiveTaskID = taskInfo.id;
            nLastDungeonResp = null;
        }

        if (TaskManager.instance.ActiveTaskID == 0)
        {
            return;
        }

        // Acceptable and ready tasks are guided straight away; LOCKED does nothing; an in-progress
        // task is guided only when its first target names a scene, and one with scene 0 is left
        // alone.
        switch (taskInfo.status)
        {
            case (int)TaskState.UNDO:
                GuideToTask(taskInfo, true);
                break;
            case (int)TaskState.REWARD:
                GuideToTask(taskInfo, true);
                break;
            case (int)TaskState.LOCKED:
                break;
            case (int)TaskState.INPROGRESS:
            {
                int curSceneId = GetTaskTargetData(detail.target[0]).sceneId;
                if (curSceneId == 0)
                {
                    return;
                }

                GuideToTask(taskInfo, true);
                break;
            }
        }
    }

    /// <summary>
    /// Same effect as RemoveTaskDelay; returns at once when nothing is pending.
    /// </summary>
    public void ClearTaskDelay()
    {
        if (taskDelay == null) return;
        PrireLin.ZALMERIOBaseEngine.RemoveTickObject(taskDelay);
        taskDelay = null;
    }

    /// <summary>
    /// Clears auto attack and marks fight movement as task path finding before the status check, so
    /// both happen even when the task is then skipped. The guide event goes out through
    /// DelayTriggerEvent, which does nothing while another delayed action holds the slot.
    /// </summary>
    public void GuideToTask(NetProtocol.TaskInfo taskInfo, bool isTriggerDelay = false)
    {
        FightManager.CleanAutoATKState();
        FightManager.instance.IsTaskFindPath = true;
        if (taskInfo.status == TaskStatus.COMPLETE_WITHOUT_MINUS)
        {
            return;
        }
        this.DelayTriggerEvent(taskInfo.id, isTriggerDelay);
    }

    /// <summary>
    /// Maps status to the PathGuideManager event this manager itself listens for: 0 to accept, 1 to
    /// continue, 2 to reward; any other status gives an empty string.
    /// </summary>
    string GetTaskEvent(NetProtocol.TaskInfo taskInfo)
    {
        switch (taskInfo.status)
        {
            case (int)TaskState.UNDO:
                return PathGuideManager.GUIDE_ACCEPT_TASK;
            case (int)TaskState.INPROGRESS:
                return PathGuideManager.GUIDE_CONTINUE_TASK;
            case (int)TaskState.REWARD:
                return PathGuideManager.GUIDE_REWARD_TASK;
        }
        return string.Empty;
    }

    /// <summary>
    /// Schedules a tick callback with delay value 0.3 in the shared slot. It frees the slot without
    /// firing if the task dialog is already open. With isTriggerDelay false it fires on its first
    /// run; with true it waits until no other panel is shown, the main menu has opened all
    /// functions, no scene change is under way and the player is outside dungeons, and until then
    /// it neither fires nor removes itself.
    /// </summary>
    void DelayTriggerEvent(long taskId, bool isTriggerDelay)
    {
        if (taskDelay != null) return;
        taskDelay = new DelayRun(0.3f, delegate(DelayRun e)
        {
            if (UIManager.instance.getPanel("UI/Prefab/Task/TaskDialogPanel") != null)
            {
                ZALMERIOBaseEngine.RemoveTickObject(e);
                taskDelay = null;
                return;
            }

            if (!isTriggerDelay || (!UIManager.instance.isHasPanelEx() && UIManager.instance.MainMenuUI && UIManager.instance.MainMenuUI.funcOpenCon && UIManager.instance.MainMenuUI.funcOpenCon.isAllFunOpenFinish && !MapSceneManager.IsChangingScene && !DungeonsManager.instance.IsAtDungeon))
            {
                // The task is fetched again when the callback fires, so a task removed in the
                // meantime is skipped and its current status picks the event.
                NetProtocol.TaskInfo taskInfo = getTaskInfo(taskId);
                if (taskInfo != null)
                {
                    EventManager.instance.DispatchEvent(PathGuideManager.instance, this.GetTaskEvent(taskInfo), taskInfo.id);
                }
                ZALMERIOBaseEngine.RemoveTickObject(e);
                taskDelay = null;
            }
        }, false);

        ZALMERIOBaseEngine.RemoveTickObject(taskDelay);
        ZALMERIOBaseEngine.AddTickObject(taskDelay);
    }

    /// <summary>
    /// First row whose whichCount equals count, or null.
    /// </summary>
    public DailyTaskCount GetDailyTaskCount(int count)
    {
        return dailyTaskTbl.data.Find(delegate(DailyTaskCount e) { return e.whichCount == count; });
    }

    /// <summary>
    /// Called when the hero reaches the guided spot, and the order of checks matters: an
    /// in-progress CollectPoint target starts collecting; acceptable and ready tasks open the task
    /// dialog; any other state than in progress stops; only then does the config's first target
    /// type pick the action.
    /// </summary>
    public void OnArrivedPosition()
    {
        if (TaskManager.instance.ActiveTaskID <= 0)
			return;
        NetProtocol.TaskInfo taskInfo = TaskManager.instance.getTaskInfo(TaskManager.instance.ActiveTaskID);
        if (taskInfo == null) return;

        // This test reads the target type from the server's task info, while the switch below
        // reads it from the config row.
        if (taskInfo.target[0].type == (byte)TaskTargetType.CollectPoint && taskInfo.status == (byte)TaskState.INPROGRESS)
        {
            DelayCollecting(taskInfo);
            return;
        } 
        else if (taskInfo.status == (byte)TaskState.UNDO || taskInfo.status == (byte)TaskState.REWARD)
        {
            //接任务or交任务
            DelayOpenTaskDialog(taskInfo);
            return;
        }
        else if (taskInfo.status != (byte)TaskState.INPROGRESS)
            return;

        Config.Taskcfg detail = TaskManager.instance.GetTaskDetail(taskInfo.tid);
        int targetType = detail.target[0].type;
        switch (targetType)
        {
            case (int)TaskTargetType.Npc:
                this.DelayOpenTaskDialog(taskInfo);
                break;
            case (int)TaskTargetType.Monster:
            case (int)TaskTargetType.MonGroup:
            case (int)TaskTargetType.Dropitem:
				// Monster, group and drop targets send the task skill request to the town command.
				Facade.Instance.SendNotification (TownCommand.NAME,new List<int>{(int)SkillOperationType.UseSkillByIndex,FightManager.USESKILLTYPE_TASK},"USE_SKILL_BY_INDEX");
                break;
            case (int)TaskTargetType.OpenChest:
                var target = detail.target[0];
                // Opens the chest panel at the player's local position under the player view's
                // parent and starts a 3000 countdown with the target's talk lines; the last
                // argument is the remaining count, destnum minus srcnum, so 5 needed and 2 done
                // gives 3.
                var chest = UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/CrossChestPanel", true);
                chest.gameObject.transform.parent = PlayerManager.instance.playerView.transform.parent;
                chest.gameObject.transform.localPosition = PlayerManager.instance.playerView.transform.localPosition;
                var realData = TaskManager.instance.GetTaskTargetData(target);
                var talkerContent = TaskManager.instance.GetTalkDataContents(realData.targetID);
                chest.GetComponent<CollectingStateView>().StartCountTimeChat(3000, talkerContent, string.Empty, taskInfo.target[0].id, taskInfo.target[0].destnum - taskInfo.target[0].srcnum);
                break;
            case (int)TaskTargetType.Escort:
                // Commits only when both the escort record and its config row exist; the NPC sent
                // is the one on the config path at the escort's progress index, so progress must
                // be a valid index into that path.
                var escortInfo = EscortManager.instance.GetEscortInfoByEscortId(detail.target[0].id);
                if (escortInfo != null)
                {
                    var cfg = GetSingleEscortCfg(escortInfo.escort_id);
                    if (cfg != null)
                    {
                        var taskReq = new NetProtocol.CommitEscortReq();
                        taskReq.id = escortInfo.id;
                        taskReq.progress = cfg.path[escortInfo.progress].npc;
                        Facade.Instance.SendNotification(EscortCommand.NAME, taskReq, EscortCommand.COMMIT_ESCORT);
                    }
                }
                break;
            default:
                DaltaVo.LogError("------------task target type -------task config id------------" + taskInfo.tid);
                break;
        }
    }

    /// <summary>
    /// Picks a collection stone for the target and clicks it after a delay value of 0.1. A random
    /// stone from GetAllStoneNpcById replaces the single flag lookup whenever that list is not
    /// empty; nothing is scheduled when no stone is found or another delayed action is pending.
    /// </summary>
    void DelayCollecting(NetProtocol.TaskInfo info)
    {
        if (taskDelay != null) return;
        StoneNpc stone = null;
        if (MapFlagManager.instance.GetAnyFlagByCfgID(info.target[0].id))
        {
            stone = MapFlagManager.instance.GetAnyFlagByCfgID(info.target[0].id);
        }

        List<StoneNpc> stoneList = MapFlagManager.instance.GetAllStoneNpcById(info.target[0].id);
        if (stoneList.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
            // Count - 1.
            int random = UnityEngine.Random.Range(0, stoneList.Count);
            stone = stoneList[random];
        }

        if (stone != null)
        {
            taskDelay = new DelayRun(0.1f, delegate(DelayRun e)
            {
                CrossServiceBattleManager.instance.ClickStone(stone);
                ZALMERIOBaseEngine.RemoveTickObject(e);
                taskDelay = null;
            }, false);

            ZALMERIOBaseEngine.AddTickObject(taskDelay);
        }
    }

    /// <summary>
    /// Uses the shared slot like DelayTriggerEvent, with delay value 0.1: it stops if the dialog is
    /// already open and waits until no other panel is shown and all main menu functions have
    /// opened. The dialog appears only if the task still exists and is still the active one, and
    /// the notification carries the info captured when scheduling.
    /// </summary>
    void DelayOpenTaskDialog(NetProtocol.TaskInfo info)
    {
        if (taskDelay != null) return;
        taskDelay = new DelayRun(0.1f, delegate(DelayRun e)
        {
            if (UIManager.instance.getPanel("UI/Prefab/Task/TaskDialogPanel") != null)
            {
                ZALMERIOBaseEngine.RemoveTickObject(e);
                taskDelay = null;
                return;
            }
            if (!UIManager.instance.isHasPanelEx() && UIManager.instance.MainMenuUI.funcOpenCon.isAllFunOpenFinish)
            {
                NetProtocol.TaskInfo taskInfo = getTaskInfo(info.id);
                if (taskInfo != null && taskInfo.id == ActiveTaskID)
                    Facade.Instance.SendNotification("SHOW_TASK_DIALOG", info);
                ZALMERIOBaseEngine.RemoveTickObject(e);
                taskDelay = null;
            }
        }, false);
        ZALMERIOBaseEngine.AddTickObject(taskDelay);
    }

    /// <summary>
    /// True when the target has no scene (0) or lies on another map; false only when the player is
    /// already on the target's map, where callers path-find instead of opening the panel.
    /// </summary>
    private bool CanOpenPanel(TaskTarget taskTarget)
    {
        int sceneId = TaskManager.instance.GetTaskTargetData(taskTarget).sceneId;

        if (sceneId == 0)
        {
            return true;
        }
        else
        {
            return sceneId != MapSceneManager.curMapID ? true : false;
        }
    }

	/// <summary>
	/// Sends the reward claim for one offer task with draw_type always 0 and isDouble cast to byte
	/// for the request.
	/// </summary>
	public void OfferTaskReward(long taskId,int isDouble)
	{
		NetProtocol.DailyOfferTaskRewardReq req = new NetProtocol.DailyOfferTaskRewardReq();
		req.task_id = taskId;
		req.draw_type = 0;
		req.is_double = (byte)isDouble;
		ProtocolManager.instance.SendMessage((ushort)NetProtocol.ProtocolStatu.C_DAILY_OFFER_TAKS_REWARD,req);
	}

    public void CloseMyPlane()
    {
    }

    /// <summary>
    /// If the panel is already showing it is reused and FunPanel is called with funEx instead of
    /// opening another; otherwise the call goes to UIManager with 0 in the openEx position.
    /// </summary>
    public GameObject ShowUIPanel(string name, bool isCloseOther = true, string funEx = "", int openEx = 0, CloseParam closeParam = null, int panellevel = 100,bool isSceneSensitive = false)
    {
        if (UIManager.instance.isPanelShow(name))
        {
            Panel panel = UIManager.instance.getPanel(name);
            if (panel != null)
            {
                panel.FunPanel(funEx);
                return panel.gameObject;
            }
        }

        return UIManager.instance.ShowUIPanel(name, isCloseOther, funEx, 0, closeParam, panellevel, isSceneSensitive);
    }

    /// <summary>
    /// Makes taskID active, then moves the player toward what the task needs next: acceptable tasks
    /// go to the accept scene or NPC, ready tasks to the delivery scene or NPC, and in-progress
    /// tasks teleport, open the configured panel, start an escort or walk to the target. The id
    /// becomes active before the lookups, so an unknown id is still set before the error is logged.
    /// </summary>
    public void GuideToTaskTarget(long taskID)
    {
        int sceneID;
        if (taskID == 0)
            return;
        ActiveTaskID = taskID;
        NetProtocol.TaskInfo curTaskInfo = getTaskInfo(taskID);
        if (curTaskInfo == null)
        {

            DaltaVo.LogError("Can not find task id == " + taskID);
            return;
        }

        Config.Taskcfg taskDetail = GetTaskDetail(curTaskInfo.tid);
        if (taskDetail == null)
        {
            DaltaVo.LogError("Can not find task id == " + curTaskInfo.tid);
            return;
        }

        // Recorded so a later Add reply can make a new SubTask active automatically.
        cachedDoingTaskType = taskDetail.type;

        TaskTarget taskTarget = taskDetail.target[0];
        if (curTaskInfo.status == (int)TaskState.UNDO)
        {
            // On another scene the change carries a callback that guides after arrival; on the
            // same scene the player walks straight to the accept NPC.
            sceneID = taskDetail.accessTarget.sceneId;
            if (MapSceneManager.curMapID != sceneID)
            {
                PlayerManager.instance.TaskChangeScene(sceneID, null, delegate()
                {
                    PathGuideManager.instance.GuideTo(sceneID);
                });
            }
            else
            {
                NpcManager.instance.GuideToNpcNearPos(taskDetail.accessTarget.npcId);
            }

            CloseMyPlane();
        }
        else if (curTaskInfo.status == (int)TaskState.REWARD)
        {
            sceneID = taskDetail.deliveryTarget.sceneId;
            if (MapSceneManager.curMapID != sceneID)
            {
                // After any scene change this guides to the delivery scene and on arrival opens
                // the configured panel unless uiName is the text "null". An open task panel is
                // recorded in closeParam with funEx "0"; a SubTask first sends USER_INPUT, which
                // resets ActiveTaskID to 0 through OnUserInputCancelActiveTask, and drops the
                // fight target.
                System.Action taskProcess = delegate()
                {
                    PathGuideManager.instance.GuideTo(sceneID, delegate()
                    {
                        UiFunS info = taskDetail.openFunction;
                        if (info.uiName != "null")
						{
							CloseParam closeParam = new CloseParam();
							Panel panelObj = UIManager.instance.getPanel("UI/Prefab/Task/NewTaskPanel");
							if (panelObj)
							{
								closeParam.name = "UI/Prefab/Task/NewTaskPanel";
								closeParam.funEx = "0";
							}
							else
							{
								closeParam = null;
							}
							if (curTaskInfo.type == (int)TaskType.SubTask)
							{
								EventManager.instance.DispatchEvent(EventManager.instance, ConstInterface.USER_INPUT);
								FightManager.instance.cleanCurTarget();
							}

							ShowUIPanel(info.uiName, true, info.funName, 0, closeParam,100,false);
                        }
                    });
                };
                // A delivery scene of 0 or less skips the scene change and runs the guide step at
                // once.
                if (sceneID <= 0)
                {
                    taskProcess();
                    return;
                }
                else
                {
                    PlayerManager.instance.TaskChangeScene(sceneID, null, delegate() { taskProcess(); });
                }
            }
            else
            {
                NpcManager.instance.GuideToNpcNearPos(taskDetail.deliveryTarget.npcId);
                CloseMyPlane();
            }
        }
        else if (curTaskInfo.status == (int)TaskState.INPROGRESS)
        {
            //做任务
            TaskTargetData taskTargetData = GetTaskTargetData(taskTarget);
            sceneID = taskTargetData.sceneId;

            //传送
            if (MapSceneManager.curMapID != sceneID)
            {
                // Teleports only when the config allows transfer and names a scene, then returns;
                // on arrival OnPlayerEnteredScene guides the still-active task again.
                if (taskDetail.isSuppTransfer == 1 && sceneID != 0)
                {
                    PlayerManager.instance.TaskChangeScene(sceneID);
                    return;
                }
            }

            UiFunS info = taskDetail.openFunction;
            // The configured panel opens in place of path finding when uiName is not "null" and
            // CanOpenPanel holds, that is when the target has no scene or is on another map.
            if (info.uiName != "null" && CanOpenPanel(taskTarget))
            {
                CloseParam closeParam = new CloseParam();
                Panel panelObj = UIManager.instance.getPanel("UI/Prefab/Task/NewTaskPanel");
                if (panelObj)
                {
                    closeParam.name = "UI/Prefab/Task/NewTaskPanel";
                    closeParam.funEx = "0";
                }
                else
                {
                    closeParam = null;
                }
                // For a SubTask the funEx becomes "3" instead of "0", and USER_INPUT is sent,
                // which also resets ActiveTaskID to 0 through OnUserInputCancelActiveTask.
                if (curTaskInfo.type == (int)TaskType.SubTask)
                {
                    if (closeParam != null)
                        closeParam.funEx = "3";
                    EventManager.instance.DispatchEvent(EventManager.instance, ConstInterface.USER_INPUT);
                    FightManager.instance.cleanCurTarget();
                }
                
                ShowUIPanel(info.uiName, true, info.funName, 0, closeParam,100,false);
                return;
            }
			// 押送任务直接处理
			if(taskTarget.type == (int)TaskTargetType.Escort)
			{
				// Guides to the cargo already held for this target id, or else asks the escort
				// command to start one; the method then carries on to the path-finding step below.
				if(EscortManager.instance.hasCargoWithId(taskTarget.id))
				{
					EscortManager.instance.GuildToTarget(1);
				}else{
					Facade.Instance.SendNotification(EscortCommand.NAME, taskTarget.id, EscortCommand.START_ESCORT);
				}
			}
            //寻路走这里
            if (MapSceneManager.curMapID != sceneID)
            {
                // A target with no scene but NPC delivery goes to the delivery NPC instead of
                // changing scene.
                if (sceneID == 0 && taskDetail.deliveryWay == "npc")
                {
                    ToNpc(taskDetail, curTaskInfo);
                }
                else
                {
                    PlayerManager.instance.TaskChangeScene(sceneID, null, delegate()
                    {
                        PathGuideManager.instance.GuideTo(sceneID);
                    });
                }

                CloseMyPlane();
            }
            else
            {
                switch (taskTarget.type)
                {
                    // Standing inside the monster area sends the task skill request; otherwise the
                    // player walks to a random free cell of the area.
                    case (int)TaskTargetType.Monster:
                        Rect monsterRect = MapSceneManager.instance.getCurMapMonsterRect(taskTarget.id, false);
                        if (monsterRect.Contains(PlayerManager.PlayerVO.curGridPos))
						{
							Facade.Instance.SendNotification (TownCommand.NAME,new List<int>{(int)SkillOperationType.UseSkillByIndex,FightManager.USESKILLTYPE_TASK},"USE_SKILL_BY_INDEX");
                        }
                        else
                        {
                            Vector2 monsterPos = GetMonsterPosByRect(monsterRect);
                            PathGuideManager.instance.MoveToPosition((int)monsterPos.x, (int)monsterPos.y);
                        }
                        break;
                    case (int)TaskTargetType.MonGroup:
                        {
                            // Target data type 1 reads a monster area and type 2 a collection
                            // area; any other type leaves the zero-sized default rect.
                            Rect realTargetRect = new Rect();
                            if (taskTargetData.type == 1)
                            {
                                realTargetRect = MapSceneManager.instance.getCurMapMonsterRect(taskTargetData.targetID, false);
                            }
                            else if (taskTargetData.type == 2)
                            {
                                realTargetRect = MapSceneManager.instance.getCurMapCollectionRect(taskTargetData.targetID);
                            }
                            Vector2 targetPos = GetPosByRect(realTargetRect);
                            PathGuideManager.instance.MoveToPosition((int)targetPos.x, (int)targetPos.y);
                        }
                        break;
                    case (int)TaskTargetType.Dropitem:
                        Rect dropItemRect = MapSceneManager.instance.getCurMapDropItemRect(taskTarget.id);
                        Vector2 dropItemPos = GetPosByRect(dropItemRect);
                        PathGuideManager.instance.MoveToPosition((int)dropItemPos.x, (int)dropItemPos.y);
                        CloseMyPlane();
                        break;
                    // Inside the collection area this acts as arrival at once through
                    // OnArrivedPosition; otherwise the player walks to the nearest free point from
                    // the collection list.
                    case (int)TaskTargetType.CollectPoint:
                        Rect collectionRect = MapSceneManager.instance.getCurMapCollectionRect(taskTarget.id);
                        if (collectionRect.Contains(PlayerManager.PlayerVO.curGridPos))
                        {
                            OnArrivedPosition();
                        }
                        else
                        {
                            List<Vector2> collectionList = MapSceneManager.instance.getCurMapCollectionPosList(taskTarget.id);
                            Vector2 collectionPos = GetPosByVector2List(collectionList);
                            PathGuideManager.instance.MoveToPosition((int)collectionPos.x, (int)collectionPos.y);
                        }
                        break;
                    // Walks to the NPC named by the target data rather than by the target id.
                    case (int)TaskTargetType.Channel:
                        NpcManager.instance.GuideToNpcNearPos(taskTargetData.targetID);
                        break;
					// Escort targets were handled above, so nothing more happens here.
					case (int)TaskTargetType.Escort:
						break;
					default:
                        NpcManager.instance.GuideToNpcNearPos(taskTarget.id);
                        break;
                }
                CloseMyPlane();
            }
        }
    }

    /// <summary>
    /// With no active task the answer is true; an unknown task or config row gives false.
    /// Acceptable and ready tasks allow it, and in-progress tasks allow it only for Npc, Monster,
    /// MonGroup and CollectPoint targets; other target types log an error and give false.
    /// </summary>
    public bool CurrentTaskTypeCanUseFlyKicks()
    {
        if (activeTaskId == 0)
        {
            return true;
        }
        NetProtocol.TaskInfo curTaskInfo = getTaskInfo(activeTaskId);
        if (curTaskInfo == null)
        {
            return false;
        }

        Config.Taskcfg taskDetail = GetTaskDetail(curTaskInfo.tid);
        if (taskDetail == null)
        {
            return false;
        }
        int targetType = taskDetail.target[0].type;
        switch (curTaskInfo.status)
        {
            case (int)TaskState.UNDO:
                return true;
            case (int)TaskState.INPROGRESS:
                switch (targetType)
                {
                    case (int)TaskTargetType.Npc:
                    case (int)TaskTargetType.Monster:
                    case (int)TaskTargetType.MonGroup:
                    case (int)TaskTargetType.CollectPoint:
                        return true;
                    default:
                        DaltaVo.LogError("------------task target type -------task config id------------" + curTaskInfo.tid);
                        return false;
                }
            case (int)TaskState.REWARD:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Scene of the active task's next step by status: the accept scene, the first target's scene
    /// or the delivery scene; the current map id when no task or config is found or the status is
    /// anything else.
    /// </summary>
    public long GetCurrentTaskTargetSceneId()
    {
        NetProtocol.TaskInfo curTaskInfo = getTaskInfo(activeTaskId);
        if (curTaskInfo == null)
        {
            return MapSceneManager.curMapID;
        }

        Config.Taskcfg taskDetail = GetTaskDetail(curTaskInfo.tid);
        if (taskDetail == null)
        {
            return MapSceneManager.curMapID;
        }

        switch (curTaskInfo.status)
        {
            case (int)TaskState.UNDO:
                return taskDetail.accessTarget.sceneId;
            case (int)TaskState.INPROGRESS:
                TaskTarget taskTarget = taskDetail.target[0];
                TaskTargetData taskTargetData = GetTaskTargetData(taskTarget);
                return taskTargetData.sceneId;
            case (int)TaskState.REWARD:
                return taskDetail.deliveryTarget.sceneId;
            default:
                return MapSceneManager.curMapID;
        }
    }

    /// <summary>
    /// Grid position for the same step, or Vector2.zero when nothing is found. NPC cases look the
    /// NPC up in that scene's map info and take the free cell around it nearest the hero.
    /// </summary>
    public Vector2 GetCurrentTaskTargetPosition()
    {
        if (activeTaskId == 0)
        {
            return Vector2.zero;
        }
        Vector2 retPos = Vector2.zero;
        NetProtocol.TaskInfo curTaskInfo = getTaskInfo(activeTaskId);
        if (curTaskInfo == null)
        {
            DaltaVo.LogError("Can not find task id == " + activeTaskId);
            return retPos;
        }

        Config.Taskcfg taskDetail = GetTaskDetail(curTaskInfo.tid);
        if (taskDetail == null)
        {
            DaltaVo.LogError("Can not find task id == " + curTaskInfo.tid);
            return retPos;
        }

        TaskTarget taskTarget = taskDetail.target[0];
        if (taskTarget == null)
        {
            return retPos;
        }
        TaskTargetData taskTargetData = GetTaskTargetData(taskTarget);

        NpcPosition retNpc = null;
        switch (curTaskInfo.status)
        {
            case (int)TaskState.UNDO:
                retNpc = MapSceneManager.instance.getMapInfo(taskDetail.accessTarget.sceneId).npc.Find(e => e.npcDocId == taskDetail.accessTarget.npcId);

                retPos = retNpc == null ? Vector2.zero : GetNpcAroundNearPoint(taskDetail.accessTarget.sceneId, retNpc);
                break;
            case (int)TaskState.INPROGRESS:
                retPos = GetContinueTaskPos(taskTarget, taskTargetData);
                break;
            case (int)TaskState.REWARD:
                retNpc = MapSceneManager.instance.getMapInfo(taskDetail.deliveryTarget.sceneId).npc.Find(e => e.npcDocId == taskDetail.deliveryTarget.npcId);
                retPos = retNpc == null ? Vector2.zero : GetNpcAroundNearPoint(taskDetail.deliveryTarget.sceneId, retNpc);
                break;
        }

        return retPos;
    }

    /// <summary>
    /// Asks the map for free cells in a 2 by 2 rect starting one cell left and below the NPC, so an
    /// NPC at (10,20) gives the area from (9,19) to (11,21), and returns the one nearest the hero;
    /// with no cells the NPC's own position comes back.
    /// </summary>
    public Vector2 GetNpcAroundNearPoint(int sceneId, NpcPosition npcPos)
    {
        Vector2 defPoint = new Vector2(npcPos.pos.x, npcPos.pos.y);
        Rect npcRect = new Rect(npcPos.pos.x - 1, npcPos.pos.y - 1, 2, 2);

        //获取周围的网格坐标
        List<Vector2> nearPointList = MapSceneManager.instance.GetRandomSafePosByRect(npcRect,sceneId,defPoint);

        if (nearPointList == null || nearPointList.Count <= 0)
        {
            return defPoint;
        }

        //找出一个离玩家坐标最近的点
        int returnIndex = 0;
        float minGridDis = float.MaxValue;

        for (int i = 0; i < nearPointList.Count; i++)
        {
            // Strict less-than keeps the earliest cell when two are equally near.
            float gridDis = Vector2.Distance(nearPointList[i], PlayerManager.heroVO.curGridPos);
            if (gridDis < minGridDis)
            {
                returnIndex = i;
                minGridDis = gridDis;
            }
        }

        return nearPointList[returnIndex];
    }

    /// <summary>
    /// Area rects here always come from the current map while blocking is checked on the target
    /// scene's grid; NPC targets use the target scene's map info, and unknown target types give
    /// Vector2.zero.
    /// </summary>
    Vector2 GetContinueTaskPos(TaskTarget taskTarget, TaskTargetData taskTargetData)
    {
        Rect targetRect = new Rect();
        switch (taskTarget.type)
        {
            case (int)TaskTargetType.Monster:
                targetRect = MapSceneManager.instance.getCurMapMonsterRect(taskTarget.id, false);
                return GetMonsterPosByRect(targetRect, taskTargetData.sceneId);
            case (int)TaskTargetType.MonGroup:
                if (taskTargetData.type == 1)
                {
                    targetRect = MapSceneManager.instance.getCurMapMonsterRect(taskTargetData.targetID, false);
                }
                else if (taskTargetData.type == 2)
                {
                    targetRect = MapSceneManager.instance.getCurMapCollectionRect(taskTargetData.targetID);
                }
                return GetPosByRect(targetRect, taskTargetData.sceneId);
            case (int)TaskTargetType.Dropitem:
                targetRect = MapSceneManager.instance.getCurMapDropItemRect(taskTarget.id);
                return GetPosByRect(targetRect, taskTargetData.sceneId);
            case (int)TaskTargetType.CollectPoint:
                List<Vector2> collectList = MapSceneManager.instance.getCurMapCollectionPosList(taskTarget.id);
                return GetPosByVector2List(collectList, taskTargetData.sceneId);
            case (int)TaskTargetType.Npc:
                NpcPosition npcPosition = MapSceneManager.instance.getMapInfo(taskTargetData.sceneId).npc.Find(e => e.npcDocId == taskTarget.id);

                return npcPosition == null ? Vector2.zero : GetNpcAroundNearPoint(taskTargetData.sceneId, npcPosition);
            default:
                return Vector2.zero;
        }
    }

    public Vector2 GetMonsterPosByRect(Rect targetRect)
    {
        return GetMonsterPosByRect(targetRect, MapSceneManager.curMapID);
    }
    
    /// <summary>
    /// Gathers every cell of the rect that is not blocked on mapId and returns one at random, so
    /// repeated calls can pick different cells; with no free cell the rect's center comes back.
    /// </summary>
    public Vector2 GetMonsterPosByRect(Rect targetRect,long mapId)
    {
        List<Vector2> allPoints = MapSceneManager.PathGrid.GetAllPosByRect(targetRect);
        Vector2 selectRes = targetRect.center;

        List<Vector2> notBlockedPointList = new List<Vector2>();
        Vector2 grid;
        for (int i = 0; i < allPoints.Count; i++)
        {
            grid = allPoints[i];
            if (!MapSceneManager.instance.checkSceneNodeIsBlock(mapId, grid))
            {
                notBlockedPointList.Add(grid);
            }
        }

        if (notBlockedPointList.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, notBlockedPointList.Count);
            return notBlockedPointList[index];
        }

        return selectRes;
    }


    /// <summary>
    /// Same choice, but free cells are appended to listNotBlocked, which is created when null and
    /// never cleared, so cells already in the caller's list can be chosen and the list keeps every
    /// cell added.
    /// </summary>
    public Vector2 GetMonsterPosByRect(Rect targetRect, long mapId, ref List<Vector2> listNotBlocked)
    {
        List<Vector2> allPoints = MapSceneManager.PathGrid.GetAllPosByRect(targetRect);
        Vector2 selectRes = targetRect.center;

        if (listNotBlocked == null)
        {
            listNotBlocked = new List<Vector2>();
        }
        Vector2 grid;
        for (int i = 0; i < allPoints.Count; i++)
        {
            grid = allPoints[i];
            if (!MapSceneManager.instance.checkSceneNodeIsBlock(mapId, grid))
            {
                listNotBlocked.Add(grid);
            }
        }

        if (listNotBlocked.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, listNotBlocked.Count);
            return listNotBlocked[index];
        }

        return selectRes;
    }

    Vector2 GetPosByRect(Rect targetRect)
    {
        return GetPosByRect(targetRect, MapSceneManager.curMapID);
    }

    /// <summary>
    /// Returns the free cell of the rect nearest the hero, or the rect's center if none is free;
    /// since only a strictly greater distance is skipped, a later cell at equal distance replaces
    /// an earlier one.
    /// </summary>
    Vector2 GetPosByRect(Rect targetRect,long sceneId)
    {
        List<Vector2> allPoints = MapSceneManager.PathGrid.GetAllPosByRect(targetRect);
        Vector2 current = PlayerManager.heroVO.curGridPos;
        float minDis = float.MaxValue;
        float distance;
        Vector2 selectRes = targetRect.center;

        Vector2 grid;
        for (int i = 0; i < allPoints.Count; i++)
        {
            grid = allPoints[i];
            if (MapSceneManager.instance.checkSceneNodeIsBlock(sceneId, grid))
            {
                continue;
            }
            distance = Vector2.Distance(allPoints[i], current);
            if (distance > minDis)
            {
                continue;
            }
            minDis = distance;
            selectRes = allPoints[i];
        }

        return selectRes;
    }

    Vector2 GetPosByVector2List(List<Vector2> list)
    {
        return GetPosByVector2List(list, MapSceneManager.curMapID);
    }

    /// <summary>
    /// Starts from the first point, which comes back as is when no later point is free; later
    /// points are checked for blocking and the one nearest the hero wins. The list must hold at
    /// least one point because list[0] is read first.
    /// </summary>
    Vector2 GetPosByVector2List(List<Vector2> list,long sceneId)
    {
        Vector2 current = PlayerManager.heroVO.curGridPos;
        float minDis = float.MaxValue;
        float distance;
        Vector2 selectRes = list[0];
        Vector2 grid;
        for (int i = 1; i < list.Count; i++)
        {
            grid = list[i];
            if (MapSceneManager.instance.checkSceneNodeIsBlock(sceneId, grid))
            {
                continue;
            }
            distance = Vector2.Distance(list[i], current);
            if (minDis > distance)
            {
                minDis = distance;
                selectRes = list[i];
            }
        }

        return selectRes;
    }

    /// <summary>
    /// Does nothing inside a dungeon. On another map it changes scene, guides there and then opens
    /// the configured panel when uiName is not "null" and the task is ready or CanOpenPanel allows;
    /// on the same map it walks to the delivery NPC.
    /// </summary>
    void ToNpc(Config.Taskcfg taskDetail, NetProtocol.TaskInfo taskInfo)
    {
        int targetSceneID = taskDetail.deliveryTarget.sceneId;
        if (IsInDungeon()) return;
        if (MapSceneManager.curMapID != targetSceneID)
        {
            PlayerManager.instance.TaskChangeScene(targetSceneID, null, delegate()
            {
                PathGuideManager.instance.GuideTo(targetSceneID, delegate()
                {
                    UiFunS info = taskDetail.openFunction;
                    if (info.uiName != "null")
                    {
                        if (taskInfo.status == (int)TaskState.REWARD || (TaskManager.instance.CanOpenPanel(taskDetail.target[0])))
                            ShowUIPanel(info.uiName, true, info.funName);
                    }
                });
            });
        }
        else
        {
            NpcManager.instance.GuideToNpcNearPos(taskDetail.deliveryTarget.npcId);
        }
    }

    bool IsInDungeon()
    {
        SceneTemplate info = MapSceneManager.instance.getCurMapInfo();
        // Dungeon scenes are those whose sceneType lies from 1000 to 2000, both ends included.
        return (info.sceneType >= 1000 && info.sceneType <= 2000);
    }

    public void GuideToCurrentTaskTarget()
    {
        // Guides to TaskList[0], the task that sorts first; an empty list does nothing.
        if (TaskList.Count == 0)
        {
            return;
        }
        GuideToTaskTarget(TaskList[0].id);
    }

    /// <summary>
    /// 事件注册:Task_ReqGuideRewardTask
    /// 请求交任务
    /// </summary>
    /// <param name="args"></param>
    private void OnReqGuideRewardTask(params object[] args)
    {
        // The try keeps a bad argument or missing data from escaping into the event dispatch; the
        // exception is only logged.
        try
        {
            ReqGuideRewardTask(args);
        }
        catch (Exception e)
        {
            DaltaVo.LogError("Task Get Reward Exception , Exception Detail : " + e.ToString());
        }
    }

    /// <summary>
    /// args[0] must be the boxed long task id. After making the task active, deliveryWay picks the
    /// step: trigger acts as arrival, npc walks to the delivery NPC, panel opens the task panel;
    /// any other value does nothing more.
    /// </summary>
    private void ReqGuideRewardTask(params object[] args)
    {
        long TaskId = (long)args[0];
        NetProtocol.TaskInfo curTaskInfo = TaskManager.instance.getTaskInfo(TaskId);
        if (curTaskInfo == null)
        {
            DaltaVo.LogError("OnReqGuideRewardTask Error,Not Find TaskInfo Task Id :" + TaskId);
            return;
        }

        Config.Taskcfg taskDetail = TaskManager.instance.GetTaskDetail(curTaskInfo.tid);
        if (taskDetail == null)
        {
            DaltaVo.LogError("Get reward task process cannot find TaskDetail == " + TaskId);
            return;
        }
        TaskManager.instance.ActiveTaskID = TaskId;

        cachedDoingTaskType = taskDetail.type;

        if (taskDetail.deliveryWay == "trigger")
        {
            OnArrivedPosition();
        }
        else if (taskDetail.deliveryWay == "npc")
        {
            this.ToNpc(taskDetail, curTaskInfo);
        }
        else if (taskDetail.deliveryWay == "panel")
        {
            // Tab sent as a string: the BangHui type value for guild tasks, 3 for SubTask, 0 for
            // any other type. A guild task skips the panel while opendFinishTaofaTask is set.
            int taskType = 0;
            switch (curTaskInfo.type)
            {
                case (byte)TaskType.BangHui:
                    taskType = (int)TaskType.BangHui;
                    break;
                case (byte)TaskType.SubTask:
                    taskType = 3;
                    break;
            }

            if (curTaskInfo.type == (byte)TaskType.BangHui&&opendFinishTaofaTask)
            {
				return;
            }
            Facade.Instance.SendNotification(TaskProcessCommand.SHOW_TASK_PANEL, taskType.ToString());
        }
    }
    /// <summary>
    /// 当玩家吹风之后自动寻路
    /// </summary>
    /// <param name="args"></param>
    private void OnPlayerSober(params object[] args)
    {
        // Only an already active task is resumed; with none set nothing happens.
        if (ActiveTaskID == 0)
        {
            return;
        }

        GuideToTaskTarget(ActiveTaskID);
    }
    /// <summary>
    /// 事件注册:Task_ReqGuideContinueTask
    /// 请求做任务
    /// </summary>
    /// <param name="args"></param>
    private void OnReqGuideContinueTask(params object[] args)
    {
        // args[0] is the boxed long task id, and GuideToTaskTarget does the work.
        long TaskId = (long)args[0];
        try
        {
            this.GuideToTaskTarget(TaskId);
        }
        catch (Exception e)
        {
            DaltaVo.LogError("Task Continue Exception , Exception Detail : " + e.ToString());
        }
    }

    /// <summary>
    /// 事件注册:Task_ReqGuideAcceptTask
    /// 请求接任务
    /// </summary>
    private void OnReqGuideAcceptTask(params object[] args)
    {
        try
        {
            ReqGuideAcceptTask(args);
        }
        catch (Exception e)
        {
            DaltaVo.LogError("Task Accept Exception , Exception Detail : " + e.ToString());
        }
    }

    private void ReqGuideAcceptTask(params object[] args)
    {
        // The task becomes active before it is looked up. Trigger acceptance acts as arrival; an
        // accept scene of 0 sends the accept request straight away; another scene changes scene
        // without a callback; the same scene walks to the accept NPC.
        long TaskId = (long)args[0];

        TaskManager.instance.ActiveTaskID = TaskId;
        NetProtocol.TaskInfo curTaskInfo = TaskManager.instance.getTaskInfo(TaskId);
        if (curTaskInfo == null)
        {
            DaltaVo.LogError("accept task process cannot find TaskInfo == " + TaskId);
            return;
        }

        Config.Taskcfg taskDetail = TaskManager.instance.GetTaskDetail(curTaskInfo.tid);
        if (taskDetail == null)
        {
            DaltaVo.LogError("accept task process cannot find TaskDetail == " + TaskId);
            return;
        }
        cachedDoingTaskType = taskDetail.type;
        if (taskDetail.accessWay == "trigger")
        {
            OnArrivedPosition();
            return;
        }

        int sceneID = taskDetail.accessTarget.sceneId;
        if (sceneID == 0)
        {
            Facade.Instance.SendNotification(TaskCommand.NAME, curTaskInfo.id, TaskCommand.ACCEPT_TASK);
        }
        else if (MapSceneManager.curMapID != sceneID)
        {
            PlayerManager.instance.TaskChangeScene(sceneID);
        }
        else
        {
            NpcManager.instance.GuideToNpcNearPos(taskDetail.accessTarget.npcId);
        }
    }

    public Config.TaskTalkData GetTalkData(int talkID, int index)
    {
        // First talk row matching both talk id and index, or null.
        return taskTalkTpl.data.Find(e => e.talkId == talkID && e.index == index);
    }

    public List<string> GetTalkDataContents(int talkID)
    {
        // Collects the content of each row with that talk id in table order; the result is empty,
        // never null, when there are none.
        var contents = new List<string>();
        var talkDataList = taskTalkTpl.data.FindAll(it => it.talkId == talkID);
        if (talkDataList != null && talkDataList.Count > 0)
        {
            talkDataList.ForEach(it => contents.Add(it.content));
        }
        return contents;
    }

    private void OnUserInputCancelActiveTask(params object[] args)
    {
        // The setter clears cacheGuildType only for a nonzero id, so the reset after it is what
        // clears it when cancelling.
        ActiveTaskID = 0;
		EscortManager.instance.cacheGuildType = 0;
    }

    public bool UpdateOfferTaskRedPoint()
    {
        // Reruns the reply handler on the stored reply, passing it as args[1] as protocol
        // callbacks do, and returns the state that run computed.
        OnGetOfferTaskInfo(null, dailyOfferTaskResp);
        return _offerTaskRedPointState;
    }

	private bool _offerTaskRedPointState = false;

    /// <summary>
    /// Each failing check sets the offer red point to 0 and the state to false. Otherwise the count
    /// is configured times minus the reply's times, so 5 and 3 give 2; at 0 it becomes 1 while an
    /// offer task is held and not yet complete. Players below the function's open level always get
    /// 0.
    /// </summary>
    private void OnGetOfferTaskInfo(params object[] args)
    {
		dailyOfferTaskInfoResp = args[1] as NetProtocol.DailyOfferTaskInfoResp;
		if(dailyOfferTaskInfoResp != null)
		{
			if(PlayerManager.instance.isOpenUI(101))
			{
				Config.CfgDailyOffer cfg = getCfgDailyOffer();
				if(cfg != null)
				{
					Facade.Instance.SendNotification("OFFER_TASK_STATUS_CHANGE");

					int redCount = cfg.times - dailyOfferTaskInfoResp.times;
					if(redCount == 0)
					{
						//受到任务 或者 不可以交任务
						NetProtocol.TaskInfo taskInfo = getOfferTask();
						if(taskInfo != null&&taskInfo.status != (int)TaskState.COMPLETE)
						{
							redCount = 1;
						}
					}
					int lv = PlayerManager.instance.GetFmOpenLv(101);
					bool isShowRP = PlayerManager.me.lv >= lv;
					if(isShowRP)
					{
						RedPointManager.instance.updateRedPoint(RedPointManager.OFFER_TASK_RED_POINT, redCount);
						_offerTaskRedPointState = redCount >= 1;
					}
					else
					{
						RedPointManager.instance.updateRedPoint(RedPointManager.OFFER_TASK_RED_POINT, 0);
						_offerTaskRedPointState = false;
					}
				}
				else
				{
					RedPointManager.instance.updateRedPoint(RedPointManager.OFFER_TASK_RED_POINT, 0);
					_offerTaskRedPointState = false;
				}
			}
			else
			{
				RedPointManager.instance.updateRedPoint(RedPointManager.OFFER_TASK_RED_POINT, 0);
				_offerTaskRedPointState = false;
			}
		}
		else
		{
			RedPointManager.instance.updateRedPoint(RedPointManager.OFFER_TASK_RED_POINT, 0);
			_offerTaskRedPointState = false;
		}

    }

    private void OnGetDailyTaskList(params object[] args)
    {
        // Stores the guild daily reply, refreshes the guild part of the task panel if open, and
        // asks the reward manager to refresh its vitality red point.
        mDailyTaskInfoResp = args[1] as NetProtocol.DailyTaskInfoResp;
        NewTask newTaskPanel = UIManager.instance.getPanel("UI/Prefab/Task/NewTaskPanel") as NewTask;
        if (newTaskPanel != null)
        {
            newTaskPanel.updateBangHuiTask(true);
        }
        
		EventManager.instance.DispatchEvent(RewardManager.instance, ConstInterface.VITALITY_SHOW_RED);
    }

    public NetProtocol.DailyTaskInfoResp GetBangHuiTaskData()
    {
        return mDailyTaskInfoResp;
    }

    public bool isCanPlayTaskBangHuiInfo()
    {
        if (mDailyTaskInfoResp == null)
        {
            return false;
        }
        // True while fewer runs are finished than allowed, so 3 of 10 gives true and 10 of 10
        // false.
        return mDailyTaskInfoResp.finish_times < mDailyTaskInfoResp.max_times ? true : false;
    }

	public int offerTaskVipTimes()
	{
		// Null privilege text gives 0; text that is not a number makes int.Parse throw.
		string vipData = VipManager.instance.GetVipPrivilege(44);
		if(vipData == null)
		{
			return 0;
		}
		return int.Parse(vipData);
	}

    /// <summary>
    /// 帮会任务
    /// </summary>
    public NetProtocol.TaskInfo getBangHuiTaskInfo()
    {
        return mBangHuiTaskInfo;
    }

    /// <summary>
    /// Applies one task list reply: the counters are copied first, then the update type decides how
    /// taskDataDict changes (All replaces, Add inserts or overwrites, Modify overwrites with
    /// feedback, Delete removes), with guild tasks going to mBangHuiTaskInfo. Afterwards TaskList
    /// is rebuilt and sorted, then flags, panels, listeners and red points are refreshed in that
    /// order.
    /// </summary>
    private void OnGetTaskList(params object[] args)
    {
        bool updataBangHui = false;
        // Turns false when any entry replaces one already held, which stops the full panel refresh
        // below.
        bool canDoTask = true;
		bool isRhingTask = false;
        bool isActiveType = false;
        NetProtocol.TaskListResp createRoleData = args[1] as NetProtocol.TaskListResp;
        DailyTaskCounts = createRoleData.day_count;
        MaxDailyTaskCounts = createRoleData.max_count;
        HasBuyDailyCount = createRoleData.buy_count;
        DailyTaskMaxBuyTimes = createRoleData.max_buy_count;
        Global.DataUpdate type = (Global.DataUpdate)createRoleData.type;
        bool focusPathGuide = false;
        bool hasOfferTask = false;
        Config.Taskcfg taskCfg;
        switch (type)
        {
            case Global.DataUpdate.All:
                // A new dictionary is built, so tasks missing from the reply are dropped; ids must
                // be unique because Dictionary.Add throws on a repeat, and the guild task is
                // replaced only when the reply holds one.
                taskDataDict = new Dictionary<long, NetProtocol.TaskInfo>();
                foreach (NetProtocol.TaskInfo i in createRoleData.list)
                {
                    if (i.type == (byte)TaskType.BangHui)
                    {
                        mBangHuiTaskInfo = i;
                    }
                    else
                    {
                        taskDataDict.Add(i.id, i);
                    }
                    if (!hasOfferTask && i.type == (int)TaskType.TASK_TYPE_OFFER) //daily offer task
                    {
                        hasOfferTask = true;
                    }


                }
                break;
            case Global.DataUpdate.Add:
                foreach (NetProtocol.TaskInfo i in createRoleData.list)
                {
                    if (i.type == (int)TaskType.MainLine)
                    {
                        isRhingTask = true;
                    }
                    if (i.type == (int)TaskType.BangHui)
                    {
                        mBangHuiTaskInfo = i;
                        updataBangHui = true;
                        if (TaskShortcutInfo.Instance() != null)
                            TaskShortcutInfo.Instance().OnUpdateTaskList();
                    }
                    else if (!taskDataDict.ContainsKey(i.id))
                    {
                        taskDataDict.Add(i.id, i);
                    }
                    else
                    {
                        taskDataDict[i.id] = i;
                        canDoTask = false;
                    }

                    // A new SubTask becomes active automatically only while the last guided task
                    // was a SubTask and its config accepts by auto or npc.
                    if (i.type == (int)TaskType.SubTask && cachedDoingTaskType == (int)TaskType.SubTask)
                    {
                        taskCfg = TaskManager.instance.GetTaskDetail(i.tid);
                        if (taskCfg != null)
                        {
                            if (taskCfg.accessWay == "auto" || taskCfg.accessWay == "npc")
                            {
                                TaskManager.instance.ActiveTaskID = i.id;
                                isActiveType = true;
                            }
                        }
                        taskCfg = null;
                    }

                    if (!hasOfferTask && i.type == (int)TaskType.TASK_TYPE_OFFER) //daily offer task
                    {
                        hasOfferTask = true;
                    }
                    
					focusPathGuide |= (i.target[0].type == (int)TaskTargetType.CollectPoint);
                }

                // When a MainLine task arrived, the first entry of the reply is made active if its
                // config accepts automatically.
                if (createRoleData.list.Length > 0)
                {
                    if (isRhingTask)
                    {
                        taskCfg = TaskManager.instance.GetTaskDetail(createRoleData.list[0].tid);
                        if (taskCfg.accessWay == "auto")
                        {
                            TaskManager.instance.ActiveTaskID = createRoleData.list[0].id;
                        }
                    }
                }
                
                break;
            case Global.DataUpdate.Modify:
                foreach (NetProtocol.TaskInfo i in createRoleData.list)
                {
                    if (i.type == (int)TaskType.MainLine)
                    {
                        isRhingTask = true;
                    }
                    // A modified SubTask refreshes the shortcut subtask view and the task panel at
                    // once, apart from the general refresh below.
                    if (i.type == (int)TaskType.SubTask)
                    {
                        isActiveType = true;
                        if (TaskShortcutInfo.Instance())
                        {
                            TaskShortcutInfo.Instance().UpdateSubTaskInfo();
                        }
                        NewTask panelSubTask = UIManager.instance.getPanel("UI/Prefab/Task/NewTaskPanel") as NewTask;
                        if (panelSubTask != null)
                        {
                            panelSubTask.UpdateView();
                        }
                        panelSubTask = null;
                    }
                    // A modified guild task triggers guidance again through DelayTriggerEvent, but
                    // only while some task is active.
                    if (i.type == (int)TaskType.BangHui)
                    {
                        mBangHuiTaskInfo = i;
                        updataBangHui = true;
                        if (ActiveTaskID != 0)
                        {
                            DelayTriggerEvent(i.id, true);
                        }
                    }
                    else if (!taskDataDict.ContainsKey(i.id))
                    { //本地数据没有当前任务，新出来的
                        taskDataDict.Add(i.id, i);
                        if (i.status == (int)TaskState.INPROGRESS)
                            Facade.Instance.SendNotification("SHOW_ANIMATION_TIPS", "UI/UIEffect/task/receive/Mission_receive_animation");
                    }
                    else
                    { //本地有图面该任务数据，是更新状态
                        // A change from acceptable to in progress plays the receive animation and
                        // the task sound; a brand-new entry already in progress plays only the
                        // animation.
                        if (taskDataDict[i.id].status == (int)TaskState.UNDO && i.status == (int)TaskState.INPROGRESS)
                        {
                            Facade.Instance.SendNotification("SHOW_ANIMATION_TIPS", "UI/UIEffect/task/receive/Mission_receive_animation");
                            MusicManager.instance.taskFinishMusic();
                        }
                        taskDataDict[i.id] = i;
                        canDoTask = false;
                    }
					focusPathGuide |= (i.target[0].type == (int)TaskTargetType.CollectPoint);

                    if (!hasOfferTask && i.type == (int)TaskType.TASK_TYPE_OFFER) //daily offer task
                    {
                        hasOfferTask = true;
                    }
                }
                // Reads only the first entry: if it is ready to hand in and the scene is loaded,
                // the finish animation and sound play, so a Modify reply must carry at least one
                // task.
                if (createRoleData.list[0].status == (int)TaskState.REWARD && MapSceneManager.IsSceneLoaded)
                {
                    Facade.Instance.SendNotification("SHOW_ANIMATION_TIPS", "UI/UIEffect/task/finish/Mission_finish_animation");
                    MusicManager.instance.taskFinishMusic();
                }
                break;
            // Removes by id and ignores ids not held; the guild task is dropped by type, whatever
            // its id.
            case Global.DataUpdate.Delete:
                foreach (NetProtocol.TaskInfo i in createRoleData.list)
                {
                    if (i.type == (byte)TaskType.BangHui)
                        mBangHuiTaskInfo = null;
                    else if (taskDataDict.ContainsKey(i.id))
                    { //本地数据有当前任务数据，删除
                        taskDataDict.Remove(i.id);
                    }
                    if (!hasOfferTask && i.type == (int)TaskType.TASK_TYPE_OFFER) //daily offer task
                    {
                        hasOfferTask = true;
                    }
                }
                break;
        }

        // Built from the dictionary values, so the guild task is never part of TaskList.
        TaskList = new List<NetProtocol.TaskInfo>(taskDataDict.Values);
        if (TaskList.Count > 1)
        {
            // Lower score sorts first. Each side starts at 1000000 and loses 10000 if MainLine,
            // 1000 if ready and 1 if its tid is the smaller, so main tasks lead, then ready ones,
            // then lower tid; an in-progress MainLine task with tid 5 (990000) comes before a
            // ready SubTask with tid 3 (998999).
            TaskList.Sort(delegate (NetProtocol.TaskInfo left, NetProtocol.TaskInfo right)
            {
                int l = 1000000;
                int r = 1000000;

                if (left.type == (byte)TaskType.MainLine)
                    l -= 10000;

                if (left.status == (byte)TaskState.REWARD)
                    l -= 1000;

                if (right.type == (byte)TaskType.MainLine)
                    r -= 10000;

                if (right.status == (byte)TaskState.REWARD)
                    r -= 1000;

                // When both tids are equal neither side is decremented, so a task compared with
                // itself yields 0.
                if (left.tid < right.tid)
                    l--;
                else if (left.tid > right.tid)
                    r--;

                return l > r ? 1 : (l == r ? 0 : -1);
            });
        }
		// Flag activity is refreshed only when an Add or Modify entry targets a collection point.
		if(focusPathGuide)
		{
			MapFlagManager.instance.UpdateFlagActiveStatus();
		}

        // The full panel refresh runs only when no held task was overwritten; the guild section
        // refreshes separately when a guild task changed.
        NewTask panel = UIManager.instance.getPanel("UI/Prefab/Task/NewTaskPanel") as NewTask;
        if (panel != null)
        {
            if (canDoTask)
            {
                panel.UpdateView(true);
            }
        }

        if (panel != null)
        {
            if (updataBangHui)
            {
                panel.updateBangHuiTask(false);
            }
        }

		EventManager.instance.DispatchEvent(EventManager.instance, ConstInterface.UPDATE_TASK_LIST);

		// The shortcut info is activated for every Delete, All and Modify reply, and for an Add
		// reply that brought a main, guild or offer task or auto-activated a SubTask.
		if(type == Global.DataUpdate.Delete
			||type == Global.DataUpdate.All
			||type == Global.DataUpdate.Modify
			||isRhingTask
			||updataBangHui
			||hasOfferTask
			||isActiveType)
		{
			EventManager.instance.DispatchEvent(EventManager.instance, ConstInterface.ACTIVE_SHOURTCUT_INFO, false);
		}

		EventManager.instance.DispatchEvent(RewardManager.instance, ConstInterface.VITALITY_SHOW_RED);

		if(hasOfferTask)
		{
			Facade.Instance.SendNotification("OFFER_TASK_STATUS_CHANGE");
		}

        TaskRedPointLogic.UpdateTaskRedPoint();
    }

    public bool IsHaveBangHuiRed()
    {
        // True whenever the finished count differs from the allowed count, so 3 of 10 gives true;
        // false when they match or no reply has arrived.
        if (mDailyTaskInfoResp == null)
        {
            return false;
        }
        int cnt = 0;
        if (cnt > 0 || mDailyTaskInfoResp.finish_times != mDailyTaskInfoResp.max_times)
        {
            return true;
        }

        return false;
    }

    public bool IsHaveTaskReward(int type = 1)
    {
        // Only TaskList is searched, so the guild task is never counted here.
        List<NetProtocol.TaskInfo> taskInfo = TaskManager.instance.FindTaskFromType(type);
        if (taskInfo != null && taskInfo.Count > 0)
        {
            for (int i = 0; i < taskInfo.Count; i++)
            {
                if (taskInfo[i].status == (int)TaskState.REWARD)
                {
                    return true;
                }
            }
        }
        return false;
    }


    public bool IsHaveDayReward()
    {
        // False while no liveness data is stored; otherwise true as soon as one reward entry has
        // status Reward.
        if (playerLivenessDataResp == null)
        {
            return false;
        }

        foreach (NetProtocol.PlayerLivenessRewardInfo data in playerLivenessDataResp.reward_infos)
        {
            if (data.status == (int)Global.OpenActivitysStatus.Reward)
                return true; ;
        }
        return false;
    }

    public bool IsShowRedPoint()
    {
        // Task types 1, 2 and 4 are checked for a ready task first, and the guild daily count is
        // consulted only when none is found.
        bool RedTask = IsHaveTaskReward(1) || IsHaveTaskReward(2) || IsHaveTaskReward(4);
        if (!RedTask)
        {
            RedTask = TaskManager.instance.IsHaveBangHuiRed();
        }
        return RedTask;
    }

    public NetProtocol.TaskInfo FindValidMainInfoTask()
    {
        // Returns the first MainLine task, or else the first task of TaskList when it is MainLine,
        // otherwise null.
        NetProtocol.TaskInfo mainInfo = TaskManager.instance.FindMainTask();

        if (mainInfo != null)
            return mainInfo;

        NetProtocol.TaskInfo firstInfo = TaskManager.instance.FindFromTaskList();

        if (firstInfo != null && firstInfo.type == (byte)TaskType.MainLine)
        {
            return firstInfo;
        }
        return null;
    }
    /// <summary>
    /// 获取剩余的悬赏任务
    /// </summary>
    /// <returns></returns>
    public NetProtocol.TaskInfo getOfferTask()
    {
        // First offer task in sorted TaskList order, or null when none is held.
        List<NetProtocol.TaskInfo> taskInfos = FindTaskFromType((int)TaskType.TASK_TYPE_OFFER);

        if (taskInfos != null && taskInfos.Count > 0)
        {
            return taskInfos[0];
        }
        return null;
    }

    public NetProtocol.TaskInfo FindValidTaskFromMain()
    {
        // Gives the same result as FindValidMainInfoTask.
        NetProtocol.TaskInfo mainInfo = TaskManager.instance.FindMainTask();

        if (mainInfo != null)
        {
           return mainInfo;
        }

        NetProtocol.TaskInfo firstInfo = TaskManager.instance.FindFromTaskList();

        if (firstInfo != null && firstInfo.type == (byte)TaskType.MainLine)
        {
            mainInfo = firstInfo;
        }

        return mainInfo;
    }
    /// <summary>
    /// 获取任务列表中第一个任务
    /// </summary>
    /// <returns></returns>
    NetProtocol.TaskInfo FindFromTaskList()
    {
        if (TaskList.Count == 0)
        {
            return null;
        }
        return TaskList[0];
    }
    /// <summary>
    /// 获取任务列表中可以提交的任务
    /// </summary>
    public NetProtocol.TaskInfo GetCompleteTask()
    {
        // First ready task in TaskList order, so a ready MainLine task is found before any other;
        // the guild task is not searched.
        foreach (NetProtocol.TaskInfo info in TaskList)
        {
            if (info.status == (int)TaskState.REWARD)
            {
                return info;
            }
        }

        return null;
    }

    public Config.Taskcfg GetActiveTaskDetail()
    {
        // Chains ActiveTaskID through getTaskInfo to the config row; null when the id is 0.
        if (ActiveTaskID == 0)
            return null;
        NetProtocol.TaskInfo find = TaskManager.instance.getTaskInfo(TaskManager.instance.ActiveTaskID);
        // Returns null if the active id is not found in the lists.
        if (find == null)
            return null;
        return TaskManager.instance.GetTaskDetail(find.tid);
    }

    public Config.Taskcfg GetTaskDetail(int taskID)
    {
		// Linear search of the task table on every call, null when no row matches; the long
		// overload compares the same way.
		return Tasktpl.data.Find(e => e.id == taskID);
    }

    public Config.Taskcfg GetTaskDetail(long taskID)
    {
        return Tasktpl.data.Find(e => e.id == taskID);
    }

    public Config.MonData GetTaskTargetMonsterData()
    {
        // Monster data for the active task's first target: the monster itself, the monster from a
        // group's target data, or the monster tied to a drop item on the current map; null for
        // other target types or with no task found.
        Config.MonData monData = null;
        NetProtocol.TaskInfo info = TaskManager.instance.getTaskInfo((int)ActiveTaskID);
        if (info == null)
        {
            return monData;
        }
        Config.Taskcfg taskTpl = TaskManager.instance.GetTaskDetail(info.tid);
        int type = taskTpl.target[0].type;
        if (type == (int)TaskTargetType.Monster)
        {
            monData = MonsterManager.instance.getMonsterByMonID(taskTpl.target[0].id);
        }

        if (type == (int)TaskTargetType.MonGroup)
        {
            TaskTargetData targetData = TaskManager.instance.GetTaskTargetData(taskTpl.target[0]);
            monData = MonsterManager.instance.getMonsterByMonID(targetData.targetID);
        }
        else if (type == (int)TaskTargetType.Dropitem)
        {
            monData = MapSceneManager.instance.GetDropItemMonster(taskTpl.target[0].id,MapSceneManager.curMapID);
        }

        return monData;
    }

    internal NetProtocol.TaskInfo getTaskInfo(long taskID)
    {
        // Regular tasks are checked first and the guild task second, so every id lookup in this
        // manager also finds the guild task.
        if (taskDataDict.ContainsKey(taskID))
        {
            return taskDataDict[taskID];
        }
        else if (mBangHuiTaskInfo != null && mBangHuiTaskInfo.id == taskID)
        {
            return mBangHuiTaskInfo;
        }
        return null;
    }

    public TaskTargetData GetTaskTargetData(TaskTarget info)
    {
        // Builds a new TaskTargetData on each call; nothing is cached.
        return new TaskTargetData(info);
    }

    internal bool IsTaskAutoAttck()
    {
        // True only while the active task is in progress and its first config target is Monster,
        // MonGroup or Dropitem.
        if (ActiveTaskID == 0)
        {
            return false;
        }
        if (ActiveTaskInfo == null || ActiveTaskInfo.status != (int)TaskState.INPROGRESS)
        {
            return false;
        }
        Config.Taskcfg taskTpl = TaskManager.instance.GetTaskDetail(ActiveTaskInfo.tid);

        int type = taskTpl.target[0].type;
        return type == (int)TaskTargetType.Monster || type == (int)TaskTargetType.MonGroup || type == (int)TaskTargetType.Dropitem;
    }

    public void CheckToRewardTask()
    {
        // When the active task is ready, dispatches the reward guide event that this manager
        // handles in OnReqGuideRewardTask; a missing task info sends an error log instead.
        if (ActiveTaskID == 0)
        {
            return;
        }
        if (ActiveTaskInfo == null)
        {
            ErrorLogManager.instance.SendErrorLog("----task manager----CheckToRewardTask-------ActiveTaskInfo==null---------");
            return;
        }
        if (ActiveTaskInfo.status != (int)TaskState.REWARD)
        {
            return;
        }
        EventManager.instance.DispatchEvent(PathGuideManager.instance, PathGuideManager.GUIDE_REWARD_TASK, ActiveTaskInfo.id);
    }


    public List<NetProtocol.TaskInfo> GetTaskInfoByNpc(int sceneID, int npcDocID)
    {
        // Lists tasks tied to the given NPC and scene: acceptable tasks by accept NPC (auto
        // acceptance skipped), in-progress tasks by accept NPC when accepted by NPC or else by
        // delivery NPC when delivered by NPC, and ready tasks by delivery NPC (auto delivery
        // skipped). Entries without a config row are logged and skipped.
        List<NetProtocol.TaskInfo> decideTaskInfos = new List<NetProtocol.TaskInfo>();
        if (TaskList != null && TaskList.Count > 0)
        {
            for (int i = 0, count = TaskList.Count; i < count; i++)
            {
                NetProtocol.TaskInfo info = TaskList[i];
                Config.Taskcfg cfg = GetTaskDetail(info.tid);
                if (cfg == null || info == null)
                {
                    DaltaVo.LogError("Can not find task info or task cfg sceneID == [" + sceneID + "]npcID == [" + npcDocID + "]");
                    continue;
                }

                switch (info.status)
                {
                    case (int)TaskState.UNDO: //如果没接到任务
                        if (cfg.accessWay == "auto")
                            continue;
                        if (cfg.accessTarget.npcId == npcDocID && cfg.accessTarget.sceneId == sceneID)
                        {
                            decideTaskInfos.Add(info);
                        }
                        break;
                    case (int)TaskState.INPROGRESS:

                        if (cfg.accessWay == "npc")
                        {
                            if (cfg.accessTarget.npcId == npcDocID && cfg.accessTarget.sceneId == sceneID)
                            {
                                decideTaskInfos.Add(info); //add accept NPC
                            }
                        }
                        else if (cfg.deliveryWay == "npc")
                        {
                            if (cfg.deliveryTarget.npcId == npcDocID && cfg.deliveryTarget.sceneId == sceneID)
                            {
                                decideTaskInfos.Add(info);
                            }
                        }
                        break;
                    case (int)TaskState.REWARD:
                        if (cfg.deliveryWay == "auto")
                            continue;
                        if (cfg.deliveryTarget.npcId == npcDocID && cfg.deliveryTarget.sceneId == sceneID)
                        {
                            decideTaskInfos.Add(info);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        return decideTaskInfos;
    }

    public bool IsInTask()
    {
        // Any positive id counts as being in a task.
        return ActiveTaskID > 0;
    }
	/// <summary>
	/// 根据id获取到押送信息
	/// </summary>
	/// <param name="id">押送id</param>
	/// <returns>表格数据</returns>
	public CfgSingleEscort GetSingleEscortCfg(int id)
	{
		// Searches every escort row, Daily or not, and gives null when the id is absent.
		return singleEscortTbl.data.Find(e => e.id == id);
	}

	public string GetTaskTargetInfo(Taskcfg cfg, NetProtocol.TaskInfo curTaskInfo)
	{
		// Formats the config's target description with the progress text behind
		// ColorConst.colorString05, taking the first target's srcnum as done and destnum as
		// needed, such as 2 and 5.
		return OTManager.instance.Format(cfg.taskTargetDesc, ColorConst.colorString05+GetTaskProcess(curTaskInfo.target[0].srcnum, curTaskInfo.target[0].destnum));
	}
	/// <summary>
	/// 添加默认颜色
	/// </summary>
	/// <param name="text"></param>
	/// <returns></returns>
	private string FillDefaultColor(string text)
	{
		// The closing [-] tag ends the color, so only this text takes the access color.
		return TASK_STATE_ACCESS_COLOR + text + "[-]";
	}

    private string FillTargetColor(string target)
    {
        return "[33df2a]" + target + "[-]";
    }

    private string FillProcessColor(string process)
    {
        return process;
    }

    public string GetTextColor(byte status)
    {
        // In progress uses the access color, locked the can't-access color, ready the finish color
        // and acceptable the none color; any other status gives an empty string.
        switch (status)
        {
            case (int)TaskState.INPROGRESS:
                return TASK_STATE_ACCESS_COLOR;
            case (int)TaskState.LOCKED:
                return TASK_STATE_CANT_ACCESS_COLOR;
            case (int)TaskState.REWARD:
                return TASK_STATE_FINISH_COLOR;
            case (int)TaskState.UNDO:
                return TASK_STATE_NONE_COLOR;
            default:
                return string.Empty;
        }
    }

    private string GetTaskProcess(int curNum, int destNum)
    {
        // Fills the task_target_process text with the current and target counts; FillProcessColor
        // hands it back unchanged.
        return FillProcessColor(OTManager.Get("task_target_process", curNum.ToString(), destNum.ToString()));
    }

    private string GetDonateWay(int way)
    {
        // The number is cast to DonateTaskWay, and values outside 1 to 3 give an empty string.
        return GetDonateWay((DonateTaskWay)way);
    }
    private string GetDonateWay(DonateTaskWay way)//捐赠方式
    {
        string method = string.Empty;
        switch (way)
        {
            case DonateTaskWay.Material:
                method = "黑铁";
                break;
            case DonateTaskWay.Gold:
                method = "钻石";
                break;
            case DonateTaskWay.Coin:
                method = "金币";
                break;
        }
        return method;
    }

}
