/*
 * Task window with tab headers, each paired by list index with a ClonePrefab slot that holds that
 * tab's child panel. When a header in the toggle group is checked, its slot gets the header's
 * panel path and is shown, and its TaskViewChild is initialised with the function string two
 * frames later; the slot of the previously checked header is hidden. Opening picks a tab from the
 * function string, or the first tab when it is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Config;
using NetProtocol;

public class TaskView : Panel
{
    public GameObject panelZone;
    public List<TaskHeader> headerList;
    public List<ClonePrefab> cloneList;
    private int toggleGroup;
    private ClonePrefab clonePrefab;
    public GameObject nShine;
    public GameObject nShine1;


    private void ShowShine1()
    {
        nShine1.SetActive(ManagerTemplate<TaskManager>.instance.IsHaveTaskReward(1));
    }

    protected override void _Init()
    {
        toggleGroup = headerList[0].group;
        cloneList.ForEach(e => { e.gameObject.SetActive(false); });
        // headerList and cloneList must line up by index, because FindIndex on the header gives
        // the slot.
        ToggleBase.Register<TaskHeader>(toggleGroup, e =>
        {
            if (e.currentCheckedObject != null)
            {
                var index = headerList.FindIndex(toggle => toggle == e.currentCheckedObject);
                clonePrefab = cloneList[index];
                clonePrefab.nTypePath = headerList[index].panelPath;
                clonePrefab.gameObject.SetActive(true);
                var it = clonePrefab.GetObject<TaskViewChild>(false);
                StartCoroutine(InitChild(it, GetFunType()));
            }

            if (e.lastCheckedObject != null)
            {
                var index = headerList.FindIndex(toggle => toggle == e.lastCheckedObject);
                cloneList[index].gameObject.SetActive(false);

            }
        });
        // The second header is the wanted tab, shown only when that function is open.
        headerList[1].gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FunctionOpenConst.FUNCTION_OPEN_ID_WANTED));

        if (GetFunType() == String.Empty)
        {
            DefaultTrigger(0);
        }
        ShowShine1();
    }

    public void UpdateView()
    {
        ShowShine1();
        if (clonePrefab != null)
        {
            var it = clonePrefab.GetObject<TaskViewChild>(false);
            StartCoroutine(InitChild(it, GetFunType()));
        }
    }

    private IEnumerator InitChild(TaskViewChild child, string nFunString)
    {
        // Each yield waits one frame, since Unity treats a value that is not a yield instruction
        // as a wait for the next frame, so InitPanel runs two frames after the toggle.
        yield return 0;
        yield return 1;
        child.InitPanel(nFunString);
        ManagerTemplate<RewardManager>.instance._DailyTaskReds();
        
    }

    public override void _FunPanel(string funType)
    {
        int iType;
        // A non-numeric string, or "1" while the wanted function is closed, falls back to the
        // first tab.
        if (!int.TryParse(funType, out iType) || (iType == 1 && !ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FunctionOpenConst.FUNCTION_OPEN_ID_WANTED)))
        {
            iType = 0;
        }
        DefaultTrigger(iType);
    }

    private IEnumerator OnDefaultTrigger(int index)
    {
        // Waits one frame before triggering the header.
        yield return 1;
        headerList[index].Trigger();
    }
    private void DefaultTrigger(int index)
    {
        // An index past the last header falls back to 0; for example "5" with three headers opens
        // tab 0.
        if (index >= headerList.Count)
        {
            index = 0;
        }

        StartCoroutine(OnDefaultTrigger(index));
    }
    
}
