
/// <summary>
/// 全局消息定义
/// 显示对象组名，object或event，内容为消息名称
/// </summary>
public class GameEvent
{
    /// <summary>
    /// Each name on this line takes its value from a constant in TaskNotes, so the two names hold
    /// the same event string; this compiles only because those members are const as well.
    /// </summary>
    public const string ACTIVE_SHOURTCUT_INFO = TaskNotes.ACTIVE_SHOURTCUT_INFO, UPDATE_SHOURTCUT_INFO = TaskNotes.UPDATE_SHOURTCUT_INFO, UPDATE_VITALITY_INFO = TaskNotes.UPDATE_VITALITY_INFO, SHOW_BY_BUFFCLICK = TaskNotes.SHOW_BY_BUFFCLICK, HIDE_BY_BUFFCLICK = TaskNotes.HIDE_BY_BUFFCLICK;
    /// <summary>
    /// PARTY_INFO_UDPATE comes from PartyNotes and is a different member from the PARTY_INFO_UPDATE
    /// declared further down; their strings need not be equal, so the code that sends it and the
    /// code that handles it must use the same one.
    /// </summary>
    public const string BACKPACK_NEW_ITEM_ADD = BackPackNotes.BACKPACK_NEW_ITEM_ADD, GET_GUILD_INFO_COMP = GuildNotes.GET_GUILD_INFO_COMP, SKILL_LEARN_NEW_SKILL = SkillNotes.SKILL_LEARN_NEW_SKILL, PARTY_INFO_UDPATE = PartyNotes.PARTY_INFO_UDPATE;
    /// <summary>
    /// All four names come from TownNotes; const values are copied into each caller at build time,
    /// so a change made there reaches users of these aliases only once they are recompiled.
    /// </summary>
    public const string TOWN_BUFF_UPDATE = TownNotes.TOWN_BUFF_UPDATE, TOWN_PANLE_FUN_OPEN = TownNotes.TOWN_PANLE_FUN_OPEN, TOWN_AUTO_EQUIP_SKILL = TownNotes.TOWN_AUTO_EQUIP_SKILL, TOWN_SHOW_MAINMENU_HINT = TownNotes.TOWN_SHOW_MAINMENU_HINT;
    /// <summary>
    /// Declared static rather than const, so the value is read at run time, any code may reassign
    /// it, and it cannot be used as a switch case label or an attribute argument.
    /// </summary>
    public static string STOP_PATH_GUIDE = "STOP_PATH_GUIDE";
    /// <summary>
    /// Has the same non-const form and limits as STOP_PATH_GUIDE, and is a different string from
    /// CANCEL_PATH_GUIDE and MINI_MAP_PATH_GUIDE declared below.
    /// </summary>
    public static string START_PATH_GUIDE = "START_PATH_GUIDE";

    /// <summary>
    /// From here on most literals spell their own identifier, so an event string found in a log can
    /// be searched back to its constant; keeping to this when adding a name also keeps values
    /// distinct, because identifiers in one class must differ.
    /// </summary>
    public const string ON_CLICK = "ON_CLICK";
    /// <summary>
    /// The five TOUCH_ names here, and TOUCH_UI, TOUCH_EX and TOUCH_BUTTON further down, are eight
    /// different strings; none equals another.
    /// </summary>
    public const string TOUCH_ROAD = "TOUCH_ROAD";
    public const string TOUCH_TARGET = "TOUCH_TARGET";
    public const string TOUCH_PLAYER = "TOUCH_PLAYER";
    public const string TOUCH_ITEM = "TOUCH_ITEM";
    public const string TOUCH_GROUND = "TOUCH_GROUND";
    public const string FIND_TARGET = "FIND_TARGET";
    /// <summary>
    /// The literal has no underscore where the identifier has one, so code that compares raw
    /// strings must use TOUCHCLOSE as written here.
    /// </summary>
    public const string TOUCH_CLOSE = "TOUCHCLOSE";
    /// <summary>
    /// GAME_LOGINED, SKD_LOGIN_COMPLETE and REGISTER_USER_SUC are three different strings, so code
    /// that has to react to all three must check for each one.
    /// </summary>
    public const string GAME_LOGINED = "GAME_LOGINED";
    public const string SWIPE_END = "SWIPE_END";
    public const string SWIPE_START = "SWIPE_START";

