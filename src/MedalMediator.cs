/*
 * Opens, closes and refreshes the medal panel in response to two notes. SHOW_PANEL toggles the
 * panel, so when the view's close button sends it again, the open panel is hidden. UPDATE_PANEL is
 * raised by MedalProxy after a status-0 server reply and redraws the upgrade page, but only while
 * the panel exists.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class MedalMediator : Mediator
{
    public static string NAME = "MedalMediator";
    private MedalScene _scene;

    MedalView _UI
    {
        get
        {
            // Looked up again on every access; `as` yields null when nothing or another panel type
            // sits under this path.
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Medal/MedalPanel") as MedalView;
        }
    }

    public MedalMediator(object data)
        : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> nList = new List<string>();
        nList.Add(MedalNotes.SHOW_PANEL);
        nList.Add(MedalNotes.UPDATE_PANEL);
        return nList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case MedalNotes.SHOW_PANEL:
                OnShowPanel();
                break;
            case MedalNotes.UPDATE_PANEL:
                OnUpdatePanel();
                break;
        }
    }

    void OnShowPanel()
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Medal/MedalPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Medal/MedalPanel", true, string.Empty, 0, null, 100, false);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Medal/MedalPanel", true);
        }
    }


    void OnUpdatePanel()
    {
        // Unity's bool test also skips a destroyed panel.
        if (_UI)
        {
            _UI.ShowUpgrade();
        }
    }

    public override void OnRegister()
    {

    }


    public override void OnRemove()
    {

    }

}
