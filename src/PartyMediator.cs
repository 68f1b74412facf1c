/*
 * Connects PureMVC notifications and PartyManager events to the party panel. HandleNotification
 * toggles the panel open or closed, and on any of three update notifications redraws it from
 * PartyManager's party state. Selecting a member requests the scene position of the chosen player.
 * OnRegister and OnRemove add and drop listeners for member info and scene position events, which
 * update the open panel directly. The panel is looked up by prefab path on each use, so every
 * handler first checks that it exists.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class PartyMediator : Mediator {
	
    public static string NAME = "PartyMediator";
    public const string PARTY_SELECT_MEMBER = PartyNotes.PARTY_SELECT_MEMBER;
    public const string PARTY_SELECT_SELF = PartyNotes.PARTY_SELECT_SELF;

	public PartyMediator(object data) : base(NAME) {

	}

    /// <summary>
    /// Evaluated through UIManager on each access; null when UIManager returns no PartyPanel for
    /// this path.
    /// </summary>
    private PartyPanel _UI {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Party/PartyPanel") as PartyPanel; }
    }
    private PartyScene _scene;

	/// <summary>
	/// PureMVC delivers only the names listed here to HandleNotification.
	/// </summary>
	public override System.Collections.Generic.IList<string> ListNotificationInterests() {
		var ret = new System.Collections.Generic.List<string>();
		ret.Add(PartyNotes.PARTY_SHOW_PANEL);
        ret.Add(PartyNotes.PARTY_SHOW_NEAR_PLAYER_PANEL);
        ret.Add(PartyNotes.PARTY_REF_PANEL_INFO);
        ret.Add(PartyNotes.PARTY_GET_INVITE_REQ);
        ret.Add(PartyNotes.PARTY_GET_APPLY_REQ);
        ret.Add(PartyNotes.PARTY_UDPATE_PANLE);
        ret.Add(PartyNotes.PARTY_SELECT_MEMBER);
        ret.Add(PartyNotes.PARTY_SELECT_SELF);
        ret.Add(PartyNotes.PARTY_INFO_UDPATE);
		return ret;
	}
	
	public override void HandleNotification(INotification notification) 
	{
		switch (notification.Name)
		{
			case PartyNotes.PARTY_SHOW_PANEL:
				OnShowPartyPanel();
				break;
            case PartyNotes.PARTY_SHOW_NEAR_PLAYER_PANEL:
                OnShowPartyNearPlayerPanel();
                break;
            case PartyNotes.PARTY_REF_PANEL_INFO:
            // PARTY_INFO_UDPATE arrives from PartyProxy, which relays the PartyManager event of
            // the same name.
            case PartyNotes.PARTY_UDPATE_PANLE:
            case PartyNotes.PARTY_INFO_UDPATE:
                OnRefPanelInfo();
                break;
            case PartyNotes.PARTY_SELECT_MEMBER:
                // Body must be a PlayerTeamMemberInfo, or the cast throws.
                OnSelectMember((PlayerTeamMemberInfo)notification.Body);
                break;
            case PartyNotes.PARTY_SELECT_SELF:
                OnSelectSelf();
                break;
		}
	}

    private void OnRefPanelInfo() {
        if (_UI != null) {
            _UI.UpdatePanel(ManagerTemplate<PartyManager>.instance.IsInParty(), ManagerTemplate<PartyManager>.instance.GetListMember());
        }
    }

    private void OnSelectMember(PlayerTeamMemberInfo playerTeamMemberInfo) {
        if(_UI != null) {
            // The selection is kept on the info panel, and the scene position request uses the
            // member's id.
            _UI.PartyInfoPanel.selectMemberInfo = playerTeamMemberInfo;

            if (ManagerTemplate<PartyManager>.instance.IsMeLeader()) {
            }

            _UI.GetSencePositionReq(playerTeamMemberInfo.id);
        }
	}

    private void OnSelectSelf() {
        if(_UI != null) {
            // Uses the player's own id, so selecting oneself goes through the same request as
            // selecting a member.
            _UI.GetSencePositionReq(PlayerManager.me.id);
        }
    }

    private void OnShowPartyPanel() {
        // Repeated show notifications toggle the panel, so a panel already shown is closed
        // instead.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Party/PartyPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Party/PartyPanel", true);
        }
	}

    private void OnShowPartyNearPlayerPanel() {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Party/PartyPanel"))
        {
            // Same toggle as OnShowPartyPanel, except that the panel is opened with the argument
            // "2".
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "2");
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Party/PartyPanel", true);
        }
    }

	public override void OnRegister ()
	{
        // Each listener added here is removed in OnRemove with the same source, name and handler,
        // so the mediator stops reacting once the module removes it.
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_MEMBER_INFO_UPDATE, _OnMemberInfoUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_NEAR_PLAYER_LIST_UPDATE, _OnNearPlayerListUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE, _OnNearPlayerSencePositionUpdate);
	}

    public override void OnRemove ()
	{
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_MEMBER_INFO_UPDATE, _OnMemberInfoUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_NEAR_PLAYER_LIST_UPDATE, _OnNearPlayerListUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE, _OnNearPlayerSencePositionUpdate);
    }

    private void _OnMemberInfoUpdate(params object[] args) {
        if (_UI != null) {
            // Only the other members' info is passed to the member list.
            _UI.PartyInfoPanel.memberlist.UpdateMembersInfo(ManagerTemplate<PartyManager>.instance.GetListOtherMemberInfo());
        }
    }

    private void _OnNearPlayerListUpdate(params object[] args) {
        if (_UI != null) {
        }
    }

    private void _OnNearPlayerSencePositionUpdate(params object[] args) {
        if (_UI != null) {
            _UI.RefreshNearPlayerSencePosition();
        }
    }

}