    /// <summary>
    /// Each value, being const, is embedded at every place that uses it; changing a literal without
    /// rebuilding every assembly that references it leaves those callers with the old string.
    /// </summary>
    public const string WHEEL_BIG_ROLL_RANKING_INFO = "WHEEL_BIG_ROLL_RANKING_INFO";
    public const string MAIN_LINE_DUNGEON_INFO_UPDATE = "MAIN_LINE_DUNGEON_INFO_UPDATE";
    public const string GAME_FEVENTDATA = "GAME_FEVENTDATA";
    public const string PING_STATUS_CHANGE = "PING_STATUS_CHANGE";
    public const string PANEL_OPENED = "PANEL_OPENED";
    public const string MINI_MAP_PATH_GUIDE = "MINI_MAP_PATH_GUIDE";
    public const string AUTO_ATK_STATE_CHANGE = "AUTO_ATK_STATE_CHANGE";
    public const string SHOW_ESCORT_CAR = "SHOW_ESCORT_CAR";
    public const string ENTER_CROSS_FIGHT_SCENE = "ENTER_CROSS_FIGHT_SCENE";

    /// <summary>
    /// Differs from RESET_SKILL_CD further down, so code that waits for one of these strings is not
    /// triggered by the other.
    /// </summary>
    public const string SKILL_CD_OVER = "SKILL_CD_OVER";
    public const string GUIDE_HINT_EVENT = "GUIDE_HINT_EVENT";


    /// <summary>
    /// 七日登陆
    /// </summary>
    public const string CLICK_SEVEN_LOGIN_DAY_ITEM = "CLICK_SEVEN_LOGIN_DAY_ITEM";
    /// <summary>
    /// Forms a second, separate string next to CLICK_SEVEN_LOGIN_DAY_ITEM above.
    /// </summary>
    public const string SEVEN_LOGIN_RESP_UPDATE = "SEVEN_LOGIN_RESP_UPDATE";
    /// <summary>
    /// 商贸炼兵
    /// </summary>
    public const string INNER_EXCHANGE_SUCCEED = "INNER_EXCHANGE_SUCCEED";
    /// <summary>
    /// Has the INNER_ prefix like INNER_EXCHANGE_SUCCEED above but is its own string.
    /// </summary>
    public const string INNER_LEVEL_UP_SUCCEED = "INNER_LEVEL_UP_SUCCEED";
    public const string BOSS_INFO_UPDATE = "BOSS_INFO_UPDATE";
    public const string PLAYER_SOBER = "PLAYER_SOBER";
    public const string CLEAR_BILIBILI = "CLEAR_BILIBILI";
    /// <summary>
    /// UPDATE_PLAYER_INFO on the next line is a prefix of this value, so only an exact string
    /// comparison tells the two apart.
    /// </summary>
    public const string UPDATE_PLAYER_INFO_VIP = "UPDATE_PLAYER_INFO_VIP";
    public const string UPDATE_PLAYER_INFO = "UPDATE_PLAYER_INFO";
    public const string FETCH_TARGET_PLAYER_DATA = "FETCH_TARGET_PLAYER_DATA";
    public const string PLAYER_COIN_CHANGE = "PLAYER_COIN_CHANGE";
    public const string PLAYER_GOLD_CHANGE = "PLAYER_GOLD_CHANGE";
    public const string UPDATE_WORLDBOSS_REWARD_REDPOINT = "UPDATE_WORLDBOSS_REWARD_REDPOINT";

    /// <summary>
    /// EQUIP_SKILL_UPDATE, SKILL_UPDATE, SKILLINFO_UPDATE and EQUIPSKILLSLOT_UPDATE are four
    /// different strings whose underscores differ, so choose between them by exact spelling.
    /// </summary>
    public const string EQUIP_SKILL_UPDATE = "EQUIP_SKILL_UPDATE";
    public const string SKILL_UPDATE = "SKILL_UPDATE";
    public const string TOUCH_UI = "TOUCH_UI";
    public const string TOUCH_EX = "TOUCH_EX";
    public const string TOUCH_BUTTON = "TOUCH_BUTTON";
    public const string UI_CAMERA_TOUCN_ENABLE = "UI_CAMERA_TOUCN_ENABLE";
    public const string TEAM_DUNGEONS_DAMAGE_UPDATE = "TEAM_DUNGEONS_DAMAGE_UPDATE";
    /// <summary>
    /// SCENE_ENTERED, SCENE_PREPARED below and SCENE_INITED further down are three separate names,
    /// so each has to be raised and handled on its own.
    /// </summary>
    public const string SCENE_ENTERED = "SCENE_ENTERED";
    public const string REALIVE = "REALIVE";
    /// <summary>
    /// 场景准备就绪
    /// </summary>
    public const string SCENE_PREPARED = "SCENE_PREPARED";
    public const string MAP_UPDATE = "MAP_UPDATE";

