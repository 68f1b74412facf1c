/*
 * String keys for red point hints, grouped by feature only through name prefixes and the comments
 * above them. Because they are const, each value is copied into calling code at compile time, so a
 * changed value needs every user rebuilt. Each value equals its field name except
 * CUILD_NUGGEST_ONRIGHTBUTTON and ROLE_FRUIT. If these are used as RedPointNode ids, matching is
 * exact and case sensitive, since RedPointNode.getNode compares with == and the default dictionary
 * lookup.
 */
using UnityEngine;


/// <summary>
/// Has only constants and so holds no state; renaming a field leaves behaviour alone, while editing
/// a value changes the key every caller passes.
/// </summary>
public class RedPointConstant  {
    /// <summary>
    /// ROOT and FunctionUnit break the upper case pattern: their values are "root" and
    /// "FunctionUnit", and a key written in capitals would not equal them.
    /// </summary>
    public const string ROOT = "root";
    public const string FunctionUnit = "FunctionUnit";
	public const string NEW_ACTIVITY = "NEW_ACTIVITY";
	public const string WING = "WING";
	/// <summary>
	/// The CRAFT_PAGE keys carry page numbers 1 to 6 and 10 in their names; page 4 has two keys,
	/// the plain one and a _RECAST one, and these are separate strings.
	/// </summary>
	public const string CRAFT_PAGE1_DECOMPOSE = "CRAFT_PAGE1_DECOMPOSE";
	public const string CRAFT_PAGE2_COMPOSE = "CRAFT_PAGE2_COMPOSE";
	public const string CRAFT_PAGE3_STRENGTH = "CRAFT_PAGE3_STRENGTH";
	public const string CRAFT_PAGE4_ENVOTHION = "CRAFT_PAGE4_ENVOTHION";
	public const string CRAFT_PAGE4_ENVOTHION_RECAST = "CRAFT_PAGE4_ENVOTHION_RECAST";
	public const string CRAFT_PAGE5_TRANSFER = "CRAFT_PAGE5_TRANSFER";
	public const string CRAFT_PAGE6_REFRESH  = "CRAFT_PAGE6_REFRESH";
	public const string CRAFT_PAGE10_ZHULING = "CRAFT_PAGE10_ZHULING";
	/// <summary>
	/// CRAFT_ENVOTHION_RED and CRAFT_COMPOSE_RED have no page number and are keys distinct from
	/// CRAFT_PAGE4_ENVOTHION and CRAFT_PAGE2_COMPOSE.
	/// </summary>
	public const string CRAFT_ENVOTHION_RED = "CRAFT_ENVOTHION_RED";
	
	public const string CRAFT_COMPOSE_RED = "CRAFT_COMPOSE_RED";
	
	// 阵营战-攻城
	public const string CAMPWAR_GONGCHENG = "CAMPWAR_GONGCHENG";
	
	// 阵营战-圈地
	public const string CAMPWAR_MANOR = "CAMPWAR_MANOR";
	
	// 领取Wif红包
	public const string WIFI_REWARD = "WIFI_REWARD";
	
	// 领取在线奖励
	public const string ONLINE_REWARD = "ONLINE_REWARD";
	
	// 领取登录礼包
	public const string LOGIN_REWARD = "LOGIN_REWARD";
	
	// 领取每日任务奖励
	public const string DAILY_TASK = "DAILY_TASK";
	
	// 领取每日活动
	public const string DAILY_ACT = "DAILY_ACT";

    // 全民PK
	public const string CROSS_SERVICE_BATTLE = "CROSS_SERVICE_BATTLE";

    // 全民PK-可挑战
	public const string CROSS_SERVICE_BATTLE_AVAILABLE = "CROSS_SERVICE_BATTLE_AVAILABLE";
	// [开服活动] 每日福利 
	public const string DD_DAILY_FULI = "DD_DAILY_FULI";

	// [开服活动] 在线奖励
	public const string DD_ONLINE_REWARD = "DD_ONLINE_REWARD";
	
	// [开服活动] 经验找回
	public const string DD_EXP_FIND = "DD_EXP_FIND";
	
	// [开服活动] 资源找回
	public const string DD_RES_FIND = "DD_RES_FIND";
	
	// [开服活动] 单充礼包
	public const string DD_GROWP_PANLE = "DD_GROWP_PANLE";
	
	// [开服活动] WiFi红包
	public const string DD_WIFI = "DD_WIFI";

    // [每日活动] 每日竞技
	public const string MB_JJC = "MB_JJC";

