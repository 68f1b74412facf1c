/*
 * Recomputes the task red points. Main, sub, liveness and BangHui tasks each update their own
 * point and return its state, and UpdateTaskRedPoint dispatches the OR of all four as the
 * UPDATE_OUT_REDPOINT event. Each check reads task lists or responses held by TaskManager.
 */
using NetProtocol;
using System.Collections.Generic;

public class TaskRedPointLogic
{
    public static void UpdateTaskRedPoint()
    {
        // All four results go into locals before they are combined, so every point is refreshed
        // even when an earlier one is already true. A single || chain would skip the later
        // updates.
        bool mainTaskRP = UpdateMainTaskRedPoint();
        bool subTaskRP = UpdateSubTaskRedPoint();
        bool livenessTask = UpdateLivenessTask();
        bool bangHuiTask = UpdateBangHuiTaskRedpoint();
        bool isShow = mainTaskRP || subTaskRP || livenessTask;
        isShow = isShow || bangHuiTask;

        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "UPDATE_OUT_REDPOINT", isShow);
    
    }
    public static bool UpdateMainTaskRedPoint()
    {
        // Main tasks are those whose type equals TaskType.Main (1).
        List<TaskInfo> taskList = ManagerTemplate<TaskManager>.instance.TaskList.FindAll(e => e.type == (int)TaskType.Main);

        bool bRedPointLog = false;
        for (int i = 0; i < taskList.Count; i++)
        {
            TaskInfo taskInfo = taskList[i];
            Config.Taskcfg cfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
            if (taskInfo.status == (int)TaskStatusType.DONE)
            {
                bRedPointLog = true;
                break;
            }
        }
        bRedPointLog = false;
        if (bRedPointLog)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_MAIN, true);
            return true;
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_MAIN, false);
            return false;
        }
    }

    public static bool UpdateSubTaskRedPoint()
    {
        //支线检测
        List<TaskInfo> taskList = ManagerTemplate<TaskManager>.instance.TaskList.FindAll(e => e.type == (int)TaskType.Sub);
        // With no sub tasks the point is cleared at once.
        if (taskList.Count == 0)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_SUB, false);
            return false;
        }
        //文字说明：待接取或者正在进行中---"可接取"红点
        bool bAcceptedRedPointLog = false;//可接取
        bool bDoneRedPointLog = false; //已完成
        for (int i = 0; i < taskList.Count; i++)
        {
            TaskInfo taskInfo = taskList[i];
            Config.Taskcfg cfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
            // The flags depend on list order: FINISHED clears a pending flag set by an earlier
            // CREATE or INIT but not the done flag. So [INIT, FINISHED] lights only if another
            // task is DONE, while [FINISHED, INIT] lights.
            switch ((TaskStatusType)taskInfo.status)
            {
                case TaskStatusType.CREATE:
                    bAcceptedRedPointLog = true;
                    break;
                case TaskStatusType.INIT:
                    bAcceptedRedPointLog = true;
                    break;
                case TaskStatusType.DONE:
                    bDoneRedPointLog = true;
                    break;
                case TaskStatusType.FINISHED:
                    bAcceptedRedPointLog = false;
                    break;
                default:
                    break;
            }

        }
        if (bAcceptedRedPointLog || bDoneRedPointLog)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_SUB, true);
            return true;
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_SUB, false);
            return false;
        }
    }

    public static bool UpdateLivenessTask()
    {
        // Returns false without changing the liveness point when the function is closed or no data
        // has arrived.
        if (!ManagerTemplate<PlayerManager>.instance.isOpenUI(FunctionManager.FM_LIVENESS))
        {
            return false;
        }
        PlayerLivenessDataResp livenessData = ManagerTemplate<TaskManager>.instance.playerLivenessDataResp;
        if (livenessData == null)
            return false;
        int cantUpdata = (int)PlayerLivenessRewardInfoStatus.STATUS_CANT_UPDATA;
        int canUpdata = (int)PlayerLivenessRewardInfoStatus.STATUS_CAN_UPDATA;
        bool livenessTask = false;
        // The response array is copied; a reward counts only when its config exists and passes
        // isOpenUI with cfg.lv.
        List<PlayerLivenessRewardInfo> canUplivenessDataList = new List<PlayerLivenessRewardInfo>(livenessData.reward_infos);
        for (int i = 0; i < canUplivenessDataList.Count; i++)
        {
            PlayerLivenessRewardInfo livenessRewardInfo = canUplivenessDataList[i];
            bool isCanUnLock = false;
            var cfg = ManagerTemplate<RewardManager>.instance.GetLivenessData(livenessRewardInfo.index);
            if (cfg != null)
            {
                isCanUnLock = ManagerTemplate<PlayerManager>.instance.isOpenUI(cfg.lv);
            }
            // Either status value qualifies, and the first unlocked match ends the scan.
            if (livenessRewardInfo.status == cantUpdata || livenessRewardInfo.status == canUpdata)
            {
                if (isCanUnLock)
                {
                    livenessTask = true;
                    break;
                }
            }
        }


        ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_RI, livenessTask);

        return livenessTask;
    }

    public static bool UpdateBangHuiTaskRedpoint()
    {
        // 帮会任务
        bool ifTask = false;
        var response = ManagerTemplate<TaskManager>.instance.GetBangHuiTaskData();
        // With no data, ifTask stays false and the point is cleared.
        if (response == null)
        {
        }
        else
        {
            var info = ManagerTemplate<TaskManager>.instance.getBangHuiTaskInfo();
            // Lit only while finish_times is below max_times (e.g. 3 of 5 can light, 5 of 5
            // cannot), and only when the task info exists with status CREATE or DONE.
            if (response.finish_times < response.max_times && info != null)
            {
                if (info.status == (int)TaskStatusType.CREATE || info.status == (int)TaskStatusType.DONE)
                {
                    ifTask = true;
                }
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(FunctionManager.UNIT_REDPOINT_TASK_TAOFA, ifTask);
        return ifTask;
    }


    #region 任务状态


    //1主线任务  4支线任务
    public enum TaskType
    {
        Main = 1,
        Sub = 4
    }


    #endregion 任务状态
}
