/*
 * Passes ONLINE_PANEL_INFO_RESP replies to the online gift view. The view is found by searching
 * the open FestivalComPanel for a FestivalViewPanel and then an OnlineGiftView below it; when
 * either lookup fails, the reply is dropped.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class OnlintGiftMediator : Mediator
{
    public static string NAME = "OnlintGiftMediator";

    public OnlintGiftMediator(object data)
        : base(NAME)
    {
    }

    /// <summary>
    /// Resolved again on every access. GetComponentInChildren without includeInactive finds only
    /// active components, so a hidden page counts as missing.
    /// </summary>
    private OnlineGiftView _UI
    {
        get
        {
            FestivalComPanel mainPanel = (FestivalComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/FestivalComPanel");
            if (mainPanel)
            {
                FestivalViewPanel jprlLabel = mainPanel.GetComponentInChildren<FestivalViewPanel>();
                if (jprlLabel)
                {
                    return jprlLabel.GetComponentInChildren<OnlineGiftView>();
                }
            }
            return null;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("ONLINE_PANEL_INFO_RESP");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ONLINE_PANEL_INFO_RESP":
                {
                    PanelResp((NetProtocol.ActivityOnlineTimeQueryResp)notification.Body);
                    break;
                }
        }
    }

    private void PanelResp(NetProtocol.ActivityOnlineTimeQueryResp resp)
    {
        // The null check and the call below each run the full lookup.
        if (resp != null && _UI != null)
        {
            _UI.SetInfo(resp);
        }
    }
}
