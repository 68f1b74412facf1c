/*
 * Talks to the game server for guild features. Public methods build request bodies and send them
 * through ProtocolManager. Handlers registered in OnRegister turn replies into tips, into updates
 * on the shared GuildManager instance, and into PureMVC notifications or EventManager events.
 * OnRemove takes off the same eleven listeners OnRegister adds, so replies reach the proxy only
 * while it is registered. Guild list replies are cached per page, and the player's applied guild
 * ids live in GuildManager.appliedGuildIDList.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;

public class GuildProxy : PureMVC.Patterns.Proxy {
    /// <summary>
    /// 'new' hides the base Proxy NAME. The constructor passes this value to the base class, which
    /// makes it the proxy's name in PureMVC.
    /// </summary>
    public new static string NAME ="GuildProxy";
    /// <summary>
    /// Maps a page number to the last GuildListResp for that page. While it is empty,
    /// GetApplyableGuildList also asks for the applied-guild ids.
    /// </summary>
    Dictionary<int,GuildListResp> guildListPageInfoDict = new Dictionary<int, GuildListResp>();
    public bool isWaitingBossRewardResp;
    public GuildProxy():base(NAME) { 
    
    }
    int totalPage;
    public override void OnRegister()
    {
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_MANAGE_RESP, OnManagerGuildComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_MANOR_BOSS_RESP, OnCallAreaBossComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_MANOR_AWARD_RESP, OnCallAreaGiftComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_MANOR_APPLY_RESP, OnApplyAreaComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_MANOR_INFO_RESP, OnGetManorInfoListComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.DONATE_CURRENCY_RESP, OnDonateComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_LIST_RESP, OnGetGuildListComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_INVOTE_LIST_FOR_PLAYER_RESP, OnGetAppliedGuildListComp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_INVOTE_RESP, OnInvoteResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.EVEN_LIST_RESP, OnGetGuildEventLogList);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_DONATE_DAY_LIST_RESP, OnUpdateDonateList);
    }
    public override void OnRemove()
    {
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_MANAGE_RESP, OnManagerGuildComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_MANOR_BOSS_RESP, OnCallAreaBossComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_MANOR_AWARD_RESP, OnCallAreaGiftComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_MANOR_APPLY_RESP, OnApplyAreaComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_MANOR_INFO_RESP, OnGetManorInfoListComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.DONATE_CURRENCY_RESP, OnDonateComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_LIST_RESP, OnGetGuildListComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_INVOTE_LIST_FOR_PLAYER_RESP, OnGetAppliedGuildListComp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_INVOTE_RESP, OnInvoteResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.EVEN_LIST_RESP, OnGetGuildEventLogList);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_DONATE_DAY_LIST_RESP, OnUpdateDonateList);
    }
    /// <summary>
    /// 获取捐献记录列表
    /// </summary>
    public void GetDonateLogList() { 
        // Sent with no body. OnUpdateDonateList handles the GUILD_DONATE_DAY_LIST_RESP reply and
        // passes it on as GET_GUILD_DONATE_LOG.
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_DONATE_DAY_LIST_REQ,null);
    }
    /// <summary>
    /// 获取公会事件记录列表
    /// </summary>
    public void GetEventLogList() { 
        // Sent with no body. OnGetGuildEventLogList handles the EVEN_LIST_RESP reply and passes it
        // on as GET_GUILD_EVENT_LOG.
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.EVEN_LIST_REQ,null);
    }
    public void GetGuildStorageInfo() {
        // The request is skipped when the player has no guild info. It is also skipped when
        // storage goods are already held. GetGuildStorageInfoForce sends it without either check.
        if (ManagerTemplate<GuildManager>.instance.guildInfo == null) {
            return;
        }
        if (ManagerTemplate<GuildManager>.instance.guildStorageGoods != null) {
            return;
        }
        GetGuildStorageInfoForce();
    }
    public void ExchangeGuildStorageItem(long itemId) {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_STORAGE_BUY_REQ,new GuildStorageBuyReq{id=(int)itemId});
    }
    public void DiscardGuildStorageItem(long itemId) {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_STORAGE_DISCARD_REQ,new GuildStorageDiscardReq{id=itemId});
    }
    public void GetGuildStorageInfoForce() {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_STORAGE_INFO_REQ,new GuildStorageInfoReq());
    }
    void OnGetGuildEventLogList(params object[] args) {
        // Every handler here reads the decoded reply from args[1]. The as-cast yields null when
        // that object is of another type.
        EvenListResp resp=args[1] as EvenListResp;
        SendNotification(GuildNotes.GET_GUILD_EVENT_LOG,resp);
    }
    void OnUpdateDonateList(params object[] args) {
        GuildDonateDayListResp resp = args[1] as GuildDonateDayListResp;
        SendNotification(GuildNotes.GET_GUILD_DONATE_LOG,resp);
    }
    void OnInvoteResp(params object[] args) {
        GuildInvoteResp resp = args[1] as GuildInvoteResp;
        if (resp.result == 0) {
            TipsManager.ShowOTTip("guild_apply_suc");
            // Adds the guild id only when result is 0, so a failed reply leaves the guild
            // unmarked.
            ManagerTemplate<GuildManager>.instance.appliedGuildIDList.Add(resp.gid);
        }
        // This goes out after every apply reply, so listeners refresh the applied state even after
        // a failed apply.
        SendNotification(GuildNotes.GET_APPLIED_GUILD_COMP);
    }
    void OnCallAreaGiftComp(params object[] args) {
        GuildManorAwardResp resp = args[1] as GuildManorAwardResp;
        if (resp.result == 0) { 
            TipsManager.ShowOTTip("call_guild_area_gift_suc");
        }
    }
    void OnApplyAreaComp(params object[] args) {
        GuildManorApplyResp resp = args[1] as GuildManorApplyResp;
        if (resp.result == 0) {
            TipsManager.ShowOTTip("apply_guild_area_suc");
            // After a successful apply the manor list is requested again. Its reply comes back
            // through OnGetManorInfoListComp.
            GetManorListInfo();
        }
    }
    void OnCallAreaBossComp(params object[] args) {
        GuildManorBossResp resp = args[1] as GuildManorBossResp;
        if (resp.result == 0) { 
            TipsManager.ShowOTTip("call_guild_area_boss_suc");
        }
    }
    internal void CreateGuild(string name)
    {
        GuildCreateReq body = new GuildCreateReq();
        body.name = name;
        // The reply listener is added per call rather than in OnRegister. OnCreateGuildComp
        // removes it again.
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_CREATE_RESP, OnCreateGuildComp);
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_CREATE_REQ, body);
    }

    void OnCreateGuildComp(params object[] args)
    {
        // The handler removes itself before reading the body, so each registration handles one
        // reply.
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_CREATE_RESP, OnCreateGuildComp);
        GuildCreateResp resp = args[1] as GuildCreateResp;
        if (resp.result == 0) { 
            TipsManager.ShowOTTip("create_guild_suc");
            // On success GuildManager reloads the guild info, so the new guild shows up.
            ManagerTemplate<GuildManager>.instance.GetGuildInfo();
		}
    }
    public void GetApplyableGuildList(int page) {
        GuildListReq body = new GuildListReq();
        // The page number is sent as a short.
        body.page = (short)page;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_LIST_REQ, body);
		// The list request goes every time. The applied-guild id request goes only until the first
		// list reply is stored. For example, a second request for page 2 after page 1 came back
		// sends just GUILD_LIST_REQ.
		if(guildListPageInfoDict.Count==0){
			PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_INVOTE_LIST_FOR_PLAYER_REQ,null);
		}
    }
    void OnGetGuildListComp(params object[] args) {
        GuildListResp resp = args[1] as GuildListResp;
        totalPage = resp.total_page;
		// A repeated page replaces the stored reply, so the dictionary holds the newest data per
		// page.
		if(!guildListPageInfoDict.ContainsKey(resp.page)){
			 guildListPageInfoDict.Add(resp.page, resp);
		}else{
			 guildListPageInfoDict[resp.page] = resp;
		}
        SendNotification(GuildNotes.GET_APPLYABLE_GUILD_LIST_COMP,resp);
    }
    void OnGetAppliedGuildListComp(params object[] args) {
        GuildInvoteListForPlayerResp resp = args[1] as GuildInvoteListForPlayerResp;
        // A new list replaces the old one, so ids from earlier replies are dropped before the
        // reply's gids are added.
        ManagerTemplate<GuildManager>.instance.appliedGuildIDList = new List<long>();
        foreach (var i in resp.gids) {
            ManagerTemplate<GuildManager>.instance.appliedGuildIDList.Add(i.id);
        }
        SendNotification(GuildNotes.GET_APPLIED_GUILD_COMP);
    }

    void OnManagerGuildComp(params object[] args)
    {
        GuildManageResp resp = args[1] as GuildManageResp;
        // Only type 1 replies show a tip, with separate tips for success and failure. Other types
        // are ignored here.
        if (resp.type == 1) { 
            //lv up
            if (resp.result == 0) {
                TipsManager.ShowOTTip("guild_lv_up_suc");
            } else {
                TipsManager.ShowOTTip("guild_lv_up_fail");
            }
		}
    }


    public void ApplyEnterGuild(long id)
    {
        GuildInvoteReq body = new GuildInvoteReq();
        body.gid = id;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_INVOTE_REQ, body);
    }

	public void ExitGuild(){
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_QUIT_REQ,null);
    }

    public void EditGuildNotice(string notice)
    {
        GuildNoticeChangeReq body = new GuildNoticeChangeReq();
        body.notice = notice;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_NOTICE_CHANGE_REQ, body);
    }
	
	public void GetInfoBangPai(long id){
		GuildGetInfoReq bd=new GuildGetInfoReq();
		bd.guildid=id;
		PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_GET_INFO_REQ,bd);
	}
	
    internal void ApplyReject(object p)
    {
        MemberManageReq body = new MemberManageReq();
        // Sends type 3 with the given player ids, while ApplyPass sends type 2. The argument must
        // be a long[], or the cast throws InvalidCastException.
        body.type = 3;
        body.pids = (long[])p;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MEMBER_MANAGE_REQ, body);
    }

    internal void ApplyPass(object p)
    {
        MemberManageReq body = new MemberManageReq();
        body.type = 2;
        body.pids = (long[])p;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MEMBER_MANAGE_REQ, body);
    }
    internal void AppointPlayer(object p)
    {
        MemberManageReq body = new MemberManageReq();
        // p must be a MemberEditObj. Its type code and id list go straight into the request.
        MemberEditObj obj = p as MemberEditObj;
        body.type = obj.type;
        body.pids = obj.ids.ToArray();
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MEMBER_MANAGE_REQ, body);
    }
    public void GetMemberPlayerList()
    {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MEMBER_LIST_REQ,null);
    }
    void OnGetMemberPlayerComp(params object[] args)
    {
        // Removes its own listener before dispatching, then sends the body as GET_MEMBER_LIST_COMP
        // on EventManager rather than PureMVC.
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.MEMBER_LIST_RESP, OnGetMemberPlayerComp);
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, GuildNotes.GET_MEMBER_LIST_COMP, args[1]);
    }

    public void Contribute(int p)
    {
        DonateCurrencyReq body = new DonateCurrencyReq();
        // The currency type comes from p and the amount is fixed at 1000. Donate instead takes
        // both values from a DonateOBJ.
        body.type =(byte) p;
        body.amount = 1000;
        // 40005 is already registered in OnRegister; adding the same handler again is ignored, so
        // one copy stays registered.
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.DONATE_CURRENCY_RESP, OnDonateComp);
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.DONATE_CURRENCY_REQ, body);
    }

    void OnDonateComp(params object[] args)
    {
        DonateCurrencyResp resp = args[1] as DonateCurrencyResp;
        if (resp.result == 0)
        {
            TipsManager.ShowOTTip("donate_suc");
            // On success, the donate_count entry whose index equals the reply's type gains one. A
            // reply of type 2 increments the entry with index 2. If no entry matches, no count
            // changes, but the red point and the event still update.
            for (int i = 0; i < ManagerTemplate<GuildManager>.instance.memberInfo.donate_count.Length; i++)
            {
                if (ManagerTemplate<GuildManager>.instance.memberInfo.donate_count[i].index == resp.type)
                {
                    ManagerTemplate<GuildManager>.instance.memberInfo.donate_count[i].count++;
                    break;
                }
            }
            ManagerTemplate<GuildManager>.instance.UpdateGuildDonateRedPoint();
            PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, GuildNotes.CONTRIBUTE_TO_GUILD_COMP, args[1]);
        }
        else
        {
             TipsManager.ShowOTTip("donate_fail");
        }
    }

    public void UpgradeGuild(object p)
    {
        GuildManageReq body = new GuildManageReq();
        // Type 1 is the same code that OnManagerGuildComp checks before showing its level-up tips.
        body.type = 1;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_MANAGE_REQ, body);
    }

    public void Donate(DonateOBJ donateObj)
    {
        DonateCurrencyReq body = new DonateCurrencyReq();
        body.amount = donateObj.count;
        body.type = (byte)donateObj.type;
        
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.DONATE_CURRENCY_REQ, body);
    }

    public void GetManorListInfo()
    {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_MANOR_INFO_REQ, null);
    }

    void OnGetManorInfoListComp(params object[] args)
    {
        GuildManorInfoResp resp = args[1] as GuildManorInfoResp;
        // The reply is stored on GuildManager before SetMyManorInfo runs, so that call sees the
        // new data. The same body then goes out as an EventManager event.
        ManagerTemplate<GuildManager>.instance.mGMIR = resp;
        ManagerTemplate<GuildManager>.instance.SetMyManorInfo();
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, GuildNotes.GET_MANOR_LIST_INFO, args[1]);
    }
    public void ApplyFightArea(ApplyFightAreaObj obj) {
        GuildManorApplyReq req = new GuildManorApplyReq();
        // The manor id is narrowed to a short for the request, and the price is copied as given.
        req.manor_id = (short)obj.manorID;
        req.price = obj.price;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_MANOR_APPLY_REQ,req);
    }
    public void GotoGuildArea() { 
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.ENTER_MANOR_REQ,null);
    }
    /// <summary>
    /// 领取boss奖励
    /// </summary>
    public void GetGuildAreaBoss() {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_MANOR_BOSS_REQ,null);
    }
    /// <summary>
    /// 领取每日福利
    /// </summary>
    public void GetGuildAreaGift() {
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_MANOR_AWARD_REQ,null);
    }
    /// <summary>
    /// 本公会请愿
    /// </summary>
    public void GuildPetiton(object body){
        // The petition goes out only if the Society function is open for the player. Otherwise the
        // function's open hint is shown, or nothing when no config is found.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)PlayerManager.FunctionID.Society))
        {
            PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.PETITION_PLAYER_REQ,body);
        }
        else
        {
            var cfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex((int)PlayerManager.FunctionID.Society);
            if (cfg != null)
            {
                TipsManager.ShowTip(cfg.openHint);
            }
        }
    }
    public void GuildPetitonComp(object body){
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.RESPONSE_PETITION_REQ,body);
    }
    /// <summary>
    /// 自动申请入会
    /// </summary>
    public void GuildAutoApply(object body) {
        // The caller's body is sent unchanged with OPEN_CHECK_REQ.
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.OPEN_CHECK_REQ,body);
    }
}
/// <summary>
/// Carries the manor id and price that ApplyFightArea copies into a GuildManorApplyReq.
/// </summary>
public class ApplyFightAreaObj {
    public int manorID;
    public int price;
}
