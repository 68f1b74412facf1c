using UnityEngine;
using System;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using PrireLin;

public class TaskTalkView : Panel
{
    public UILabel content;
    public TextureAssetLoader imgNpcHalf;
    public UILabel txtNpcName;
    public UISprite imgMask;
    private TaskInfo info;
    private int curIndex = 1;
    private Taskcfg taskCfg;
    private TaskTarget taskTarget;
    private NpcTemplate _curNpc;
    private bool mIsErrorNpcInfo = false;
    #region BaseLoop
    protected override void _Awake()
    {
        // Raises the depth of the panel's widgets by the layer plus 200 so they draw over widgets
        // of lower depth.
        NGUITools.AdjustDepth(gameObject, gameObject.layer + 200);
    }

    protected override void _Init()
    {
        mIsErrorNpcInfo = false;

        EventManager.instance.AddEventListener(EventManager.instance, EventName.SCENE_ENTERED, _OnEnteredScene);

        // Kept paired with the removal in _OnDisable so that each open of the panel adds one
        // handler.
        Pool.GetComponent<UIEventListener>(imgMask).onClick += _OnClickBtn;
        info = ManagerTemplate<TaskManager>.instance.ActiveTaskInfo;
        if (info != null)
        {
            curIndex = 1;
            taskCfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(info.tid);
            // Only the first target is used: its id names the NPC and its dest keys the talk
            // lines.
            taskTarget = taskCfg.target[0];
            UpdateTaskInfo();
        }
        else
        {
            this.mIsErrorNpcInfo = true;
        }

        if (this.mIsErrorNpcInfo == true)
        {
            Debug.LogWarning("TaskDialogView Auto close panel");
            // The error path still shows the panel and schedules ClosePanel through
            // DelayCallManager instead of closing at once.
            DelayCallManager.Instance().AddDelay((object msg) =>
            {
                this.ClosePanel();
            }, null, 1, true, false, true);
            return;
        }
        else
        {
            if (TaskShortcutInfo.Instance() != null)
            {
                // Tells the task shortcut list to select this task's type.
                TaskShortcutInfo.Instance().OnUpdateSelectTaskType(taskCfg.type, true);
            }
        }
    }

    protected override void _OnDisable()
    {
        Pool.GetComponent<UIEventListener>(imgMask).onClick -= _OnClickBtn;

        EventManager.instance.RemoveEventListener(EventManager.instance, EventName.SCENE_ENTERED, _OnEnteredScene);
    }

    void _OnEnteredScene(params object[] args)
    {
        ClosePanel();
    }

    protected override void _AutoDo()
    {
        // Auto mode advances the dialog the same way a click does, but without ReRunAutoTask.
        base._AutoDo();
        StartNextLoop();
    }
    #endregion


    void UpdateTaskInfo()
    {
        _UpdateNpc();
        UpdateContent();
        curIndex++;
    }

    void _UpdateNpc()
    {
        _curNpc = ManagerTemplate<NpcManager>.instance.getNpcData(taskTarget.id);
        if (_curNpc != null)
        {
            txtNpcName.text = _curNpc.npcName;
            imgNpcHalf.SetAsset(_curNpc.npcHalfPhoto);
            // Being out of range only sets the error flag; the name and portrait are still set.
            if (ManagerTemplate<TaskManager>.instance.CheckNpcToPlayerDistance(_curNpc.npcDocId) == false)
            {
                this.mIsErrorNpcInfo = true;
            }
        }
    }

    void UpdateContent()
    {
        TaskTalkData dat = ManagerTemplate<TaskManager>.instance.GetTalkData(taskTarget.dest, curIndex);
        if (dat == null)
        {
            JZLog.LogError("no talk data:" + taskTarget.dest + "," + curIndex, string.Empty);
            return;
        }
        // A '#' in talk text marks a line break.
        string textReplace = dat.content.Replace("#", "\n");
        content.text = textReplace;
    }

    void StartNextLoop()
    {
        TaskTalkData dat = ManagerTemplate<TaskManager>.instance.GetTalkData(taskTarget.dest, curIndex);
        if (dat == null)
        {
            Facade.Instance.SendNotification(TaskCommand.NAME, taskTarget, "TALK_FINISH");


            ManagerTemplate<TaskManager>.instance.isWaitingServerResponse = true;
            _DelayClose();
            ClosePanel();
        }
        else
        {
            UpdateTaskInfo();
        }
    }

    void _OnClickBtn(GameObject go)
    {
        StartNextLoop();
        ReRunAutoTask();
    }




    public void _DelayClose()
    {
        // The flag set true in StartNextLoop is cleared two seconds later. The DelayRun is
        // registered with ZALMERIOBaseEngine rather than run as a coroutine on this panel, and it
        // removes itself from the tick list before clearing.
        DelayRun dr = new DelayRun(2.0f, (e) =>
        {
            ZALMERIOBaseEngine.RemoveTickObject(e);
            ManagerTemplate<TaskManager>.instance.isWaitingServerResponse = false;
        });

        ZALMERIOBaseEngine.AddTickObject(dr);
    }

    public void ClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }
}
