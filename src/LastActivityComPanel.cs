/*
 * Builds a tabbed activity panel. _Init clones one button and one view holder per entry in
 * btnNameList, links each button's toggle to its view, and hides buttons whose view path has been
 * switched off through the static SetKey. _FunPanel selects a tab by index, shows only that view
 * and asks its NewActivityChild to update. The static key table is shared by every instance and
 * can be set before the panel opens.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
public class LastActivityComPanel : Panel
{
    public UIButton nTempBt;
    public UIGrid btnGrid;
    public GameObject viewCon;
    public ClonePrefab cloneTmplet;
    
    /// <summary>
    /// Keyed by view path; a path that was never set counts as enabled.
    /// </summary>
    private static Dictionary<string, bool> mKey = new Dictionary<string, bool>();

    /// <summary>
    /// Paired with btnViewPathList by index: name i labels the button for path i.
    /// </summary>
    private static List<string> btnNameList = new List<string>() { "每日充值", "充值送翅膀", "冰凰之翼", "年卡月卡", "充值返利" };
    private static List<string> btnViewPathList = new List<string>() { "UI/Prefab/LastActivity/DailyFirstRechargeView", "UI/Prefab/Activity/Page/WingPanel", "UI/Prefab/LastActivity/WeeklyRechargeView", "UI/Prefab/Activity/Page/InvestPanel", "UI/Prefab/Activity/Page/RechargePanel" };
    private List<UIButton> btnList = new List<UIButton>();
    private List<ClonePrefab> viewList = new List<ClonePrefab>();

    public static void SetKey(string key, bool state)
    {
        mKey[key] = state;
    }

    public static bool getKeyState(string key)
    {
        return !mKey.ContainsKey(key) || mKey[key];
    }

    /// <summary>
    /// Returns the index of a view path, or 0 when the path is absent, which is the same index as
    /// the first tab.
    /// </summary>
    public static int getKeyIndex(string key)
    {
        for (int i = 0; i < btnViewPathList.Count; i++)
        {
            if(key == btnViewPathList[i])
            {
                return i;
            }
        }
        return 0;
    }

    private static bool hasDeleteShouchong = false;

    protected override void _Init()
    {
        ManagerTemplate<UIManager>.instance.getCloneList<UIButton>(nTempBt, nTempBt.gameObject, new Vector3(0f, -50f), 1, btnNameList.Count, btnList);
        ManagerTemplate<UIManager>.instance.getCloneList<ClonePrefab>(cloneTmplet, cloneTmplet.gameObject, new Vector3(0f, 0f, 0f), 1, btnNameList.Count, viewList);
        for (int i = 0; i < btnList.Count; i++)
        {
            btnList[i].SetButtonLabel(btnNameList[i], true);
            viewList[i].nTypePath = btnViewPathList[i];
            btnList[i].gameObject.GetComponent<UIToggledObjects>().activate.Add(viewList[i].gameObject);
        }
        for (int i = 0; i < btnList.Count; i++)
        {
            viewList[i].gameObject.SetActive(false);
            // Key state is applied here; a later SetKey call alone does not change existing
            // buttons.
            btnList[i].gameObject.SetActive(LastActivityComPanel.getKeyState(btnViewPathList[i]));
        }
        nTempBt.gameObject.SetActive(false);
        cloneTmplet.gameObject.SetActive(false);
        btnGrid.Reposition();

        // The hints are bound to buttons 0 and 3 by position, so reordering the lists moves these
        // hints.
        ManagerTemplate<RedPointManager>.instance.bindView("DAILY_RECHARGE_GOLD", btnList[0].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("YEAR_MONTH_CARD", btnList[3].hint);

        UpdateAllShine();
    }
    private void UpdateAllShine()
    {
        ManagerTemplate<GiftManager>.instance.isCanGetZp();
        ManagerTemplate<NewActivityManager>.instance.RedPointForGoldAct(1);
        ManagerTemplate<NewActivityManager>.instance.CardShine();
    }

    public override void _FunPanel(string funType)
    {
        // An index outside the list deselects every tab and hides every view; non-numeric text
        // throws.
        int icstData = int.Parse(funType);
        for (int i = 0; i < btnList.Count; i++)
        {
            btnList[i].GetComponent<UIToggle>().value = i == icstData;
            viewList[i].gameObject.SetActive(i == icstData);
            if (i == icstData)
            {
                NewActivityChild str = viewList[icstData].GetObject<NewActivityChild>(false);
                if (str != null)
                {
                    str.UpdatePanel();
                }
            }
        }
        UpdateAllShine();
    }
}
