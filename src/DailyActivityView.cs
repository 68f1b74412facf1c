using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily activity panel (UI/Prefab/DailyActivity/DailyActivityPanel): a row of tabs, each with
/// its page (login awards, online/wifi awards, experience find-back, growth plan, funds, the
/// cross-server battle...). funType is the tab index ("0" the first, "3" experience find-back).
/// The managers refresh a page through Panel.UpdatePart when its reply arrives.
/// </summary>
public class DailyActivityView : Panel
{
    public List<UIToggle> nTabs = new List<UIToggle>();
    public List<GameObject> nPages = new List<GameObject>();
    public UIButton btnClose;

    /// <summary>Tab of the daily login awards, hidden once every day's award is taken.</summary>
    public GameObject nDailyTab;

    /// <summary>Tab of the growth plan, hidden once every growth reward is taken.</summary>
    public GameObject nGrowUpTab;

    /// <summary>Status of a taken reward (login days, growth plan).</summary>
    public const int STATUS_TAKEN = 2;

    /// <summary>The growth fund a fund page shows (DataGrowFundTbl type: the level fund).</summary>
    public const int GROW_FUND_TYPE = 1;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = go => ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
        for (int i = 0; i < nTabs.Count; i++)
        {
            int index = i;
            if (nTabs[i] != null)
            {
                Pool.GetComponent<UIEventListener>(nTabs[i]).onClick = go => ShowPart(index);
            }
        }
        // A fund page loads its template when shown (FundViewTemplate.OnEnable) and names its tab
        // when it returns here from the charge panel.
        for (int i = 0; i < nPages.Count; i++)
        {
            FundViewTemplate fund = nPages[i] != null ? nPages[i].GetComponent<FundViewTemplate>() : null;
            if (fund != null)
            {
                fund.setType(FundType.ONCE_FUND, GROW_FUND_TYPE, i);
            }
        }
        dailyHide();
        GrowUpHide();
    }

    public override void _FunPanel(string funType)
    {
        int index;
        if (!int.TryParse(funType, out index))
        {
            index = 0;
        }
        ShowPart(index);
    }

    /// <summary>Shows one tab's page (an index out of range shows the first).</summary>
    public void ShowPart(int index)
    {
        if (index < 0 || index >= nPages.Count)
        {
            index = 0;
        }
        for (int i = 0; i < nPages.Count; i++)
        {
            if (nPages[i] != null)
            {
                nPages[i].SetActive(i == index);
            }
        }
        if (index < nTabs.Count && nTabs[index] != null)
        {
            nTabs[index].value = true;
        }
    }

    /// <summary>Hides the login-award tab once every day's award has been taken.</summary>
    public void dailyHide()
    {
        NetProtocol.PlayerLoginRewardDataResp data = ManagerTemplate<LoginAwardManager>.instance.responeData;
        if (nDailyTab == null || data == null || data.login_reward_data == null)
        {
            return;
        }
        bool allTaken = System.Array.TrueForAll(data.login_reward_data, e => e.status == STATUS_TAKEN);
        nDailyTab.SetActive(!allTaken);
    }

    /// <summary>Hides the growth-plan tab once every growth reward has been taken.</summary>
    public void GrowUpHide()
    {
        NetProtocol.GrowGiftInfoResp data = ManagerTemplate<NewActivityManager>.instance.growGiftInfoResp;
        if (nGrowUpTab == null || data == null || data.state == null)
        {
            return;
        }
        bool allTaken = System.Array.TrueForAll(data.state, e => e.state == STATUS_TAKEN);
        nGrowUpTab.SetActive(!allTaken);
    }

    /// <summary>A fund changed (FundMediator): the fund page on show takes the new template.</summary>
    public void updateFund(FundTemplate template)
    {
        if (template == null)
        {
            return;
        }
        if (template.type == 0)
        {
            foreach (FundViewTemplate view in GetComponentsInChildren<FundViewTemplate>())
            {
                view.setInfo(template);
            }
        }
        else if (template.type == 1)
        {
            foreach (FundViewTemplate2 view in GetComponentsInChildren<FundViewTemplate2>())
            {
                view.setInfo(template);
            }
        }
    }
}
