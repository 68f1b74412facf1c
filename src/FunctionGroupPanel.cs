/*
 * Fills a grid with function buttons for the entry in UIManager's FunctionGroupList whose location
 * equals functonID. Buttons are cloned from the template only when more are needed, then reused on
 * later refreshes. ID 9 is handled differently from every other ID: its view path has no "1"
 * suffix, it binds red points to buttons 3 and 0, and it skips the shine updates. Other IDs bind
 * the arena and daily red points to buttons 0 and 1.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using PureMVC.Patterns;

public class FunctionGroupPanel : Panel
{
    public int functonID;
    public UIGrid table;
    public GameObject FuncConTemplate;
    public UIButton btnClose;
    public UIScrollView DragPanel;

    private List<FunctionButtonView> functionconList = new List<FunctionButtonView>();
    protected override void _FirstInit()
    {
        // The template is hidden so it does not appear in the grid itself. Each clone is activated
        // when it is filled.
        FuncConTemplate.gameObject.SetActive(false);

        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;

        ShowAllShine();
    }

    public override void _RefreshPanel()
    {
        if(ManagerTemplate<UIManager>.instance == null || ManagerTemplate<UIManager>.instance.FunctionGroupList == null)
        {
            return;
        }
        List<FunctionGroup> gfoup = ManagerTemplate<UIManager>.instance.FunctionGroupList;
        int lenth = gfoup.Count;
        for (int i = 0; i < lenth; i++)
        {
            // Only the first group whose location matches is built.
            if(gfoup[i].location == functonID)
            {
                BuildFunctionGroup(gfoup[i].functionlist);
                break;
            }
        }
    }

    void BuildFunctionGroup(List<FuncCfg> fglist)
    {
        CloseParam closeParam = new CloseParam();
        // The close parameter names the same view path that OnClickbtnClose closes, so the opened
        // panel can return to this group view.
        string appendName = (functonID == 9) ? string.Empty : "1";
        closeParam.name = "UI/Prefab/MainPanel/FunctionGroupView" + appendName;
        for (int i = 0; i < fglist.Count; i++)
        {
            // The pool grows only when this group has more entries than there are existing
            // buttons.
            if (functionconList.Count <= i)
            {
                GameObject functioncon = NGUITools.AddChild(table.gameObject, FuncConTemplate);
                FunctionButtonView fbv = functioncon.GetComponent<FunctionButtonView>();
                functionconList.Add(fbv);
            }
            functionconList[i].SetData(fglist[i], closeParam);
            functionconList[i].gameObject.SetActive(true);
        }

        // These bindings index fixed buttons, so the group needs at least two entries, or four
        // when the ID is 9.
        if (functonID != 9)
        {
            ManagerTemplate<RedPointManager>.instance.bindView("MB_JJC", functionconList[0].btnGoto.hint);
            ManagerTemplate<RedPointManager>.instance.bindView("MB_RICHANG", functionconList[1].btnGoto.hint);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.bindView("FunctionUnit" + 6, functionconList[3].btnGoto.hint);
            ManagerTemplate<RedPointManager>.instance.bindView("FunctionUnit" + 22, functionconList[0].btnGoto.hint);
        }
        // The grid is repositioned after all buttons are activated, so that newly shown items are
        // laid out.
        table.Reposition();
    }

    void OnClickbtnClose(GameObject go)
    {
        string appendName = (functonID == 9) ? string.Empty : "1";
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/MainPanel/FunctionGroupView" + appendName, true);
    }

    /// <summary>
    /// 显示所有需要闪烁图标的闪烁
    /// </summary>
    void ShowAllShine()
    {
        if (functonID != 9)
        {
            ManagerTemplate<ArenaManager>.instance.UpdateShineForJJC();
            ManagerTemplate<DungeonsManager>.instance.UpdateShineFor_RiChang();
        }
    }

    /// <summary>
    /// funType is ignored, and a function call only refreshes the shine state.
    /// </summary>
    public override void _FunPanel(string funType)
    {
       ShowAllShine();
    }
}
