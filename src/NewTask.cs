/*
 * Task window with one content area per header toggle. Headers and clone containers are matched by
 * list index. Checking a header shows its container and sets the prefab path, then two frames
 * later calls InitPanel on the child view with the panel's fun type. Header visibility follows
 * feature unlocks and whether any attach-type tasks exist, and each header gets a red point
 * binding. The first tab is selected one frame after _FunPanel or a default request.
 * updateBangHuiTask and UpdateView let outside code refresh whichever child is current.
 */
using PrireLin.Managers;
using UnityEngine;
using System.Collections;
using NetProtocol;
using Config;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System;

public class NewTask : Panel
{
    public GameObject panelZone;
    public List<TaskHeader> headerList;
    public List<ClonePrefab> cloneList;
    private int toggleGroup;
    private static System.Action<ClonePrefab> cif;
    private int BTN_MAIN_TASK = 0;
    private int BTN_LIVENESS_Task = 1;
    private int BTN_SUB_Task = 3;
    /// <summary>
    /// Container of the currently checked header; null until a header is checked.
    /// </summary>
    private ClonePrefab clonePrefab;
    public GameObject nShine;
    public GameObject nShine1;
    public GameObject nShine2;
    public GameObject nShine_sub;
    public UIGrid nGrid;

    public void updateBangHuiTask(bool isForce = false)
    {
        if (clonePrefab != null)
        {
            // Returns null when the current tab has no BangHuiTask, and the refresh is then
            // skipped.
            BangHuiTask t = clonePrefab.GetObject<BangHuiTask>(false);
            if (t != null)
            {
                t.UpdateByInfo(isForce);
            }
        }
        ShowShine1();
    }

    public void ShowShine1()
    {
        TaskRedPointLogic.UpdateTaskRedPoint();
    }

    protected override void _Init()
    {
        toggleGroup = this.headerList[0].group;
        // Every container starts hidden until its header is checked.
        cloneList.ForEach(e => e.gameObject.SetActive(false));
        ToggleBase.Register<TaskHeader>(toggleGroup, e =>
        {
            if (e.currentCheckedObject != null)
            {
                int index = headerList.FindIndex(toggle => toggle == e.currentCheckedObject);
                clonePrefab = cloneList[index];
                clonePrefab.nTypePath = headerList[index].panelPath;
                clonePrefab.gameObject.SetActive(true);
                TaskViewChild tvc = clonePrefab.GetObject<TaskViewChild>(false);
                StartCoroutine(InitChild(tvc, GetFunType(),true));
            }

            // Hides the container of the previously checked header.
            if (e.lastCheckedObject != null)
            {
                int index = headerList.FindIndex(toggle => toggle == e.lastCheckedObject);
                cloneList[index].gameObject.SetActive(false);
            }
        });

        // Headers 1 and 2 depend on unlocks; header 3 shows only if attach-type tasks exist.
        headerList[1].gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.isOpenUI(
            (int)SpecialOpenBtnCfg.EventsId.TaskRi));
        headerList[2].gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.isOpenUI(
            (int)SpecialOpenBtnCfg.EventsId.TaskTaofa));
        headerList[3].gameObject.SetActive(ManagerTemplate<TaskManager>.instance.FindTaskFromType((int)Config.TaskType.Attach).Count > 0);
        // Only an empty fun type selects the first tab here.
        if (GetFunType() == string.Empty) //默认激活第1个标签
            DefaultTrigger(0);

        ShowShine1();
        nGrid.Reposition();
        bindRedPoint();
    }

    public void bindRedPoint()
    {
        ManagerTemplate<RedPointManager>.instance.bindView("TASK_MAIN", headerList[0].GetComponent<UIButton>().hint);
        ManagerTemplate<RedPointManager>.instance.bindView("TASK_RI", headerList[1].GetComponent<UIButton>().hint);//每日任务
        ManagerTemplate<RedPointManager>.instance.bindView("TASK_TAOFA", headerList[2].GetComponent<UIButton>().hint);//讨伐任务
        ManagerTemplate<RedPointManager>.instance.bindView("TASK_SUB", headerList[3].GetComponent<UIButton>().hint);//支线
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    public void UpdateView(bool isGridNow = true)
    {
        ShowShine1();
        if (clonePrefab != null)
        {
            TaskViewChild tvc = clonePrefab.GetObject<TaskViewChild>(false);
            StartCoroutine(InitChild(tvc, GetFunType(), isGridNow));
        }
    }

    IEnumerator InitChild(TaskViewChild child, string funEx, bool isGridNow = true)
    {
        // Waits two frames before initializing the child. A TaskDetail child also receives the
        // grid flag.
        yield return 0;
        yield return 1;
        TaskDetail taskDetail = child as TaskDetail;
        if (null != taskDetail)
        {
            taskDetail.isGridNow = isGridNow;
        }
        child.InitPanel(funEx);
        ManagerTemplate<RewardManager>.instance._DailyTaskReds();
    }

    public override void _FunPanel(string funType)
    {
        int index;

        // A non-numeric fun type, or tab 1 while locked, falls back to tab 0; for example, "abc"
        // gives 0.
        if (!int.TryParse(funType, out index) || (index == 1 && !ManagerTemplate<PlayerManager>.instance.isOpenUI((int)SpecialOpenBtnCfg.EventsId.TaskRi)))
        {
            index = 0;
        }
        DefaultTrigger(index);
    }

    IEnumerator OnDefaultTrigger(int index)
    {
        // Waits a frame so the toggle registration and header activation above take effect first.
        yield return 1;
        headerList[index].Trigger();
    }

    private void DefaultTrigger(int index)
    {
        // An index past the end of the header list falls back to the first tab.
        if (index >= headerList.Count)
        {
            index = 0;
        }
        StartCoroutine(OnDefaultTrigger(index));
    }
}