    public const string HERO_ACTION_CHANGE = "HERO_ACTION_CHANGE";

    public const string MANEKINEKO_PLAY_RESP = "MANEKINEKO_PLAY_RESP";
    public const string MANEKINEKO_REWARD_RESP = "MANEKINEKO_PLAY_RESP";


    //背包相关

    public const string BACKPACK_UPDATE = "BACKPACK_UPDATE";
    /// <summary>
    /// EQUIPMENT_UPDATE differs from EQUIPSLOT_UPDATE two lines down; each of the four backpack
    /// names here is its own string.
    /// </summary>
    public const string EQUIPMENT_UPDATE = "EQUIPMENT_UPDATE";
    public const string SLOT_UPDATE = "SLOT_UPDATE";
    public const string EQUIPSLOT_UPDATE = "EQUIPSLOT_UPDATE";

    //仓库相关
    public const string COMMON_STORAGE_UPDATE = "COMMON_STORAGE_UPDATE";
    /// <summary>
    /// A different string from COMMON_STORAGE_UPDATE above, so code that needs both must handle
    /// each name.
    /// </summary>
    public const string STORAGE_DATA_READY = "STORAGE_DATA_READY";

    public const string STORAGE_ONEKEY_SELL = "STORAGE_ONEKEY_SELL";

    public const string CHECK_OTHER_INSURE = "CHECK_OTHER_INSURE";  //查看某个玩家全身防御

    //技能相关
    public const string SKILLINFO_UPDATE = "SKILLINFO_UPDATE";
    public const string SKILLSLOT_UPDATE = "SKILLSLOT_UPDATE";
    public const string EQUIPSKILLSLOT_UPDATE = "EQUIPSKILLSLOT_UPDATE";

    public const string JOYSTICKSTATUS_UPDATE = "JOYSTICKSTATUS_UPDATE";


    /// <summary>
    /// CURHP_UPDATE and MAXHP_UPDATE are separate strings, so current and maximum HP are announced
    /// under different names.
    /// </summary>
    public const string CURHP_UPDATE = "CURHP_UPDATE";
    public const string MAXHP_UPDATE = "MAXHP_UPDATE";

    //队伍相关
    public const string PARTY_INFO_UPDATE = "PARTY_INFO_UPDATE";

    //打造相关
    public const string CRAFT_SLOT_UPDATE = "CRAFT_SLOT_UPDATE";

    public const string CRAFT_CHOOSE_METERIAL = "CRAFT_CHOOSE_METERIAL";

    /// <summary>
    /// Pairs with CRAFT_DONE_CRAFTANI below; the start and done names are distinct strings.
    /// </summary>
    public const string CRAFT_START_CRAFTANI = "CRAFT_START_CRAFTANI";

    public const string CRAFT_DONE_CRAFTANI = "CRAFT_DONE_CRAFTANI";

    //精细相关
    public const string EQUIP_PART_STRENGTH_CHOOSE = "EQUIP_PART_STRENGTH_CHOOSE";
    public const string EQUIP_PART_STRENGTH_RESULT = "EQUIP_PART_STRENGTH_RESULT";

    public const string EQUIP_ON = "EQUIP_ON";

    //聊天相关
    public const string INSTANTMESSAGE_LIST_UPDATE="INSTANTMESSAGE_LIST_UPDATE";

    //交易相关
    public const string TRADE_CHOOSE_ITEMS = "TRADE_CHOOSE_ITEMS";
    /// <summary>
    /// TRADE_START and TRADE_END are a pair of distinct strings, and the TRANSACTION_ names further
    /// down form a separate family, so no TRADE_ name equals a TRANSACTION_ name.
    /// </summary>
    public const string TRADE_START = "TRADE_START";
    public const string TRADE_END = "TRADE_END";
    public const string TRADE_OVERLOAD = "TRADE_OVERLOAD";
    public const string TRADE_CANCE_ITEM = "TRADE_CANCE_ITEM";
    //帮派相关
    public const string GET_GUILD_LIST_COMP = "GET_GUILD_LIST_COMP";
    //行走相关
    public const string HERO_MOVE = "HERO_MOVE";

