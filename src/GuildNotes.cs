/// <summary>
/// Holds the string keys for guild messages, and each value equals its own constant name. Views
/// send some of them as the notification type under GuildCommand.NAME, such as CREATE_GUILD,
/// APPLY_ENTER_GUILD and GET_APPLYABLE_GUILD_LIST. GuildProxy uses others as PureMVC notification
/// names. It also dispatches CONTRIBUTE_TO_GUILD_COMP, GET_MANOR_LIST_INFO and GET_MEMBER_LIST_COMP
/// as PrireLin EventManager events instead. Listeners match on the string itself, so changing a
/// value cuts off whoever listens for it.
/// </summary>
public class GuildNotes{
	//城镇公会右上角ICON
	public const string GUILD_REF_HOST_PANEL="GUILD_REF_HOST_PANEL";
	//显示公会界面
	public const string GUILD_SHOW_PANEL = "GUILD_SHOW_PANEL";
	//创建公会
	public const string CREATE_GUILD = "CREATE_GUILD";
	//获取可申请公会列表
	public const string GET_APPLYABLE_GUILD_LIST = "GET_APPLYABLE_GUILD_LIST";
	//获取可申请公会列表返回
	public const string GET_GUILD_LIST_COMP = "GET_GUILD_LIST_COMP";
	//获取公会信息返回
	public const string GET_GUILD_INFO_COMP = "GET_GUILD_INFO_COMP";
	//编辑公会公告
	public const string EDIT_GUILD_NOTICE = "EDIT_GUILD_NOTICE";
	//申请加入公会
	public const string APPLY_ENTER_GUILD = "APPLY_ENTER_GUILD";
	//退出公会
	public const string EXIT_GUILD = "EXIT_GUILD";
	//获取申请玩家
	public const string GET_APPLIED_PLAYER_LIST = "GET_APPLIED_PLAYER_LIST";
	//获取申请玩家返回
	public const string GET_APPLIED_PLAYER_LIST_COMP = "GET_APPLIED_PLAYER_LIST_COMP";
	//审核通过
	public const string APPLY_PASS = "APPLY_PASS";
	//审核不通过
	public const string APPLY_REJECT = "APPLY_REJECT";
	//任命职位
	public const string APPOINT_PLAYER = "APPOINT_PLAYER";
	//获取玩家列表返回
	public const string GET_MEMBER_LIST_COMP = "GET_MEMBER_LIST_COMP";
	//获取公会成员列表
	public const string GET_MEMBER_LIST = "GET_MEMBER_LIST";
	//获取公会升级信息
	public const string GET_GUILD_UPGRADE_INFO = "GET_GUILD_UPGRADE_INFO";
	//获取公会升级信息返回
	public const string GET_GUILD_UPGRADE_INFO_COMP = "GET_GUILD_UPGRADE_INFO_COMP";
	//升级公会
	public const string UPGRADE_GUILD = "UPGRADE_GUILD";
	//捐献公会
	public const string CONTRIBUTE_TO_GUILD = "CONTRIBUTE_TO_GUILD";
	//捐献公会回应
	public const string CONTRIBUTE_TO_GUILD_COMP = "CONTRIBUTE_TO_GUILD_COMP";
	//选择公会成员信息
	public const string SELECT_MEMBER = "SELECT_MEMBER";
	//帮会列表
	public const string GET_MEMBER_LIST_BANGHUI = "GET_MEMBER_LIST_BANGHUI";
	//选择帮派
	public const string SELECT_GUILD_BT = "SELECT_GUILD_BT";
	//帮派关系
	public const string GUILD_BANGHUI_GUANXI = "GUILD_BANGHUI_GUANXI";
	//帮派关系tips
	public const string GUILD_YAOQING_TONGMENG = "GUILD_YAOQING_TONGMENG";
	//帮派界面结盟状态
	public const string GUILD_SHOW_JIEMENG_PANEL = "GUILD_SHOW_JIEMENG_PANEL";
	//帮派界面领地状态
	public const string GUILD_SHOW_AREA_PANEL = "GUILD_SHOW_AREA_PANEL";

	public const string GUILD_GET_INFO_BANGPAI = "GUILD_GET_INFO_BANGPAI";

