/// <summary>
/// Holds the string names for activity notifications and events. Most values match their constant
/// names; ACTIVITY_REQ_REWARD is the exception, with a value prefixed NEW_. ActivityCommand matches
/// some of these against a notification's Type, ActivityMediator matches others against its Name,
/// and some are used as event names on ActivityManager, so each string must stay unique among those
/// it is compared with.
/// </summary>
public class ActivityNotes 
{
    //刷新Panel UI数据
    public const string ACTIVITY_REF_PANEL = "ACTIVITY_REF_PANEL";
    

    public const string ACTIVITY_JUMP_LIMITED_SALES = "ACTIVITY_JUMP_LIMITED_SALES"; //跳转到限时特价面板

    public const string ACTIVITY_REQ_RANK_DATA = "ACTIVITY_REQ_RANK_DATA";//请求活动面板数据 
    public const string ACTIVITY_UPDATE_RANK_VIEW = "ACTIVITY_UPDATE_RANK_VIEW";//请求服务器面板数据 

    public const string ACTIVITY_GET_ONLINE_REWARD = "ACTIVITY_GET_ONLINE_REWARD";//请求试玩登陆领取担保
    public const string ACTIVITY_GET_WIFI_REWARD = "ACTIVITY_GET_WIFI_REWARD";//请求wifi登陆领奖
    public const string ACTIVITY_GET_ONLINE_REWARD_SUCCESS = "ACTIVITY_GET_ONLINE_REWARD_SUCCESS";//领取成功

    public const string ACTIVITY_ONLINE_REWARD_UPDATE = "ACTIVITY_ONLINE_REWARD_UPDATE";//试玩奖励刷新
    public const string ACTIVITY_WIFI_REWARD_UPDATE = "ACTIVITY_WIFI_REWARD_UPDATE";//wifi奖励刷新
    public const string GET_ACTIVITY_WIFI_REWARD_SUC = "GET_ACTIVITY_WIFI_REWARD_SUC";

    public const string ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE = "ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE";  //更新开服7日活动面板

    public const string ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL = "ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL";

    public const string ACTIVITY_REQ_REWARD = "NEW_ACTIVITY_REQ_REWARD";

    public const string GROW_GIFT_GET_REWARD = "GROW_GIFT_GET_REWARD";

    public const string GET_ACCUMULATION_REWARD = "GET_ACCUMULATION_REWARD";//累计消费活动请求
    public const string NEW_GET_ACCUMULATION_REWARD = "NEW_GET_ACCUMULATION_REWARD";//累计消费活动请求
}
