/*
 * Fills a panel with one container per function group whose location is 9, and reuses those
 * containers across refreshes. _RefreshPanel is the entry point: it builds or rebuilds the
 * containers, applies each container's special-hide check, then asks UIManager to refresh all
 * function hints. Disabling the panel runs the first-recharge check and the hint refresh again.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
public class MoreFunctionView :Panel
{

    public UITable table;
    public GameObject FuncConTemplate;
    public UIButton btnClose;
    public UIScrollView DragPanel;

    private bool isBuild = false;
    /// <summary>
    /// Containers created so far. Index i always serves fglist[i]; containers beyond the current
    /// group count are kept but not rebuilt.
    /// </summary>
    private List<FunctionContainer> functionconList = new List<FunctionContainer>();
    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
    }

    public override void _RefreshPanel()
    {
        ManagerTemplate<UIManager>.instance._CheckFirstRechargeFunctionUnitShow();
        List<FunctionGroup> fglist = ManagerTemplate<UIManager>.instance.FunctionGroupList.FindAll(e => e.location == 9);
        if (!isBuild)
        {
            BuildFunctionGroup(fglist);
            isBuild = true;
        }
        else
        {
            BuildFunctionGroup(fglist);
            // On later refreshes the containers are also updated, and the scroll view returns to
            // its start.
            UpdateFunctionGroup(fglist);
        }
        foreach (FunctionContainer fc in functionconList)
        {
            fc.CheckSpecialHideFunction();
        }
        ManagerTemplate<UIManager>.instance.UpdateAllFunctionHint();
    }

    void Mico()
    {
    }
    private void BuildFunctionGroup(List<FunctionGroup> fglist)
    {
        CloseParam param = new CloseParam();
        // This is the panel's own prefab path, the same one OnClickbtnClose closes, and it is
        // passed to every container.
        param.name = "UI/Prefab/MainPanel/MoreFunctionPanel";

        for (int i = 0; i < fglist.Count; i++)
        {
            // Only the missing containers are instantiated. With 3 existing containers and 5
            // groups, two are added under the table and the first three are rebuilt in place.
            if (functionconList.Count <= i)
            {
                GameObject go = NGUITools.AddChild(table.gameObject, FuncConTemplate);
                FunctionContainer fc = go.GetComponent<FunctionContainer>();
                functionconList.Add(fc);
            }
            functionconList[i].NewBuild(fglist[i], param);
        }
        table.Reposition();
    }

    private void UpdateFunctionGroup(List<FunctionGroup> fglist)
    {
        foreach (FunctionContainer fc in functionconList)
        {
            fc.UpdateContainer();
        }
        DragPanel.ResetPosition();
    }
    private void OnClickbtnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/MainPanel/MoreFunctionPanel", true);
    }

    protected override void _OnDisable()
    {
        ManagerTemplate<UIManager>.instance._CheckFirstRechargeFunctionUnitShow();
        ManagerTemplate<UIManager>.instance.UpdateAllFunctionHint();
    }

}