	public const string GUID_SENT_GUANXI_lIST = "GUID_SENT_GUANXI_lIST";

	public const string GUILD_DONATE = "GUILD_DONATE";
	public const string CLOSE_MEMBER_INFO_VIEW = "CLOSE_MEMBER_INFO_VIEW";
	public const string UPDATE_GUILD_RANK_INFO_LIST = "UPDATE_GUILD_RANK_INFO_LIST";
	public const string JOIN_NEW_GUILD = "JOIN_NEW_GUILD";
	//更新捐献记录
	public const string UPDATE_DONATE_LOG = "UPDATE_DONATE_LOG";
	//获取领地列表
	public const string GET_MANOR_LIST_INFO = "GET_MANOR_LIST_INFO";
	//领地相关
	public const string GET_GUILD_MANOR_INFO_COMP = "GET_GUILD_MANOR_INFO_COMP";
	public const string GET_GUILD_MANOR_STAGE_COMP = "GET_GUILD_MANOR_STAGE_COMP";
	public const string APPLY_AREA_FIGHT = "APPLY_AREA_FIGHT";
	public const string GOTO_GUILD_AREA = "GOTO_GUILD_AREA";
	public const string GET_GUILD_AREA_GIFT = "GET_GUILD_AREA_GIFT";
	public const string GET_GUILD_AREA_BOSS = "GET_GUILD_AREA_BOSS";
	public const string APPLY_GUILD_COMP = "APPLY_GUILD_COMP";
	public const string GET_GUILD_MEMBER_INFO = "GET_GUILD_MEMBER_INFO";
	public const string UPDATE_AREA_FIGHT_RANK_VIEW = "UPDATE_AREA_FIGHT_RANK_VIEW";
	public const string UPDATE_AREA_FIGHT_BLOOD_VIEW = "UPDATE_AREA_FIGHT_BLOOD_VIEW";
	public const string GET_GUILD_WAR_INFO_COMP = "GET_GUILD_WAR_INFO_COMP";
	//Apply Guild View
	public const string GET_APPLYABLE_GUILD_LIST_COMP = "GET_APPLYABLE_GUILD_LIST_COMP";
	/// <summary>
	/// GuildProxy sends this with no body in two cases. One is after the applied-guild id list is
	/// rebuilt. The other is after every single apply reply, success or failure.
	/// </summary>
	public const string GET_APPLIED_GUILD_COMP="GET_APPLIED_GUILD_COMP";
	public const string REFRESH_APPLY_GUILD_VIEW="REFRESH_APPLY_GUILD_VIEW";

	/// <summary>
	/// GuildProxy.OnUpdateDonateList sends this with the GuildDonateDayListResp as its body.
	/// </summary>
	public const string GET_GUILD_DONATE_LOG = "GET_GUILD_DONATE_LOG";
	/// <summary>
	/// GuildProxy.OnGetGuildEventLogList sends this with the EvenListResp as its body.
	/// </summary>
	public const string GET_GUILD_EVENT_LOG="GET_GUILD_EVENT_LOG";
	public const string REFRESH_GUILD_LOG_VIEW="REFRESH_GUILD_LOG_VIEW";
	public const string ARRANGE_MEMBER_POSITION="ARRANGE_MEMBER_POSITION";
	public const string GUILD_QUIT="GUILD_QUIT";
	public const string GUILD_QUIT_HINT = "GUILD_QUIT_HINT";
	//公会界面 公会大厅高亮
	public const string GUILD_HALL_SHINE = "GUILD_HALL_SHINE";
	//公会界面 公会成员高亮
	public const string GUILD_MEMBER_SHINE = "GUILD_MEMBER_SHINE";

	//本公会请愿领地战
	public const string GUILD_PETITION_PLAYER="GUILD_PETITION_PLAYER";
	public const string GUILD_PETITION_COMP="GUILD_PETITION_COMP";

	//自动申请入会
	public const string GUILD_AUTO_APPLY="GUILD_AUTO_APPLY";

	//公会仓库
	public const string GUILD_STORAGE_SELECT_ITEM="GUILD_STORAGE_SELECT_ITEM";
	public const string GUILD_STORAGE_SELECT_ITEM_WITH_INV="GUILD_STORAGE_SELECT_ITEM_WITH_INV";
}
