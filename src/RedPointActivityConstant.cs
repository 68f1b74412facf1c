/*
 * String keys for activity red points. Because they are const, each value is copied into the
 * calling code at compile time. Every value equals its field name except WEEKLY_RECHARGE_ACTIVITY,
 * so code that stores or matches the string must use its value and not the name.
 */
using UnityEngine;

public class RedPointActivityConstant  {

	public const string WEEKLY_RECHARGE_ACTIVITY = "FESTIVAL_ACTIVITY_WEEKLY_RECHARGE";
	public const string BIG_WHEEL_ACTIVITY = "BIG_WHEEL_ACTIVITY";
	public const string PEOPLE_BUY_ACTIVITY = "PEOPLE_BUY_ACTIVITY";
	public const string FEED_BACK_WING_ACT = "FEED_BACK_WING_ACT";
    public const string FEED_BACK_MOUNT_ACT = "FEED_BACK_MOUNT_ACT";  
    public const string FEED_BACK_STONE_ACT = "FEED_BACK_STONE_ACT";  
	public const string FEED_BACK_BOSS_ACT = "FEED_BACK_BOSS_ACT";  
	public const string FEED_BACK_SPECIAL_BOSS_ACT = "FEED_BACK_SPECIAL_BOSS_ACT";
	// 假日活动
	// (单日+累天)充值活动
	public const string HOLIDAY_ONLINE_ACT          = "HOLIDAY_ONLINE_ACT";
	// (单日+累天)充值兑换商店
	public const string FIRST_FESTIVAL_SHOP         = "FIRST_FESTIVAL_SHOP";

	public const string HOLIDAY_FEEDBACK_ACT        = "HOLIDAY_FEEDBACK_ACT";
	public const string HOLIDAY_FEEDBACK_ACT_CANGET = "HOLIDAY_FEEDBACK_ACT_CANGET";
	// 首充活动
	public const string FIRST_FESTIVAL_RECHARGE     = "FIRST_FESTIVAL_RECHARGE";
}