    //寻路相关
    public const string UI_SHOW_PLANE = "UI_SHOW_PLANE";//显示遮罩 
    public const string UI_CLOSE_PLANE = "UI_CLOSE_PLANE";//关闭遮罩
    public const string ARRIVED_POSITION = "ARRIVED_POSITION";//到达位置
    public const string NAVIGATION_START = "NAVIGATION_START";//寻路开始
    public const string USER_INPUT = "USER_INPUT";//玩家输入
    public const string CANCEL_COLLECT = "CANCEL_COLLECT";
    public const string JOY_STICK_MOVE_END = "JOY_STICK_MOVE_END";

    //政帮祝福
    public const string GUILD_SHINE_MEMBER = "GUILD_SHINE_MEMBER";
    public const string GUILD_COLLECT_FRUITS = "GUILD_COLLECT_FRUITS";
    public const string GUILD_WISHING_UPDATED = "GUILD_WISHING_UPDATED";
    public const string GUILD_NUGGETS_UPDATED = "GUILD_NUGGETS_UPDATED";
    public const string GUILD_STORAGE_GOODS_UPDATED = "GUILD_STORAGE_GOODS_UPDATED";
    public const string GUILD_DUNGEON_PROGRESS_UPDATED = "GUILD_DUNGEON_PROGRESS_UPDATED";
    public const string GUILD_PRESENT_INFO_UPDATED = "GUILD_PRESENT_INFO_UPDATED";
    public const string GUILD_PRESENT_STATUS_UPDATED = "GUILD_PRESENT_STATUS_UPDATED";
    public const string GUILD_LEARN_SKILL_RESPONSED = "GUILD_LEARN_SKILL_RESPONSED";
    /// <summary>
    /// 宝石面板
    /// </summary>
    public const string GEM_SLOT_UPDATE = "GEM_SLOT_UPDATE";

    /// <summary>
    /// This one is const, unlike the static STOP_PATH_GUIDE at the top of the class, so it can be
    /// used in switch case labels where that one cannot.
    /// </summary>
    public const string CANCEL_PATH_GUIDE = "CANCEL_PATH_GUIDE";

    /// <summary>
    /// 玩家外观信息更新
    /// </summary>
    public const string PLAYER_IMAGE_UPDATE = "PLAYER_IMAGE_UPDATE";

    public const string SELECT_FACE = "SELECT_FACE";
    public const string SELECT_FIGHT_TARGET = "SELECT_FIGHT_TARGET";

    /// <summary>
    /// 拾取物品
    /// </summary>
    public const string PICK_ITEM = "PICK_ITEM";

    public const string UPDATE_SOUND_SETTING = "UPDATE_SOUND_SETTING";

    public const string TIPS_DISACTIVE = "TIPS_DISACTIVE";

    /// <summary>
    /// 得到玩家的功能列表
    /// </summary>
    public const string PLAYER_GET_OWN_FUNC_LIST = "PLAYER_GET_OWN_FUNC_LIST";

