/*
 * Shows a dialog for the task TaskManager marks as active. It loads that task's config, fills in
 * the NPC name and half portrait, the description, the reward list and a button label chosen by
 * task status. On click it sends an accept, reward or continue action and then closes itself
 * through UIManager. _Init drives everything. When there is no active task, or the NPC found is
 * outside the distance checked in _UpdateNpc, mIsErrorNpcInfo is set and the panel schedules its
 * own close instead of updating the shortcut panel's selected task type.
 */
using System;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TaskDialogView : Panel
{
    public UILabel txtTaskContent;
    public UILabel txtTaskTarget;

    public UILabel txtNpcName;
    public TextureAssetLoader imgNpcHalf;

    public UIButton btn;
    public UILabel btnText;

    public PoolViewItem poolViewItem;

    private NetProtocol.TaskInfo info;
    private Config.Taskcfg taskCfg;
    private Config.TaskTarget taskTarget;

    private Config.NpcTemplate _curNpc;

    /// <summary>
    /// Set when the dialog cannot be shown correctly: either no active task in _Init, or the NPC
    /// lies outside the distance checked in _UpdateNpc. _Init reads it after UpdateTaskInfo to
    /// decide whether to auto-close.
    /// </summary>
    private bool mIsErrorNpcInfo = false;

    public GameObject TalkBG;

    protected override void _Init()
    {
        mIsErrorNpcInfo = false;

        Pool.GetComponent<UIEventListener>(btn).onClick = OnBtnClick;

        info = ManagerTemplate<TaskManager>.instance.ActiveTaskInfo;

        if (info != null)
        {
            taskCfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(info.tid);
            taskTarget = taskCfg.target[0];

            // Kept hidden while the fields are filled in; UpdateTaskInfo turns it back on as its
            // last step.
            TalkBG.SetActive(false);

            UpdateTaskInfo();
        }
        else
        {
            mIsErrorNpcInfo = true;
        }

        // Read after UpdateTaskInfo, so a failed distance check in _UpdateNpc also ends up here,
        // not only a missing active task.
        if (mIsErrorNpcInfo)
        {
            Debug.LogWarning("TaskDialogView Auto close panel");

            // The close is deferred through DelayCallManager instead of being called directly
            // inside _Init.
            DelayCallManager.Instance().AddDelay((e) =>
            {
                OnClickBtnClose();
            }, null, 1, true);
        }
        else if(TaskShortcutInfo.Instance() != null)
        {
            TaskShortcutInfo.Instance().OnUpdateSelectTaskType(taskCfg.type);
        }
    }

    private void OnBtnClick(GameObject go)
    {
        if (info == null) return;

        // Status picks the action: a task not yet accepted is accepted, one in progress continues
        // guidance, and one awaiting reward is claimed. Any other status just closes the dialog.
        switch (info.status)
        {
            case (int)TaskManager.TaskState.UNDO:
                OnAcceptClick();
                break;
            case (int)TaskManager.TaskState.INPROGRESS:
                OnContinueClick();
                break;
            case (int)TaskManager.TaskState.REWARD:
                OnAwardClick();
                break;
            default:
                Close();
                break;
        }
    }

    private void OnContinueClick()
    {
        // Raises USER_INPUT, asks PathGuideManager to continue guiding to this task, makes it the
        // active task and hides the shortcut info before closing.
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "USER_INPUT");
        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "GUIDE_CONTINUE_TASK", info.id);

        ManagerTemplate<TaskManager>.instance.ActiveTaskID = info.id;

        PrireLin.Managers.EventManager.instance.DispatchEvent(EventManager.instance, "ACTIVE_SHOURTCUT_INFO", false);

        Close();
    }

    private void OnAwardClick()
    {
        Facade.Instance.SendNotification(TaskCommand.NAME, info.id, "REWARD_TASK");
        Close();
    }

    private void OnAcceptClick()
    {
        Facade.Instance.SendNotification(TaskCommand.NAME, info.id, "ACCEPT_TASK");
        Close();
    }

    private void Close()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }

    private void UpdateTaskInfo()
    {
        _UpdateNpc();

        UpdateTaskDesc();

        UpdateAwardItems();

        RefreshButtons();

        TalkBG.SetActive(true);
    }

    private void _UpdateNpc()
    {
        // The reward stage shows the delivery NPC. Other stages show the access NPC, falling back
        // to the delivery NPC when the access one has no data. If both lookups return null, the
        // name and portrait keep their previous content.
        if (info.status == (int)TaskManager.TaskState.REWARD)
        {
            _curNpc = ManagerTemplate<NpcManager>.instance.getNpcData(taskCfg.deliveryTarget.npcId);
        }
        else
        {
            _curNpc = ManagerTemplate<NpcManager>.instance.getNpcData(taskCfg.accessTarget.npcId);
            if (_curNpc == null) _curNpc = ManagerTemplate<NpcManager>.instance.getNpcData(taskCfg.deliveryTarget.npcId);
        }

        if (_curNpc != null)
        {
            txtNpcName.text = _curNpc.npcName;
            imgNpcHalf.SetAsset(_curNpc.npcHalfPhoto);

            // Distance 5 is passed to CheckNpcToPlayerDistance; a false result only flags the
            // dialog for auto-close, while the fields stay filled.
            if (!ManagerTemplate<TaskManager>.instance.CheckNpcToPlayerDistance(_curNpc.npcDocId, 5))
            {
                mIsErrorNpcInfo = true;
                JZLog.LogError("Player and npc distance is too long , may be error !!");
            }
        }
    }

    private void RefreshButtons()
    {
        // The text comes from a localisation key built from the status, for example status 2 gives
        // "task_btn_status2". The trailing "[-]" ends NGUI colour markup.
        btnText.text = "" + OTManager.Get("task_btn_status" + info.status) + "[-]";
    }

    private void UpdateAwardItems()
    {
        TaskAwardItem taskAwardItem;
        // Only the first reward entry is shown. The sort moves experience currency ahead of other
        // currencies; List.Sort is unstable, so the order among the rest is not guaranteed.
        var reward = taskCfg.reward[0];
        var goldAwards = reward.data.currency;
        goldAwards.Sort((e, f) =>
        {
            if (e.currency == Config.ConfigGroup.PLAYER_CURRENCY_EXP) return -1;
            if (f.currency == Config.ConfigGroup.PLAYER_CURRENCY_EXP) return 1;
            return 0;
        });

        // Init runs before the Add calls. Entries are appended as currency, then goods passing
        // IsValidGoods, then guild rewards.
        poolViewItem.Init();
        goldAwards.ForEach(e =>
        {
            taskAwardItem = poolViewItem.Add<TaskAwardItem>();
            taskAwardItem.SetData(e);
            taskAwardItem.SetBackHei(false);
        });

        reward.data.goods.ForEach(e =>
        {
            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(e.gid)) return;

            taskAwardItem = poolViewItem.Add<TaskAwardItem>();
            taskAwardItem.SetData(e);
            taskAwardItem.SetBackHei(false);
        });

        reward.data.guild.ForEach(e =>
        {
            taskAwardItem = poolViewItem.Add<TaskAwardItem>();
            taskAwardItem.SetData(e);
            taskAwardItem.SetBackHei(false);
        });

        // Scaled to 0.8 before Reposition lays the entries out.
        poolViewItem.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        poolViewItem.Reposition(false);
    }

    private void UpdateTaskDesc()
    {
        switch (info.status)
        {
            case (int)TaskManager.TaskState.UNDO:
            case (int)TaskManager.TaskState.INPROGRESS:
                txtTaskContent.text = taskCfg.desc;
                break;
            case (int)TaskManager.TaskState.REWARD:
                txtTaskContent.text = taskCfg.descDone;
                break;
            default:
                txtTaskContent.text = taskCfg.desc;
                break;
        }
    }

    protected override void _AutoDo()
    {
        base._AutoDo();

        // Acts as a press of the main button, so the status-driven action runs.
        OnBtnClick(gameObject);
    }

    public void OnClickBtnClose()
    {
        Close();
    }
}
