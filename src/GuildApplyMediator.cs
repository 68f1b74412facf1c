/*
 * Relays guild application notifications to the apply panel. It keeps the last applicable guild
 * list it received, so a later refresh can send that list to the panel again. While the panel is
 * not open, it leaves the view alone.
 */
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// Guild apply mediator.
/// </summary>
public class GuildApplyMediator : Mediator
{
    public new static string NAME = "GuildApplyMediator";
    /// <summary>
    /// Holds the last GuildListResp. It is null until the first GET_APPLYABLE_GUILD_LIST_COMP, and
    /// REFRESH_APPLY_GUILD_VIEW does nothing until then.
    /// </summary>
    private GuildListResp applableGuildList = null;

	public GuildApplyMediator(): base(NAME)
	{
	}	
	ApplyGuildView ApplyView
	{
        // Looked up through UIManager by prefab path on every access, so it is null while that
        // panel is not open.
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/GuildApplyPanel") as ApplyGuildView; }		
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> notificationList = new List<string>();
		notificationList.Add ("GET_APPLYABLE_GUILD_LIST_COMP");
        notificationList.Add("GET_APPLIED_GUILD_COMP");
        notificationList.Add("REFRESH_APPLY_GUILD_VIEW");
		return notificationList;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
            case "GET_APPLIED_GUILD_COMP":
                OnGetAppliedGuildComp();
                break;
            case "GET_APPLYABLE_GUILD_LIST_COMP":
                OnUpdateApplyGuildPanel((GuildListResp)notification.Body);
                break;
            case "REFRESH_APPLY_GUILD_VIEW":
                RefreshApplyGuildView();
                break;
		}
	}

    private void RefreshApplyGuildView()
    {
        if (ApplyView != null && applableGuildList != null)
        {
            ApplyView.OnGetApplyList(applableGuildList);
        }
    }

    private void OnGetAppliedGuildComp()
    {
        if (ApplyView != null)
        {
            ApplyView.UpdateRankList();
        }
    }	
	
    private void OnUpdateApplyGuildPanel(GuildListResp resp)
	{
        applableGuildList = resp;
        if (ApplyView != null)
        {
            ApplyView.OnGetApplyList(resp);
        }
	}		
}