    public const string REGISTER_USER_SUC = "REGISTER_USER_SUC";//注册账号成功
    /// <summary>
    /// 摄像机位置发生改变 主要给ui使用
    /// </summary>
    public const string CANERA_REPOSITIONED = "CANERA_REPOSITIONED";
    //战斗状态发生变化
    public const string FIGHT_STATE_CHANGE = "FIGHT_STATE_CHANGE";
    //英雄方向发生变化
    public const string HERO_DIRECTION_CHANGE = "HERO_DIRECTION_CHANGE";
    //创建角色成功
    public const string CREAT_ROLE_SUC = "CREAT_ROLE_SUC";
    //请求英雄信息
    public const string GET_HERO_INFO = "GET_HERO_INFO";
    //地图格子初始化成功
    public const string INIT_MAP_GRID = "INIT_MAP_GRID";
    //设置活动技能
    public const string SET_ACTIVE_SKILL = "SET_ACTIVE_SKILL";
    //第一次进入地图
    public const string FIRST_ENTER_MAP = "FIRST_ENTER_MAP";
    public const string ANI_RES_LOAD_COMP = "ANI_RES_LOAD_COMP";
    public const string SKD_LOGIN_COMPLETE = "SKD_LOGIN_COMPLETE";
    public const string PER_MIN_UPDATE = "PER_MIN_UPDATE";
    public const string UPDATE_30DAYS_INFO = "UPDATE_30DAYS_INFO";
    public const string UPDATE_CAMP_WAR_STATE = "UPDATE_CAMP_WAR_STATE";
    public const string DISCONNECT_SHOW_PANEL = "DISCONNECT_SHOW_PANEL";
    public const string SCENE_INITED = "SCENE_INITED";
    public const string SKILL_ITEM_SELECT = "SKILL_ITEM_SELECT";
    public const string PLAYER_USER_SKILL_SUCCESS = "PLAYER_USER_SKILL_SUCCESS";
    public const string EAT_DRUG = "EAT_DRUG";
    public const string REFRESH_ESCORT_COMMON = "REFRESH_ESCORT_COMMON";   //押镖刷新口号更新
    public const string SHOW_OR_HIDE_BOSS_SCENE_HPBAR = "ANI_RES_LOAD_COMP";   //显示/隐藏世界显示HP UI
    public const string LUCK_OIL_INFO = "LUCK_OIL_INFO";   //幸运转盘POS UI 信息
    /// <summary>
    /// Begins with the value of USER_INPUT, so only an exact comparison separates the two.
    /// </summary>
    public const string USER_INPUT_ATK = "USER_INPUT_ATK";  //玩家摇杆输入方向时攻击一下
    public const string SAO_DANG_START = "SAO_DANG_START";  //挂机扫荡开始
    /// <summary>
    /// PLAYER_LEVEL_UP and UPDATE_PLAYER_LV further down are different strings, and each has to be
    /// matched separately.
    /// </summary>
    public const string PLAYER_LEVEL_UP = "PLAYER_LEVEL_UP";

    public const string STONE_POS = "STONE_POS";
    public const string FASHION_OPEN_PANEL = "FASHION_OPEN_PANEL";


    public const string UPDATA_MOUNT_FASHION_PANEL = "UPDATA_MOUNT_FASHION_PANEL";
    public const string SHOW_ONE_FUWEN_INFO = "SHOW_ONE_FUWEN_INFO";  //显示某一个ID的符文的信息
    //历练
    public const string UPDATE_ADVENTURE_PANEL = "UPDATE_ADVENTURE_PANEL";

    //副本层数信息更新
    public const string UPDATE_DUNGEON_LAYER_INFO = "UPDATE_DUNGEON_LAYER_INFO";

    public const string UPDATE_FORBIDDEN_TIMES = "UPDATE_FORBIDDEN_TIMES";

    public const string OPEN_DUNGEON_CHALLENGE = "OPEN_DUNGEON_CHALLENGE";

    public const string REFRESH_CHOOSED_PART_STONE_INFOS = "REFRESH_CHOOSED_PART_STONE_INFOS";//刷新当前部位上所有宝石信息
    /// <summary>
    /// PUTON_STONE and PUTOFF_STONE are a pair of separate strings, and
    /// REFRESH_CHOOSED_PART_STONE_INFOS above is a third.
    /// </summary>
    public const string PUTON_STONE = "PUTON_STONE";
    public const string PUTOFF_STONE = "PUTOFF_STONE";
    public const string REFRESH_CHOOSED_DUKE = "REFRESH_CHOOSED_DUKE";
    public const string REFRESH_REDPOINT_DUKE = "REFRESH_REDPOINT_DUKE";

    //施放技能
    public const string SKILL_BEGIN_EFFECT = "SKILL_BEGIN_EFFECT";
    /// <summary>
    /// SKILL_BEGIN_EFFECT through SKILL_FLY_EFFECT_DESTORY are five separate strings;
    /// SKILL_FLY_EFFECT is a prefix of SKILL_FLY_EFFECT_DESTORY, so only an exact comparison
    /// separates them.
    /// </summary>
    public const string SKILL_FLY_EFFECT = "SKILL_FLY_EFFECT";
    public const string SKILL_END_EFFECT = "SKILL_END_EFFECT";
    public const string SKILL_HURT_EFFECT = "SKILL_HURT_EFFECT";
    public const string SKILL_FLY_EFFECT_DESTORY = "SKILL_FLY_EFFECT_DESTORY";