    // [每日活动] 日常活动
	public const string MB_RICHANG = "MB_RICHANG";
	// 攻沃公会
	public const string GWGC_RICHANG = "GWGC_RICHANG";
	// 删建霸尚
	public const string SJBS_RICHANG = "SJBS_RICHANG";
	
	// 持机争霸
	public const string CHIJI_RICHANG = "CHIJI_RICHANG";
	// 边胜战场
	public const string BSZJ_RICHANG = "BSZJ_RICHANG";

    // [PK争王] 日常活动
	public const string PKZW_RICHANG = "PKZW_RICHANG";

    // [PK争王] 可膜拜
	public const string PKZW_AVAILABLE = "PKZW_AVAILABLE";

    // [PK争王] 商店刷新
	public const string PKZW_SHOP_REFRESH = "PKZW_SHOP_REFRESH";
	//2347 日常活动 - 每日运镖 - 可运普通镖
	public const string DailyEscort_common = "DailyEscort_common";
	//2346 日常活动 - 每日运镖 - 可运豪华镖
	public const string DailyEscort_letter = "DailyEscort_letter";
	
	// 有任务可接时出现红点
	public const string OFFER_TASK_RED_POINT = "OFFER_TASK_RED_POINT";
	
	// 日常活动-寻宝
	public const string TREASURE_MAP = "TREASURE_MAP";
	
	// 每日搜藏图
	public const string BOSS_SEARCH = "BOSS_SEARCH";
	
	// 商店刷新
	public const string SHOP_REFRESH = "SHOP_REFRESH";
	
	// 公会
	public const string GUILD_GUILDBOSS = "GUILD_GUILDBOSS";
	public const string GUILD_NUGGEST = "GUILD_NUGGEST";
	/// <summary>
	/// The field name starts with CUILD but the value starts with GUILD, so a search for the value
	/// string finds this field only under the GUILD spelling.
	/// </summary>
	public const string CUILD_NUGGEST_ONRIGHTBUTTON = "GUILD_NUGGEST_ONRIGHTBUTTON";
	
	// 淘金
	public const string GOLD_DIGGER = "GOLD_DIGGER";
	
	// 公会信息
	public const string GUILD_INFO = "GUILD_INFO";
	
	// 公会捐献
	public const string GUILD_DONATE = "GUILD_DONATE";
	
	// 公会升级
	public const string GUILD_LEVEL_UP = "GUILD_LEVEL_UP";
	
	// 公会审批
	public const string GUILD_MEMBER_MANAGE = "GUILD_MEMBER_MANAGE";
	
	// 公会活动
	public const string GUILD_ACTIVITY = "GUILD_ACTIVITY";
	
	// 公会许愿
	public const string GUILD_WISH = "GUILD_WISH";

	// 公会许愿之果
	public const string GUILD_FRUITS = "GUILD_FRUITS";
	
	// 公会精灵界
	public const string GUILD_SPIRIT_WORLD = "GUILD_SPIRIT_WORLD";
	
	// 公会精灵界召唤
	public const string GUILD_SPIRIT_WORLD_CALL = "GUILD_SPIRIT_WORLD_CALL";
	
	// 公会精灵界战斗
	public const string GUILD_SPIRIT_WORLD_FIGHT = "GUILD_SPIRIT_WORLD_FIGHT";

	/// <summary>
	/// Shares the GUILD_SPIRIT_WORLD value prefix with the CALL and FIGHT keys above, but each one
	/// is an independent string.
	/// </summary>
	public const string GUILD_SPIRIT_WORLD_CAN_GET_REWARD = "GUILD_SPIRIT_WORLD_CAN_GET_REWARD";

	// 公会仓库
	public const string GUILD_STORAGE = "GUILD_STORAGE";

	public const string GUILD_STORAGE_EXCHANGE = "GUILD_STORAGE_EXCHANGE";

	// 公会仓库有新的装备
	public const string GUILD_STORAGE_NEW_GOODS_ADDED = "GUILD_STORAGE_NEW_GOODS_ADDED";
	
	public const string GUILD_LEARN_SKILL = "GUILD_LEARN_SKILL";

	// 公会红包
	public const string GUILD_RED_PAPER = "GUILD_RED_PAPER";
	
	// 坐骑(坐骑)
	public const string MOUNT_MAIN = "MOUNT_MAIN";

	// 坐骑(时装)
	public const string MOUNT_FASHION = "MOUNT_FASHION";

	// 坐骑(坐骑)
	public const string MOUNT_SOUL = "MOUNT_SOUL";

