/*
 * Fills one row of a task list from a NetProtocol.TaskInfo: name, icon, target text, reward icons
 * and an action button. SetInfo looks up the task config, then picks a layout. Main tasks get a
 * currency row plus a lower row of goods and guild rewards; other tasks get one shared row of at
 * most five entries. Reward slots are clones of nTempTaskAwardItem kept in the two list fields,
 * and unused slots are hidden. Both buttons start the playFun coroutine, which activates the task,
 * starts guidance and then either claims the reward or opens the task panel.
 */
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TaskItemInfo : MonoBehaviour
{
    public UISprite taskIcon;

    public UILabel taskName;

    public UILabel taskDesc;

    public UILabel taskTarget;

    public UIButton taskButton;
    public UIButton taskFinsiBt;

    public GameObject tipsPlace;

    public UILabel hasGoodsReward;

    public TaskAwardItem nTempTaskAwardItem;

    public UILabel taskButtonLabel;

    /// <summary>
    /// Slots for the single-row layout, and for the goods and guild row of the main-task layout.
    /// </summary>
    private List<TaskAwardItem> mTaskAwardItemList = new List<TaskAwardItem>();

    /// <summary>
    /// Currency slots, used only by the main-task layout.
    /// </summary>
    private List<TaskAwardItem> mTaskAwardItemList_exp = new List<TaskAwardItem>();

    public void SetInfo(NetProtocol.TaskInfo taskInfo)
    {
        var taskCfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);

        taskName.text = taskCfg.name;

        ManagerTemplate<AniResManager>.instance.SetFunctionIcon(taskIcon, taskCfg.taskIcon);
        var target = taskCfg.target[0];
        taskTarget.text = ManagerTemplate<TaskManager>.instance.GetTaskTargetInfo(taskCfg, taskInfo);

        // Branches on the runtime task type: InitAwardList_main builds two rows, InitAwardList
        // builds one.
        if (taskInfo.type == Config.ConfigGroup.TASK_TYPE_MAIN)
        {
            InitAwardList_main(taskCfg);
        }
        else
        {
            InitAwardList(taskCfg);
        }


        InitButton(taskInfo);
    }

    private void InitButton(NetProtocol.TaskInfo taskInfo)
    {
        // Re-enabled on every call because the FAILED case disables it and the same row can be
        // filled again.
        taskButton.isEnabled = true;

        switch (taskInfo.status)
        {
            case TaskStatus.ACCEPT:
                taskFinsiBt.gameObject.SetActive(false);
                taskButton.gameObject.SetActive(true);
                taskButtonLabel.text = "接受任务";
                break;
            case TaskStatus.DELIVERY:
                taskFinsiBt.gameObject.SetActive(false);
                taskButton.gameObject.SetActive(true);
                // The DELIVERY label comes from the localisation key for the first target's type,
                // for example type 3 gives "task_tareget_btn3". It falls back to a fixed label
                // when that lookup is null or empty.
                var targetTxt = OTManager.Get("task_tareget_btn" + taskInfo.target[0].type);
                if (string.IsNullOrEmpty(targetTxt)) targetTxt = "前往";

                taskButtonLabel.text = targetTxt;
                break;
            // DONE shows taskFinsiBt and hides taskButton.
            case TaskStatus.DONE:
                taskButtonLabel.text = "领取奖励";
                taskFinsiBt.gameObject.SetActive(true);
                taskButton.gameObject.SetActive(false);
                break;
            case TaskStatus.FAILED:
                taskFinsiBt.gameObject.SetActive(false);
                taskButton.gameObject.SetActive(true);

                taskButton.isEnabled = false;
                var taskCfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid);
                // FAILED leaves the button visible but disabled. Only the first access condition
                // is read. A "lv" condition shows its level, for example condVal1 "30" gives
                // "(30[-]" followed by fixed text; int.Parse throws on a non-numeric value.
                var cond = taskCfg.accessCond[0];
                if (cond.condKey == "lv")
                {
                    var lv = int.Parse(cond.condVal1);
                    taskButtonLabel.text = "(" + lv + "[-]级可接)";
                }
                else
                {
                    taskButtonLabel.text = "不可接";
                }

                break;
            default:
                taskFinsiBt.gameObject.SetActive(false);
                taskButton.gameObject.SetActive(true);
                JZLog.Log(taskInfo.status);
                break;
        }

        // Handlers are assigned with =, so each call replaces those from an earlier SetInfo. Both
        // buttons dispatch USER_INPUT, clear the fight target and start playFun for this task.
        Pool.GetComponent<UIEventListener>(taskFinsiBt).onClick = delegate(GameObject e)
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
            ManagerTemplate<FightManager>.instance.cleanCurTarget();
            StartCoroutine(playFun(taskInfo));
        };

        Pool.GetComponent<UIEventListener>(taskButton).onClick = delegate(GameObject e)
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
            ManagerTemplate<FightManager>.instance.cleanCurTarget();
            StartCoroutine(playFun(taskInfo));
        };
    }

    private IEnumerator playFun(NetProtocol.TaskInfo task)
    {
        // Waits two frames before doing anything.
        yield return 0;
        yield return 0;
        ManagerTemplate<TaskManager>.instance.RemoveTaskDelay();
        var cfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(task.tid);
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = task.id;
        ManagerTemplate<TaskManager>.instance.GuideToTask(task, false);

        // A task whose config delivery way is "panel" is claimed at once with REWARD_TASK; any
        // other delivery way opens the task panel.
        if (cfg.deliveryWay == "panel")
        {
            Facade.Instance.SendNotification(TaskCommand.NAME, task.id, "REWARD_TASK");
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_TASK_PANEL");
        }
    }

    private void InitAwardList(Config.Taskcfg taskCfg)
    {
        // count is shared by the three loops below, so currency, valid goods and guild rewards
        // fill slots in that order until five are used. For example, 3 currencies and 4 valid
        // goods fill slots 0–4 with all the currencies and the first 2 goods, and guild rewards
        // are skipped.
        var count = 0;
        TaskAwardItem taskAwardItem;
        var reward = taskCfg.reward[0];
        var goldAwards = reward.data.currency;
        if (taskDesc) taskDesc.text = taskCfg.desc;
        var pos = 150f;
        if (taskCfg.type == Config.ConfigGroup.TASK_TYPE_MAIN)
            pos = 220;
        // Fills mTaskAwardItemList with clones of the template, passing the x position and the
        // arguments 5 and 1.
        ManagerTemplate<UIManager>.instance.getCloneList(nTempTaskAwardItem, nTempTaskAwardItem.gameObject,
            new Vector3(pos, 0), 5, 1, mTaskAwardItemList);

        goldAwards.ForEach(e =>
        {
            if (count >= 5)
                return;

            taskAwardItem = mTaskAwardItemList[count];
            taskAwardItem.NumberPrefix = " ";
            taskAwardItem.tipsPos = tipsPlace;
            taskAwardItem.IsShowName = false;
            taskAwardItem.SetData(e);
            count++;
        });

        reward.data.goods.ForEach(e =>
        {
            if (count >= 5)
                return;

            // Invalid goods return before count++, so they take no slot.
            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(e.gid)) return;

            taskAwardItem = mTaskAwardItemList[count];
            taskAwardItem.NumberPrefix = " ";
            taskAwardItem.tipsPos = tipsPlace;
            taskAwardItem.IsShowName = false;
            taskAwardItem.SetData(e);

            count++;
        });

        reward.data.guild.ForEach(e =>
        {
            if (count >= 5)
                return;

            taskAwardItem = mTaskAwardItemList[count];
            taskAwardItem.NumberPrefix = " ";
            taskAwardItem.tipsPos = tipsPlace;
            taskAwardItem.IsShowName = false;
            taskAwardItem.SetData(e);

            count++;
        });

        // Slots with an index below count are shown and the rest hidden, which also hides
        // leftovers from a previous task with more rewards.
        for (var i = 0; i < mTaskAwardItemList.Count; i++)
        {
            mTaskAwardItemList[i].gameObject.SetActive(i < count);
        }
    }

    private void InitAwardList_main(Config.Taskcfg taskCfg)
    {
        TaskAwardItem taskAwardItem;
        var reward = taskCfg.reward[0];
        var goldAwards = reward.data.currency;
        if (taskDesc) taskDesc.text = taskCfg.desc;
        var pos = 150f;
        if (taskCfg.type == Config.ConfigGroup.TASK_TYPE_MAIN)
            pos = 160;

        // Count for the currency row only; goods and guild rewards use a separate count, so each
        // row holds up to five entries.
        var count_exp = 0;

        ManagerTemplate<UIManager>.instance.getCloneList(nTempTaskAwardItem, nTempTaskAwardItem.gameObject,
            new Vector3(pos, 0), 5, 1, mTaskAwardItemList_exp);

        mTaskAwardItemList_exp.ForEach(e => { e.isInMainTask = true; });

        goldAwards.ForEach(e =>
        {
            if (count_exp >= 5)
                return;

            taskAwardItem = mTaskAwardItemList_exp[count_exp];
            taskAwardItem.NumberPrefix = " ";
            taskAwardItem.tipsPos = tipsPlace;
            taskAwardItem.IsShowName = false;
            taskAwardItem.SetData(e);
            count_exp++;
        });

        int i;
        for (i = 0; i < mTaskAwardItemList_exp.Count; i++)
        {
            mTaskAwardItemList_exp[i].gameObject.SetActive(i < count_exp);
        }

        var count = 0;

        pos = 220;

        var clonedList = ManagerTemplate<UIManager>.instance.getCloneList(nTempTaskAwardItem,
            nTempTaskAwardItem.gameObject,
            new Vector3(pos, 0), 5, 1, mTaskAwardItemList);

        // isInMainTask is set on every slot of both lists, not only on the ones filled below.
        mTaskAwardItemList.ForEach(e => { e.isInMainTask = true; });

        // Only the entries returned by getCloneList have their number text cleared and are moved
        // 27 to the right.
        for (var j = 0; j < clonedList.Count; j++)
        {
            clonedList[j].TxtNumber.text = string.Empty;
            clonedList[j].transform.localPosition += new Vector3(27, 0);
        }

        reward.data.goods.ForEach(e =>
        {
            if (count >= 5)
                return;

            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(e.gid)) return;

            // Goods and guild slots keep their x but are pinned to y -110, below the currency row.
            taskAwardItem = mTaskAwardItemList[count];
            taskAwardItem.transform.localPosition = new Vector3(taskAwardItem.transform.localPosition.x, -110,
                taskAwardItem.transform.localPosition.z);

            taskAwardItem.NumberPrefix = " ";
            taskAwardItem.tipsPos = tipsPlace;
            taskAwardItem.IsShowName = false;
            taskAwardItem.SetData(e);

            count++;
        });

        reward.data.guild.ForEach(e =>
        {
            if (count >= 5)
                return;

            taskAwardItem = mTaskAwardItemList[count];
            taskAwardItem.transform.localPosition = new Vector3(taskAwardItem.transform.localPosition.x, -110,
                taskAwardItem.transform.localPosition.z);

            taskAwardItem.NumberPrefix = " ";
            taskAwardItem.tipsPos = tipsPlace;
            taskAwardItem.IsShowName = false;
            taskAwardItem.SetData(e);

            count++;
        });


        // The heading text appears only when at least one goods or guild reward was placed.
        if (hasGoodsReward) hasGoodsReward.text = count <= 0 ? string.Empty : "还将获得以下物品：";

        for (i = 0; i < mTaskAwardItemList.Count; i++)
        {
            mTaskAwardItemList[i].gameObject.SetActive(i < count);
        }
    }
}