    public const string CLOSE_FIND_RESCOURE_PANEL = "CLOSE_FIND_RESCOURE_PANEL";

    public const string FPS_REDUCE_LOW = "FPS_REDUCE_LOW";    // notification to avatar APC to reduce low fps     

    /// <summary>
    /// This name and SHOW_AROUND form a pair, while STOP_RENDER_AROUND is a third, separate string.
    /// </summary>
    public const string HIDDlE_AROUND = "HIDDlE_AROUND";    //隐藏周边
    public const string SHOW_AROUND = "SHOW_AROUND";        //取消隐藏周边

    public const string STOP_RENDER_AROUND = "STOP_RENDER_AROUND";   //停止渲染周边

    //更新按钮状态
    public const string UPDATE_BTN_TREASURE_STATUS = "UPDATE_BTN_TREASURE_STATUS";
    public const string UPDATE_BTN_DIGGER_STATUS = "UPDATE_BTN_DIGGER_STATUS";
    public const string UPDATE_BTN_MAIL_STATUS = "UPDATE_BTN_MAIL_STATUS";
    public const string UPDATE_BTN_CALL_STATUS = "UPDATE_BTN_CALL_STATUS";
    public const string UPDATE_SELECT_DUNGEON_TEAM_INFO = "UPDATE_SELECT_DUNGEON_TEAM_INFO";

    public const string UPDATE_PARTY_DUNGEON_TARGET = "UPDATE_PARTY_DUNGEON_TARGET";

    #region 队伍相关消息
    //更新聊天动态
    public const string UPDATE_PARTY_CHAT_INFO = "UPDATE_PARTY_CHAT_INFO";
    //更新邀请玩家动态
    public const string UPDATE_INVITE_PLAYER_INFO = "UPDATE_INVITE_PLAYER_INFO";
    #endregion

    //更新按钮状态
    public const string UPDATE_BTN_CHAT_MESSAGE_STATUS = "UPDATE_BTN_CHAT_MESSAGE_STATUS";

    //点击右键菜单操作
    public const string RIGHT_MENU_ACTION = "RIGHT_MENU_ACTION";

    //旋转角度
    public const string UPDATE_ANGLE = "UPDATE_ANGLE";

    public const string UPDATE_PLAYER_LV = "UPDATE_PLAYER_LV";

    public const string ON_REFRESH_PK_KING_PANEL = "ON_REFRESH_PK_KING_PANEL";

    public const string ShowDailyEscortCommonInTask = "ShowDailyEscortCommonInTask";

    public const string ShowDailyEscortInformationInTask = "ShowDailyEscortInformationInTask";

    public const string SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT = "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT";

    public const string SafePointRealive = "SafePointRealive";

    public const string LocationShow = "LocationShow";

    /// <summary>
    /// Separate from the GUILD_-prefixed update names around it, so it has to be raised on its own.
    /// </summary>
    public const string GUILD_CHANGE = "GUILD_CHANGE";  //帮派数据更新

    //祈福更新
    public const string GUILD_BLESSING_INFO_UPDATED = "GUILD_BLESSING_INFO_UPDATED";
    public const string GUILD_DUNGEON_RESET_INFO_UPDATED = "GUILD_DUNGEON_RESET_INFO_UPDATED";
    public const string GUILD_REFRESH_BLESS_LIST = "GUILD_REFRESH_BLESS_LIST";

    public const string UPDATE_GUILD_TREEE = "UPDATE_GUILD_TREEE";

    // 帮派红包更新
    public const string GUILD_RED_PAPER_UPDATED = "GUILD_RED_PAPER_UPDATED";
    public const string GUILD_RED_PAPER_READ_INFO_UPDATED = "GUILD_RED_ENVOLOPE_GET_RESP";
    public const string GUILD_NEW_RED_PAPER_UPDATED = "GUILD_NEW_RED_PAPER_UPDATED";

    public const string VIP_DAILY_REWARDS_UPDATED = "VIP_DAILY_REWARDS_UPDATED";

    //萌宠
    public const string SHOW_HIDDLE_MAP_AVATAR = "SHOW_HIDDLE_MAP_AVATAR";


