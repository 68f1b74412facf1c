/*
 * Receives guild log responses and wraps each entry in a GuildLogData. Event logs are rebuilt into
 * a fresh list of at most 50 entries and sent to the log panel only when it is active. Donate logs
 * are appended to the shared logList, which GUILD_QUIT clears.
 */
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
/// 日志逻辑处理
/// </summary>
 public class GuildLogMediator : Mediator
{
    public new static string NAME = "GuildLogMediator";
    /// <summary>
    /// Shared log buffer that AddLogData fills from donate responses and that GUILD_QUIT empties.
    /// </summary>
    private List<GuildLogData> logList = new List<GuildLogData>();

    public GuildLogMediator()
        : base(NAME)
    {
    }

    GuildLogView LogView
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/Page/Log/GuildLogPanel") as GuildLogView; }
    }
    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("GET_GUILD_DONATE_LOG");
        list.Add("GET_GUILD_EVENT_LOG");
        list.Add("REFRESH_GUILD_LOG_VIEW");
        list.Add("GUILD_QUIT");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "GET_GUILD_DONATE_LOG":
                OnGetDonateLog((GuildDonateDayListResp)notification.Body);
                break;
            case "GET_GUILD_EVENT_LOG":
                NewRefreshLogView((EvenListResp)notification.Body);
                break;
            case "REFRESH_GUILD_LOG_VIEW":
                RefreshLogView();
                break;
            case "GUILD_QUIT":
                logList.Clear();                
                break;
        }
    }

    private void RefreshLogView()
    {
        if (LogView != null && LogView.gameObject.activeInHierarchy && logList.Count > 0)
        {
        }
    }

    private void NewRefreshLogView(EvenListResp evenListResp)
    {
        // A new list is built for each response, so event logs never mix with logList.
        List<GuildLogData> logLst = new List<GuildLogData>();
        foreach (EventInfo e in evenListResp.list)
        {
            GuildLogData gld = new GuildLogData(e);
            logLst.Add(gld);
            // This removes the entry just added at index 50, so only the first 50 events of a
            // response are kept; for example, 60 events yield events 1 to 50.
            if (logLst.Count > 50)
            {
                logLst.RemoveAt(50);
            }
        }
        // The update is skipped when the panel is missing, inactive in the hierarchy, or the
        // response held no events.
        if (LogView != null && LogView.gameObject.activeInHierarchy && logLst.Count > 0)
        {
            LogView.UpdateLogList(logLst);
        }
    }

    private void OnGetEventLog(EvenListResp evenListResp)
    {
        foreach (EventInfo e in evenListResp.list)
        {
            AddLogData(new GuildLogData(e));
        } 
        RefreshLogView();
    }

    private void OnGetDonateLog(GuildDonateDayListResp guildDonateDayListResp)
    {
        foreach (GuildDonateList l in guildDonateDayListResp.list)
        {
            AddLogData(new GuildLogData(l));
        }
        RefreshLogView();
    }

    private void AddLogData(GuildLogData guildLogData)
    {
        // 暂时服务器不做分页，客户端取50条
        if (logList.Count > 50)
        {
            // Drops the oldest entry at index 0 before appending, but only once more than 50
            // entries are already held.
            logList.RemoveAt(0);
        }
        logList.Add(guildLogData);
    }
}

/// <summary>
/// 公会日志基类
/// </summary>
public class GuildLogData
{
    public object logData;

    public GuildLogData(object data)
    {
        logData = data;
    }
}
