/*
 * Shows one page of guilds the player can apply to, plus a button that opens the create-guild
 * panel. Opening the view and each page change send GET_APPLYABLE_GUILD_LIST with the page number.
 * These go as the notification type on GuildCommand.NAME. OnGetApplyList takes the reply, replaces
 * GuildRankList, sets the page count and rebuilds the rows, giving each row its overall rank.
 */
using NetProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 申请加入帮会界面
/// </summary>
public class ApplyGuildView : Panel
{
    public UIButton BtnCreate;
    public PageGroupView PageView;

    public PhalanxBox appliedGuilds;
    public UIScrollView scrollView;
    public UIPanel gridPanel;

    public const int itemPerPage = 8;
    GameObject createPanel;
    private Dictionary<long, GameObject> applyDict;
    private int lastUpdatePage=-1;
    public List<GuildInfo> GuildRankList=new List<GuildInfo>();
    protected override void _Awake()
    {
        base._Awake();
        applyDict = new Dictionary<long, GameObject>();
        Pool.GetComponent<UIEventListener>(BtnCreate).onClick = OnClickCreatGuild;
        PageView.AddChangeCallback(OnPageChange);
    }
    protected override void _Init()
    {
        // A current page of 0 or less is sent as 1, so the first request asks for page 1.
        PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, PageView.CurPage <= 0 ? 1 : PageView.CurPage, GuildNotes.GET_APPLYABLE_GUILD_LIST);
    }
    void OnPageChange() {
        gridPanel.transform.localPosition=new Vector3(0, -10, 0);
        gridPanel.clipOffset = new Vector2(0, 0);
        // lastUpdatePage blocks a repeat request when the callback fires without a real page
        // change. The grid position and clip offset are reset in either case.
        if (PageView.CurPage != lastUpdatePage) {
            lastUpdatePage=PageView.CurPage;
            PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, PageView.CurPage, GuildNotes.GET_APPLYABLE_GUILD_LIST);
		}
    }
    /// <summary>
    /// 改变条目
    /// </summary>
    public void UpdateRankList()
    {
		appliedGuilds.Reset(GuildRankList.Count,1,GuildRankList.Count);
		for(var i=0;i<appliedGuilds.items.Count;i++){
			ApplyEnterGuildItem item=appliedGuilds.items[i].GetComponent<ApplyEnterGuildItem>();
			// The rank counts across pages. On page 3 with 8 rows per page, row i=0 gets
			// (3-1)*8+0, shown as rank 17.
			int iRank=(PageView.CurPage-1)*itemPerPage+i;
			item.SetData(GuildRankList[i]);
			item.SetRank(iRank+1);
		}
        scrollView.ResetPosition();
    }

    void OnInvoteResp(params object[] args)
    {
        GuildInvoteResp resp = args[1] as GuildInvoteResp;
        if (resp.result != 0)
        {
            return;
        }
        if (!applyDict.ContainsKey(resp.gid))
        {
            return;
        }
        applyDict[resp.gid].GetComponent<ApplyEnterGuildItem>().SetApplied();
    }

    void OnClickCreatGuild(GameObject go)
    {
        // A new panel is opened only when none is held or the held one is inactive, so repeated
        // clicks don't stack panels.
        if (createPanel == null || !createPanel.activeSelf)
            createPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/CreateGuildPanel");
    }

    public void OnGetApplyList(NetProtocol.GuildListResp data) {
        GuildRankList.Clear();
        GuildRankList.AddRange(data.list);
        PageView.SetMaxPage(data.total_page);
        UpdateRankList();
    }
}
