/// <summary>
/// Notification strings for the dungeon feature. Some are Names that DungeonsMediator listens for.
/// Others are Types that DungeonsCommand switches on under the single name DungeonsCommand.NAME.
/// Matching compares the string values, so a sender and a receiver only meet if they use the same
/// value.
/// </summary>
public class DungeonsNotes
{
    /// <summary>
    /// A notification Name handled by DungeonsMediator, which opens the floor panel's page 2.
    /// </summary>
    public const string SHOW_DUNGEON_TEAM_PANEL = "SHOW_DUNGEON_TEAM_PANEL";

    /// <summary>
    /// Its value differs in spelling from the identifier. Only the value is compared, so senders
    /// should use this constant, not a typed-out copy of the name.
    /// </summary>
    public const string DUNGEONS_SHOW_PANEL = "DUNGEONES_SHOW_PANEL"; //是否显示副本栏
    public const string DUNGEONS_ENTER = "DUNGEONS_ENTER"; //进入副本
    public const string DUNGEONS_QUIT = "DUNGEONS_QUIT"; //退出副本
    public const string DUNGEONS_ENTER_NEXT_CHONGLOU = "DUNGEONS_ENTER_NEXT_CHONGLOU"; //进入下一重楼
    /// <summary>
    /// Not handled by DungeonsCommand or DungeonsMediator.
    /// </summary>
    public const string Dung_Pro_Update = "Dung_Pro_Update"; //副本进度更新
    public const string Dung_chaAwareGet_isSuc = "Dung_chaAwareGet_isSuc"; //成功领取副本某章节奖励
    public const string Dung_enteredLVPass = "Dung_enteredLVPass"; //进入某个副本关卡


    /// <summary>
    /// Used as a Type under DungeonsCommand.NAME, with a DungeonEnterReq body.
    /// </summary>
    public const string DUNGEONS_FLOOR_ENTER = "DUNGEONS_FLOOR_ENTER"; //进入镇妖台层
    public const string DUNGEONS_RequestLatestAllInfo = "DUNGEONS_RequestLatestAllInfo"; //MainChapterStageState
    /// <summary>
    /// A Name for DungeonsMediator, with an int floor number as the body.
    /// </summary>
    public const string DUNGEONS_FLOOR_UPDATE = "DUNGEONS_FLOOR_UPDATE"; //镇妖台层更新

    public const string DUNGEONS_RequestChapterAwareInfo = "DUNGEONS_RequestChapterAwareInfo"; //领取奖励

    public const string DUNGEONS_FLOOR_SHAOTANGBEGIN = "DUNGEONS_FLOOR_SHAOTANGBEGIN"; //烧塘
    public const string DUNGEONS_FLOOR_SHAOTANGEND = "DUNGEONS_FLOOR_SHAOTANGEND"; //烧塘结束

    public const string DUNGEONS_FLOOR_RESET = "DUNGEONS_FLOOR_RESET"; //重置

    /// <summary>
    /// Needs a DungeonMainLineTransferReq body, which the command casts directly.
    /// </summary>
    public const string DUNGEONS_TRANS = "DUNGEONS_TRANS"; //章节传送

    public const string DUNGEONS_SHAODANG = "DUNGEONS_SHAODANG"; //烧荡

    public const string DUNGEONS_BUF = "DUNGEONS_BUF"; //烧重楼buf

    public const string DUNGEONS_VIP_RESET_FLOOR = "DUNGEONS_VIP_RESET_FLOOR"; //vip重置副本

    public const string DUNGEONS_BUY_STA = "DUNGEONS_BUY_STA"; // 兑换体力

    /// <summary>
    /// The body is a boxed int dungeon id.
    /// </summary>
    public const string DUNGEONS_RESET_MAIN = "DUNGEONS_RESET_MAIN"; //重置章节

    public const string DUNGEONS_LUEDUO = "DUNGEONS_LUEDUO"; //掠夺
    public const string DUNGEONS_DETAIL = "DUNGEONS_DETAIL"; //查看详情 
    public const string DUNGEONS_PRACTICEINFO = "DUNGEONS_PRACTICEINFO"; //切换对手
    public const string DUNGEONS_ZHANLIN = "DUNGEONS_ZHANLIN"; //占领资源
    public const string DUNGEONS_BUYCD = "DUNGEONS_BUYCD"; //购买cd时间
    public const string DUNGEONS_BUYTIMECE = "DUNGEONS_BUYTIMECE"; //购买次数
    public const string DUNGEONS_FIRSTREARD = "DUNGEONS_FIRSTREARD"; //首通奖励领取

    /// <summary>
    /// BossHome2 sends this type with a DungeonMainLineTransferBossReq body.
    /// </summary>
    public const string DUNGEONS_BOSSHOME_ENTER = "DUNGEONS_BOSSHOME_ENTER"; //进入BOSS页面
    public const string DUNGEONS_BOSSHOME_LEAVE = "DUNGEONS_BOSSHOME_LEAVE"; //离开BOSS页面
    public const string DUNGEONS_BOSSNUMEX = "DUNGEONS_BOSSNUMEX"; //BOSS数量
    public const string DUNGEONS_EXPREARD = "DUNGEONS_EXPREARD"; //离开BOSS奖励
    public const string ENCOUNTER_GET_PAGE = "ENCOUNTER_GET_PAGE"; //get page information
    /// <summary>
    /// Not handled by DungeonsCommand or DungeonsMediator.
    /// </summary>
    public const string ENCOUNTER_PAGE_INFO = "ENCOUNTER_PAGE_INFO"; //page information
    public const string ENCOUNTER_ENTER_REQ = "ENCOUNTER_ENTER_REQ"; // enter encounter map
    /// <summary>
    /// JingliBuy sends this type as the literal string "ENCOUNTER_BUY_REQ", and DungeonsCommand has
    /// no case for it.
    /// </summary>
    public const string ENCOUNTER_BUY_REQ = "ENCOUNTER_BUY_REQ";

    public const string ENCOUNTER_RESPONSE_HELP_REQ = "ENCOUNTER_RESPONSE_HELP_REQ"; //response help

    /// <summary>
    /// Sent with an untyped body, which the proxy forwards as is.
    /// </summary>
    public const string ENTER_GOLDEN_MINE = "ENTER_GOLDEN_MINE";
    public const string ENTER_GOLDEN_MINE_CALLBACK = "ENTER_GOLDEN_MINE_CALLBACK";
    public const string ENTER_PK = "ENTER_PK";
    public const string ENTER_KING_OF_PK_CALLBACK = "ENTER_KING_OF_PK_CALLBACK";

    /// <summary>
    /// Not handled by DungeonsCommand or DungeonsMediator.
    /// </summary>
    public const string DUNGEON_REWARD_STATISTICS_UPDATE = "DUNGEON_REWARD_STATISTICS_UPDATE";
}
