/*
 * Reacts to four camp-war notifications. The show notification toggles CampWarPanel open or
 * closed, the apply-done notification closes it, and the join notice opens it. _UI looks the panel
 * up on every read, so it is null whenever the panel is not loaded. The constructor ignores its
 * data argument.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;
using PrireLin.Managers.Helper;

public class CampWarMediator : Mediator
{
    public static string NAME = "CampWarMediator";
    CampWarScene _scene;
    private CampWarPanel _UI
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/CampWar/CampWarPanel") as CampWarPanel; }
    }

    public CampWarMediator(object data)
        : base(NAME)
    {
    }

    /// <summary>
    /// Only these four names are delivered to HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(CampWarNotes.CAMPWAR_SHOW_PANEL);
        list.Add(CampWarNotes.CAMPWAR_RESET_PANEL);
        list.Add(CampWarNotes.CAMPWAR_APPLY_DONE);
        list.Add(CampWarNotes.CAMPWAR_JOIN_NOITCE_COME);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case CampWarNotes.CAMPWAR_SHOW_PANEL:
                OnShwoPanel();
                break;
            case CampWarNotes.CAMPWAR_RESET_PANEL:
                OnResetPanel();
                break;
            case CampWarNotes.CAMPWAR_APPLY_DONE:
                OnApplyDone();
                break;
            case CampWarNotes.CAMPWAR_JOIN_NOITCE_COME:
                OnJoinNoticeCome();
                break;

         
            default:
                break;
        }
    }

    #region  function
    /// <summary>
    /// Toggles: opens the panel with argument "1" if it is hidden, otherwise closes it.
    /// </summary>
    void OnShwoPanel()
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/CampWar/CampWarPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, "1", 0, null, 100, true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarPanel");
        }
    }

    void OnApplyDone()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarPanel");
    }

    void OnResetPanel()
    {
        if (_UI != null)
        {

        }
    }

    void OnJoinNoticeCome()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, "1", 0, null, 100, true);
        if (_UI != null)
        {

        }

    }
    #endregion
    #region override function

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    #endregion
}