    //卡牌相关
    public const string ON_GET_ALL_PLAYER_CARDS_INFO = "ON_GET_ALL_PLAYER_CARDS_INFO";      //获取玩家卡牌信息和卡组信息
    public const string ON_PLAYER_RAIED_CARD = "ON_PLAYER_RAIED_CARD";
    public const string ON_PLAYER_ACTIVATED_CARD_COMBINE = "ON_PLAYER_ACTIVATED_CARD_COMBINE";//玩家激活某个组合卡牌组合

    //打点
    public const string REMOTE_LOG = "REMOTE_LOG";

    //兑换信息
    public const string EXCHANGEINFO_UPDATE = "EXCHANGEINFO_UPDATE";

    //////////////////////////////  寻宝  //////////////////////////////
    public const string EVENT_UPDATE_TIME_ACTIVITY = "EVENT_UPDATE_TIME_ACTIVITY";      // 活动刷新
    public const string EVENT_UPDATE_FUNCTION_OPEN_STATE = "EVENT_UPDATE_FUNCTION_OPEN_STATE";      // 功能开放状态
    //////////////////////////////  寻宝  //////////////////////////////

    public const string TRANSACTION_ON_GET_OTHER_PLAYER_REQ = "TRANSACTION_ON_GET_OTHER_PLAYER_REQ";
    /// <summary>
    /// TRANSACTION_CANCEL, TRANSACTION_STAR and TRANSACTION_FINISH are three separate strings,
    /// apart from the TRADE_ names declared earlier.
    /// </summary>
    public const string TRANSACTION_CANCEL = "TRANSACTION_CANCEL";
    public const string TRANSACTION_STAR = "TRANSACTION_STAR";
    public const string TRANSACTION_FINISH = "TRANSACTION_FINISH";
    public const string TRANSACTION_ON_OTHER_PLAYER_CHANGE_GOODS = "TRANSACTION_ON_OTHER_PLAYER_CHANGE_GOODS";
    public const string TRANSACTION_ON_OTHER_PLAYER_CHANGE_TRANSACTION_STATE = "TRANSACTION_ON_OTHER_PLAYER_CHANGE_TRANSACTION_STATE";
    public const string CUR_MON_POS_EVENT = "CUR_MON_POS_EVENT";

    /// <summary>
    /// This name and GAME_EVENT_LEVEL_BUY_DISABLED differ only in the last word, so each must be
    /// matched in full.
    /// </summary>
    public const string GAME_EVENT_LEVEL_BUY_UPDATED = "GAME_EVENT_LEVEL_BUY_UPDATED";
    public const string GAME_EVENT_LEVEL_BUY_DISABLED = "GAME_EVENT_LEVEL_BUY_DISABLED";

    public const string SHOW_ESCORT_CONTINE_PANEL = "SHOW_ESCORT_CONTINE_PANEL"; //押镖时界面中间面板弹出 判断是否继续

    public const string UPDATE_LUCK_DRAW_INFO = "UPDATE_LUCK_DRAW_INFO";

    public const string REPOSITION_FUNCTION_MENUS = "REPOSITION_FUNCTION_MENUS";    // refresh function menus position

    public const string RESET_SKILL_CD = "RESET_SKILL_CD";

    public const string VIP_DUNGEON_INFO_CHANGE = "VIP_DUNGEON_INFO_CHANGE";

    public const string PERSONAL_DUNGEON_INFO_CHANGE = "PERSONAL_DUNGEON_INFO_CHANGE";

    public const string EVENT_FRUIT_INFO = "EVENT_FRUIT_INFO"; // 活动相关 - 果树

    public const string EVENT_MONSTER_OWNER = "EVENT_MONSTER_OWNER"; // 活动相关 - 幸运魔王

    public const string EVENT_DAILY_CUMULATIVE_RECHARGE = "EVENT_DAILY_CUMULATIVE_RECHARGE";// 活动相关 - 日累计充值

    public const string SELECT_UNDERGROUP_BOSS = "SELECT_UNDERGROUP_BOSS"; // 自动地宫BOSS设置

}


/// <summary>
/// 层类型
/// </summary>
public class LayerType
{
    //对象池中对象的layer
    public const string GROUND_ITEM = "GroundItemLayer";
    
    /// <summary>
    /// Unity layer names are case-sensitive, so when this value is used for a layer lookup it must
    /// match the layer name in the project settings exactly.
    /// </summary>
    public const string PLAYER = "Player";
}