	// 坐骑(技能图标红点提示)
	public const string MOUNT_SKILL = "MOUNT_SKILL";
	
	// 技巧按钮
	public const string SKILL = "SKILL";

	// 符文按钮
	public const string FUWEN = "FUWEN";
	
	// 充值 -- 重磅好礼，礼包购买可领取
	public const string ZP_FIRST_RECHARGE = "ZP_FIRST_RECHARGE";
	
	// 充值 -- 每日累充-可领取
	public const string DAILY_RECHARGE_GOLD = "DAILY_RECHARGE_GOLD";
	
	// 充值 -- 单笔累充-可领取(充值界面右上角的福袋红点显示)
	public const string SINGLE_RECHARGE_GOLD = "SINGLE_RECHARGE_GOLD";
	
	// 充值 -- 年月卡可领取
	public const string YEAR_MONTH_CARD = "YEAR_MONTH_CARD";
	
	// 活动-合服登录奖励
	public const string ACTIVITY_MERGE_SERVER = "ACTIVITY_MERGE_SERVER";

    // 活动-推你称王
    public const string ACTIVITY_TO_BE_KING = "ACTIVITY_TO_BE_KING";

  	// [开服七天乐] 开服七天乐
	public const string OS_SEVEN_DAY_ACT = "OS_SEVEN_DAY_ACT";
	// [开服活动] 公会专属礼包
	public const string OS_GUILD_ACT = "OS_GUILD_ACT";
	// [开服活动] 冲刺成长礼包
	public const string OS_FEEDBACK_ACT = "OS_FEEDBACK_ACT";
	// [开服活动] 钱币狂嗨7天
	public const string OS_COIN_SEVEN = "OS_COIN_SEVEN";
	// [开服活动] 鸿运当头
	public const string OS_GOLD_THREE = "OS_GOLD_THREE";
    // [开服活动] 冲级抢礼包红点
    public const string OS_JJ_RECHARGE = "OS_JJ_RECHARGE";
    
    // [开服活动] 冲级抢礼包红点
    public const string OS_JJ_COST = "OS_JJ_COST";
    
	// [开服活动] 开服冲榜礼包
	public const string OS_FESTIVAL_ACT = "OS_FESTIVAL_ACT";
	// [开服活动] 炎翔之痕
	public const string OS_GODARMOR_TIMES = "OS_GODARMOR_TIMES";
	// [开服活动] 炎翔战力
	public const string OS_GODARMOR_RANK = "OS_GODARMOR_RANK";
	// [开服活动] 战魂幻炎
	public const string OS_GODWEAPON_TIMES = "OS_GODWEAPON_TIMES";
	// [开服活动] 攻魔战力
	public const string OS_GODWEAPON_RANK = "OS_GODWEAPON_RANK";
	// [开服活动] 战魂幻炎
	public const string OS_MOUNT_SOUL_TIMES = "OS_MOUNT_SOUL_TIMES";
	// [开服活动] 攻魔战力
	public const string OS_MOUNT_SOUL_RANK = "OS_MOUNT_SOUL_RANK";
	// [开服活动] 幸运疯狂砸蛋
	public const string OS_BREAK_EGG = "OS_BREAK_EGG";
	// [开服活动] 升降大作战
	public const string OS_STONE_UP_LEVEL = "OS_STONE_UP_LEVEL";
	
	// [开服活动] 开服投资计划
	public const string OS_INVEST_REWARDS = "OS_INVEST_REWARDS";

    // 装备稀有属性穿戴红点
    public const string ROLE_RARE_WEAR = "ROLE_RARE_WEAR";
    
    // 爵位
    public const string ROLE_DUKE = "ROLE_DUKE";

    // 武器和防具
    public const string ROLE_STRENGTHEN = "ROLE_STRENGTHEN";    
	
	// 果实
    public const string ROLE_FRUIT = "ROLE_Fruit";
	
	// 灵石
    public const string ROLE_STONE = "ROLE_STONE";
    
    // 轮回印
    public const string ROLE_REINCARNATION = "ROLE_REINCARNATION";

    /// <summary>
    /// The eight FB_ keys have no comments; each value is exactly its field name.
    /// </summary>
    public const string FB_FLOOR_PANEL = "FB_FLOOR_PANEL";
    public const string FB_JING_DI = "FB_JING_DI";
    public const string FB_QI_YU = "FB_QI_YU";
    public const string FB_TEAM_DUNGEON = "FB_TEAM_DUNGEON";
    public const string FB_BOSS_HOME = "FB_BOSS_HOME";
    public const string FB_DRAMA_DUNGEON = "FB_DRAMA_DUNGEON";
    public const string FB_VIP_DUNGEON = "FB_VIP_DUNGEON";
    public const string FB_SINGLE_DUNGEON = "FB_SINGLE_DUNGEON";

