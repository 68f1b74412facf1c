/// <summary>
/// The activity kinds and states NewActivityManager's users name. Numbers that a caller shows
/// are taken from it (FestivalComPanel / PeopleBuyView / ExctingPanel); the others follow on in
/// the order of the names.
/// </summary>
public partial class NewActivityManager
{
    /// <summary>Server state of a timed activity (time_act_info.status, a_state).</summary>
    public enum eACTIVITY_TIME_STATE
    {
        INVALID = 0,        // not started
        NOT_IN_VALID = 1,   // outside the activity's hours
        INITING = 2,
        RUNNING = 3,
        WAIT_REWARD = 4,
        FIN = 5,            // over
        CLEAR = 6
    }

    /// <summary>time_act_info.status of a running activity.</summary>
    public enum TimeActivityState
    {
        TIME_ACT_START = eACTIVITY_TIME_STATE.RUNNING
    }

    /// <summary>
    /// Activity kinds. The upper-case names are activity types (CfgActivityActivityData.type:
    /// people-buy is 9, PeopleBuyView); the lower-case ones are the sub-types whose red points this
    /// manager lights, as FestivalComPanel opens them (the ranking/training ones of
    /// TimeActivityTabResult, stone level 17, wing fund 19, mount fund 20).
    /// </summary>
    public enum TimeActivityType
    {
        PEOPLE_BUY = 9,
        TIME_ACT_TYPE_COUNT_RANK = 15,
        TIME_ACT_TYPE_CONSUME_RANK = 16,
        TIME_ACT_TYPE_ACHIEVEMENT_RANK = 17,

        godArmorRank = TimeActivityTabResult.GodEquip_RANK_ID,
        godArmorTwice = TimeActivityTabResult.GodEquip_COST_TIMES_ID,
        godWeaponRank = TimeActivityTabResult.GodWeapon_RANK_ID,
        godWeaponTwice = TimeActivityTabResult.GodWeaponcost_TIMES_ID,
        mountRank = TimeActivityTabResult.MountSoul_RANK_ID,
        mountTwice = TimeActivityTabResult.MountSoulCost_TIMES_ID,
        stoneLv = 17,
        WingFund = 19,
        MountFund = 20
    }

    /// <summary>Activity sub-type (CfgActivityActivityData.subType): people-buy is 16.</summary>
    public enum SubTimeActivityType
    {
        PEOPLEBUY_ACTIVITY = 16,
        GUILD_RANK_ACTIVITY = 4002
    }

    /// <summary>Activity sub-types of the upgrade-free and ranking activities.</summary>
    public enum TimeActivitySubType
    {
        TIME_ACT_SUB_MOUNT_UPGRADE_FREE = 23,
        TIME_ACT_SUB_WING_UPGRADE_FREE = 24,
        TIME_ACT_SUB_COLLECT_BOOKS_RANK = 25,
        TIME_ACT_SUB_CONSUME_GOLD_RANK = 26,
        TIME_ACT_SUB_TREASURE_FIND_RANK = 27
    }

    /// <summary>How a reward row is reached (TimeActivityRewardData.way).</summary>
    public enum TimeActivityAchieve
    {
        TIME_ACT_ACHIEVE_BY_COUNT_RANK = 1
    }

    /// <summary>Tabs of the exciting-activities panel by funType (ExctingPanel._FunPanel: 6 is the treasure map).</summary>
    public enum ExcitingAct
    {
        TreasureMap = 6
    }
}
