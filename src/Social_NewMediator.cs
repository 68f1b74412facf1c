/*
 * A mediator that opens or closes the social panel on SOCIAL_SHOW_PANEL. It also refreshes the
 * invite-code and invited-friend subpanels when SocialManager dispatches their update events.
 * Listeners are added in OnRegister and removed in OnRemove with the same handlers.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using Config;
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using PureMVC.Core;
using System.Timers;


public class Social_NewMediator : Mediator
{
    /// <summary>
    /// "new" hides the base NAME so registration and removal use this key.
    /// </summary>
    public static new string NAME = "Social_NewMediator";
    private Social_NewScene _scene;
    private Social_NewView _UI;

    /// <summary>
    /// Looked up by prefab path on every access, so it is null whenever the panel is not open.
    /// </summary>
    private Social_NewPanel _socialUI
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        }
    }

    public Social_NewMediator(object data)
        : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifys = new List<string>();
        notifys.Add(Social_NewNotes.SOCIAL_SHOW_PANEL);
        return notifys;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case Social_NewNotes.SOCIAL_SHOW_PANEL:
                {
                    ShowPanel();
                    break;
                }
        }
    }

    /// <summary>
    /// Acts as a toggle: an open panel is closed, otherwise the panel is shown.
    /// </summary>
    void ShowPanel()
    {
        Social_NewPanel panel = (Social_NewPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel");
        if (panel != null)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Social/SocialPanel", true);
            return;
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Social/SocialPanel");
    }

    public override void OnRegister()
    {
        // The listeners are keyed on the SocialManager instance, so only events dispatched from it
        // arrive here.
        EventManager.instance.AddEventListener(ManagerTemplate<SocialManager>.instance, Social_NewNotes.SOCIAL_INVITE_CODE_UPDATE, _OnInviteCodeUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<SocialManager>.instance, Social_NewNotes.SOCIAL_INVITE_FRIEND_LIST_UPDATE, _OnInviteFriendListUpdate);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<SocialManager>.instance, Social_NewNotes.SOCIAL_INVITE_CODE_UPDATE, _OnInviteCodeUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<SocialManager>.instance, Social_NewNotes.SOCIAL_INVITE_FRIEND_LIST_UPDATE, _OnInviteFriendListUpdate);
    }

    /// <summary>
    /// The refresh runs only when the panel exists and the invite-code subpanel is active in the
    /// hierarchy.
    /// </summary>
    private void _OnInviteCodeUpdate(params object[] args)
    {
        if (_socialUI != null)
        {
            if (_socialUI.inviteCodePanelObj.activeInHierarchy)
            {
                _socialUI.refreshInviteCodePanel();
            }
        }
    }


    /// <summary>
    /// The same rule applies to the invited-friend list subpanel.
    /// </summary>
    private void _OnInviteFriendListUpdate(params object[] args)
    {
        if (_socialUI != null)
        {
            if (_socialUI.invitedFriendListPanelObj.activeInHierarchy)
            {
                _socialUI.refreshInvitedFriendListPanel();
            }
        }
    }
}