    /// <summary>
    /// These constants create no parent links. In RedPointNode a key becomes a child only through
    /// addChildNode, which also replaces any earlier child that has the same id.
    /// </summary>
    public const string TASK_REDPOINT_ROOT = "TASK_REDPOINT_ROOT";
    public const string TASK_TAOFA = "TASK_TAOFA";
    public const string TASK_SUB = "TASK_SUB";
    public const string TASK_RI = "TASK_RI";
    public const string TASK_MAIN = "TASK_MAIN";

	public const string TEAM_CHANGE = "TEAM_CHANGE";
	
	// 等级基金红点
	public const string LV_FUND = "LV_FUND";
	
	// 战力基金红点
	public const string POWER_FUND = "POWER_FUND";
	
	// 坐骑基金红点
	public const string MOUNT_FUND = "MOUNT_FUND";
	
	// 翅膀基金红点
	public const string WING_FUND = "WING_FUND";
	
	// 累充得现红点
	public const string CUMULATIVE_DAY_RECHARGE = "CUMULATIVE_DAY_RECHARGE";
	
	// 每日成长基金红点
	public const string DAILY_FUND = "DAILY_FUND";
	
	// 娃娃机红点
	public const string MANEKINEKO_REDPOINT = "MANEKINEKO_REDPOINT";
	
	// 千抽轮盘红点
	public const string QIANZUANWHEEL_REDPOINT = "QIANZUANWHEEL_REDPOINT";

    // 幸运返利 - 礼包可领取
	public const string LUCKY_REWARD = "LUCKY_REWARD";

	// 成就红点
	public const string ACHIEVEMENT = "ACHIEVEMENT";

	// 徽章红点
	public const string BADGE = "BADGE";

	// 称号红点
	public const string TITLE = "TITLE";

	// 翅膀
	public const string OS_WING = "OS_WING";
	/// <summary>
	/// OS_WING_LEVEL_UP and OS_WING_FASION are keys separate from OS_WING; the value keeps the
	/// FASION spelling of the name, and a caller must match it exactly.
	/// </summary>
	public const string OS_WING_LEVEL_UP = "OS_WING_LEVEL_UP";
	public const string OS_WING_FASION = "OS_WING_FASION";

	// 卡牌图鉴
	public const string OS_CARD_COLLECTION = "OS_CARD_COLLECTION";

	// 卡牌宝箱
	public const string OS_CARD_COMBINE = "OS_CARD_COMBINE";

	// 卡牌聚灵
	public const string CARD_CHAPTER_ = "CARD_CHAPTER_";

	//拍卖行提示
	public const string AUCTION_CHANGE = "AUCTION_CHANGE";

    // 神兵升级
    public const string GOD_WEAPON_LEVEL_UP = "GOD_WEAPON_LEVEL_UP";

    // 神兵修炼
	public const string GOD_WEAPON_PRATICE = "GOD_WEAPON_PRATICE";

	// 神甲升级
	public const string GOD_ARMOR_UP_LEVEL = "GOD_ARMOR_UP_LEVEL";

    // 战魂商店可兑换
	public const string PVP_SHOP = "PVP_SHOP";

	// VIP特权
	public const string VIP = "VIP";
	/// <summary>
	/// VIP_NORMAL_REWARDS and VIP_DAILY_REWARDS sit under the VIP comment beside the VIP key, but
	/// like every key here they are independent strings.
	/// </summary>
	public const string VIP_NORMAL_REWARDS = "VIP_NORMAL_REWARDS";
	public const string VIP_DAILY_REWARDS = "VIP_DAILY_REWARDS";

	// 福利 - 老虎机
	public const string FM_MODULE_SLOT_MACHINE_EXCHANGE = "FM_MODULE_SLOT_MACHINE_EXCHANGE";
	/// <summary>
	/// 福利 - 老虎机
	/// </summary>
	public const string FM_MODULE_SLOT_MACHINE_REWARD = "FM_MODULE_SLOT_MACHINE_REWARD";
	/// <summary>
	/// 福利 - 升级礼包
	/// </summary>
	public const string FM_MODULE_LEVEL_BUY = "FM_MODULE_LEVEL_BUY";
}
