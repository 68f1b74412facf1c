/*
 * Drives the task panels from PureMVC notifications. HandleNotification routes each name in
 * ListNotificationInterests to a handler that opens, closes or refreshes a panel through
 * UIManager. The panel properties cache nothing: each access asks UIManager, and a null result
 * stands for a panel that is not open. One-key reward totals go into a queue that QueueRender
 * drains one tip at a time through delayed callbacks. lastShowPart remembers the last non-empty
 * part shown, so OnShowPanel can skip reopening the same part.
 */
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class TaskMediator : Mediator
{
    /// <summary>
    /// Holds one reward amount to show as a tip; type 0 is filled from all_exp and type 1 from
    /// all_bind_coin.
    /// </summary>
    private class ValueData
    {
        public int type;
        public int value;
        public string Output()
        {
            // Type 0 gets the first label and any other value falls to the default label; both
            // strings begin with NGUI bold and color markup.
            switch (type)
            {
                case 0:
                    return "[b][F8B500]经验:" + value;
                default:
                    return "[b][F8B500]绑定金币:" + value;
            }
        }
    }

    public static string NAME = "TaskMediator";
    /// <summary>
    /// The as cast yields null when the panel is missing or of another type, and callers use null
    /// as the panel not being shown.
    /// </summary>
    private NewTask _UI
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Task/NewTaskPanel") as NewTask;
        }
    }

    private DailyTaskView _DailyTaskView
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Task/DailyTaskPanel") as DailyTaskView;
        }
    }

    private OfferTaskView _OfferTaskView
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Task/OfferTask") as OfferTaskView;
        }
    }

    public TaskMediator(object data) : base(TaskMediator.NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        // Every name here needs a matching case in HandleNotification, and a name left out of this
        // list never reaches it.
        return new List<string>
		{
			"SHOW_TASK_PANEL",
            "SHOW_TASK_DIALOG",
            "SHOW_TASK_DIALOG_TRANSFER",
            "CLICK_TASK_ITEM",
            "SHOW_DAILY_TASK_PANEL",
            "UPDATE_DAILY_PANEL",
            "ONE_KEY_REWARD", 
            "OFFER_TASK_STATUS_CHANGE"
		};
    }

    Queue<ValueData> queue;
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_TASK_PANEL":
                OnShowPanel((string)notification.Body); break;
            case "SHOW_TASK_DIALOG":
                OnShowDialogPanel((TaskInfo)notification.Body); break;
            case "SHOW_TASK_DIALOG_TRANSFER":
                OnShowDialogPanel((TaskInfo)notification.Body, true); break;
            case "CLICK_TASK_ITEM":/* 点击任务列表条目*/ break;
            case "SHOW_DAILY_TASK_PANEL":
                OnShowDailyTaskPanel();
                break;
            case "UPDATE_DAILY_PANEL":
                OnUpdateDailyTaskPanel();
                break;

            case "ONE_KEY_REWARD":
                OnOneKeyReward((TaskOneKeyRewardResp)notification.Body);
                break;

            case "OFFER_TASK_STATUS_CHANGE":
                OnOfferTaskChange();
                break;
        }

    }

    private void OnOfferTaskChange()
    {
        if (null != _OfferTaskView)
        {
            _OfferTaskView.setInfo();
        }
    }

    /// <summary>
    /// Only non-zero totals are queued, exp first, so a response with both totals at zero queues
    /// nothing and QueueRender returns at once.
    /// </summary>
    private void OnOneKeyReward(TaskOneKeyRewardResp taskOneKeyRewardResp)
    {
        if (queue == null)
            queue = new Queue<ValueData>();

        ValueData valueData = null;
        if (taskOneKeyRewardResp.all_exp != 0)
        {
            valueData = new ValueData();
            valueData.type = 0;
            valueData.value = taskOneKeyRewardResp.all_exp;
            queue.Enqueue(valueData);
        }
        if (taskOneKeyRewardResp.all_bind_coin != 0)
        {
            valueData = new ValueData();
            valueData.type = 1;
            valueData.value = taskOneKeyRewardResp.all_bind_coin;
            queue.Enqueue(valueData);
        }

        QueueRender();
    }

    /// <summary>
    /// Shows one queued tip, then schedules itself again through a DelayRun of 1f that removes
    /// itself from the tick list after running; the chain stops when the queue is empty. With exp
    /// and coin both queued, the exp tip shows now, the coin tip one delay later, and the third
    /// call returns.
    /// </summary>
    void QueueRender()
    {
        if (queue.Count == 0)
            return;

        ValueData data = queue.Dequeue();
        GameObject go = Pool.Get("UI/Prefab/Common/ValueTips", Scene.Instance.uiLayer);
        string strValue = data.Output();
        go.GetComponent<ValueTips>().SetData(strValue);
        DelayRun delay = new DelayRun(1f, delegate(DelayRun run)
        {
            QueueRender();
            ZALMERIOBaseEngine.RemoveTickObject(run);
        },false);
        ZALMERIOBaseEngine.AddTickObject(delay);
    }

    private void OnUpdateDailyTaskPanel()
    {
        if (_DailyTaskView)
        {
            _DailyTaskView.UpdatePanel();
        }
    }

    /// <summary>
    /// Works as a toggle: it closes the daily panel when it is open and opens it otherwise.
    /// </summary>
    private void OnShowDailyTaskPanel()
    {
        if (_DailyTaskView)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Task/DailyTaskPanel", true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Task/DailyTaskPanel", true, string.Empty, 0, null, 100, false);
        }
    }

    private void OnShowDialogPanel(TaskInfo taskInfo,bool isTransferComfirm=false)
    {
        if (taskInfo == null)
        {
            return;
        }
        if (taskInfo.type == Config.ConfigGroup.TASK_TYPE_OFFER)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Task/OfferTask", true, string.Empty, 0, null, 100, false);
        }else{
	        Config.Taskcfg task = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
            // Only the first target decides which panel opens, so the task config must have at
            // least one target.
            Config.TaskTarget taskTarget = task.target[0];
            // An NPC target still in progress opens the talk panel. Every other case opens the
            // dialog panel after clearing isWaitingServerResponse. Both paths set ActiveTaskID
            // first.
            if (taskTarget.type == (int)TaskTargetType.Npc && taskInfo.status == (int)TaskManager.TaskState.INPROGRESS)
            {
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = taskInfo.id;
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Task/TaskTalkPanel", true, string.Empty, 0, null, 100, false);
            }
            else
            {
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = taskInfo.id;
                ManagerTemplate<TaskManager>.instance.isWaitingServerResponse = false;
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Task/TaskDialogPanel", true, string.Empty, 0, null, 100, false);
            }
        }
    }

    private void OnShowPanel(string p)
    {
        // Null is treated as the empty part, which toggles the panel.
        if (p == null)
            p = string.Empty;
        // An empty part closes an open panel. Otherwise the panel is shown when the part differs
        // from lastShowPart or the panel is closed. Part "A" with lastShowPart "A" and the panel
        // open does nothing. An empty part with the panel closed opens it and leaves lastShowPart
        // unchanged.
        if (p == string.Empty && ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Task/NewTaskPanel") != null)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Task/NewTaskPanel", true);
        }
        else
        {
            if (p != this.lastShowPart || ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Task/NewTaskPanel") == null)
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Task/NewTaskPanel", true, p, 0, null, 100, false);
            }
            if (p!=string.Empty) {
                lastShowPart = p;
            }
        }
        _ShineDaily();
    }

    private string lastShowPart = null;

    private void _ShineDaily(params object[] args)
    {
        if (_UI != null)
        {
        }
    }

    public override void OnRegister()
    {
        // OnRemove must remove both listeners with the same targets and event names.
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_TASK_LIST", new EventListener(this.OnUpdateTaskList),false,false);
        EventManager.instance.AddEventListener(ManagerTemplate<RewardManager>.instance, "VITALITY_SHOW_RED", new EventListener(this._ShineDaily), false,false);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_TASK_LIST", new EventListener(this.OnUpdateTaskList));
        EventManager.instance.RemoveEventListener(ManagerTemplate<RewardManager>.instance, "VITALITY_SHOW_RED", new EventListener(this._ShineDaily));
    }

    private void OnUpdateTaskList(params object[] args)
    {
    }
}
