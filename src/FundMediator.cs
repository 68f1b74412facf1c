/*
 * Relays FUND_INFO notifications to the two panels that show fund data. RefreshPanel looks up each
 * panel by prefab path and calls updateFund on each one found, so a panel that is not open is
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FundMediator : Mediator
{
    public static string NAME = "FundMediator";

    public FundMediator(object data)
        : base(NAME)
    {
    }


    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(FundNotes.FUND_INFO);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case FundNotes.FUND_INFO:
                RefreshPanel((FundTemplate)notification.Body);
                break;
        }
    }

    void RefreshPanel(FundTemplate template)
    {
        FestivalComPanel festivalComPanel = (FestivalComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/FestivalComPanel");
        // The Unity object check is false for a missing or destroyed panel.
        if (festivalComPanel)
        {
            festivalComPanel.updateFund(template);
        }

        // The as cast yields null for a panel of another type, which the check below then skips.
        DailyActivityView panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel") as DailyActivityView;
        if (panel)
        {
            panel.updateFund(template);
        }
    }
}
