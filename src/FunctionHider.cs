using UnityEngine;

/// <summary>
/// Names the module on which this object's hiding depends.
/// </summary>
public class FunctionHider : MonoBehaviour {

    /// <summary>
    /// Numbers are module ids, not positions, and are listed out of numeric order. 37 matches the
    /// first top-up id checked in FunctionContainer.
    /// </summary>
    public enum FunctionModule
    {
        None = 0,
        FM_MODULE_TASK = 4,  //任务
        FM_MODULE_ROLE = 29, //角色信息
        FM_MODULE_BAG = 1,//背包
        FM_MODULE_SKILL = 3,//技能
        FM_MODULE_FIRST_RECHARGE = 37,  //首充
        FM_MODULE_VIP = 6,  //vip简化
        FM_MODULE_MALL = 35,//商城
        FM_MODULE_FRIEND = 9,//好友
        FM_MODULE_MAIL = 2,//邮件
        FM_MODULE_DUNGEON_MAIN_LINE = 7,//主线副本
        FM_MODULE_SKILL_LVL_UP = 21,//技能升级
        FM_MODULE_ONHOOK = 8,//挂机
        FM_MODULE_SETTING = 34,//设置
        FM_MODULE_VITALITY = 11,//体力
        FM_MODULE_EQUIP = 13,//装备
        FM_MODULE_LUCKY = 22,//幸运
        FM_MODULE_TEAM = 30,//组队
        FM_MODULE_SIGN = 10,//签到
        FM_MODULE_WING = 12,//翅膀
        FM_MODULE_CDK = 14,// CDK
        FM_MODULE_MOUNT = 17,//坐骑
        FM_MODULE_SECRETARY = 18,//小秘书
        FM_MODULE_DUNGEON_BOSS = 19,// BOSS副本
        FM_MODULE_CAMP_BATTLE_MAP = 23,//阵营战地图
        FM_MODULE_GUILD = 32,//行会
        FM_MODULE_GUILD_MANOR = 5,
        FM_MODULE_PK_MODE = 16,//pk
        FM_MODULE_AUCTION_HOUSE = 33,//拍卖行
        FM_MODULE_CLASH = 36,//竞技场
        FM_MODULE_RANK = 26,//排行榜
        FM_MODULE_STONE = 24,//符石
        FM_MODULE_DUNGEON_CHONGLOU = 25,
        FM_MODULE_MERIDIANS = 15,//经脉
        FM_MODULE_OPEN_SERVER = 38,//开服活动
        FM_MODULE_BOSS_MAP = 39,//世界boss地图
        FM_MODULE_DUNGEON_PRACTICE = 40,//修行副本
        FM_MODULE_MORE = 41,//更多功能
        FM_MODULE_CHICKEN = 43,//吃鸡
        FM_MODULE_DAILY_DISCOUNT = 44,//每日特惠
        FM_MODULE_ONLINE = 45,//在线有礼
        FM_MODULE_WIFI = 46,//WIFI礼包
        FM_MODULE_LIMIT_REWARD = 47,//限时领取
        FM_MODULE_PERSONAL_REWARD = 48,//个人奖励
		FM_MODULE_BOSS_SEARCH = 49,//BOSS寻访
        FM_MODULE_MYTH_SHOP = 50,//神通商店
        FM_MODULE_LIMIT_TIME_DISCOUNT = 51,//限时特惠
        FM_MODULE_MON_ATTACK_CITY = 52,//怪物攻城
        FM_MODULE_SBTQ = 53,//神兵天器
        FM_MODULE_TITLE = 54,//称号
        FM_MODULE_VIP_MORE = 55,//VIP特权
        /// <summary>
        /// Marks the end of the range and is not a module.
        /// </summary>
        _LastNotUse = 56
    };

    public FunctionModule hideModule;
}
