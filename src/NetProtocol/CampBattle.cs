namespace NetProtocol
{
    /// <summary>
    /// Damage is a long, so large totals fit.
    /// </summary>
    public class CampBattleGuildInfo                              //阵营战 公会信息
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public short rank;
        ///<summary>
        /// Gets or sets the damage.
        ///</summary>
        public long damage;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A lord seat. pos is a byte, and info can be absent.
    /// </summary>
    public class PosInfo                                          //阵营战 斗皇信息
    {
        ///<summary>
        /// Gets or sets the pos.
        ///</summary>
        public byte pos;
        ///<summary>
        /// Gets or sets the info.
        ///</summary>
        public PlayerAllInfo info;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A camp board row. num is a short, so counts are capped at 32767.
    /// </summary>
    public class RankType
    {
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public short num;
        ///<summary>
        /// Gets or sets the no.
        ///</summary>
        public byte no;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public byte vip;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    public class CampBattleFlagStatusReq                          //阵营战 夺旗状态
    {
    }
}


namespace NetProtocol
{
    public class CampBattleInvoteFightReq                         //阵营战 挑战boss
    {
    }
}


namespace NetProtocol
{
    public class CampBattleJoinReq                                //阵营战 报名
    {
    }
}


namespace NetProtocol
{
    public class CampBattleKillRankReq                            //阵营战 击杀排行
    {
    }
}


namespace NetProtocol
{
    public class CampBattleLordsReq                               //阵营战 斗皇
    {
    }
}


namespace NetProtocol
{
    public class CampBattleRewardReq                              //阵营战 领取奖励
    {
    }
}


namespace NetProtocol
{
    public class CampBattleStatusReq                              //阵营战 状态
    {
    }
}


namespace NetProtocol
{
    public class CampBattleStriverFlagReq                         //阵营战 奋战旗帜
    {
    }
}


namespace NetProtocol
{
    public class CampBattleTimeReq                                //阵营战 报名时间
    {
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Boss hp as the current and maximum longs. A max of 0 makes a ratio divide by zero.
    /// </summary>
    public class CampBattleBossHpResp                             //阵营战 BOSS血量
    {
        ///<summary>
        /// Gets or sets the cur.
        ///</summary>
        public long cur;
        ///<summary>
        /// Gets or sets the max.
        ///</summary>
        public long max;
    }
}


namespace NetProtocol
{
    public class CampBattleEnterInfoResp                          //阵营战入场通知
    {
        ///<summary>
        /// Gets or sets the acc_time.
        ///</summary>
        public int acc_time;
        ///<summary>
        /// Gets or sets the join_time.
        ///</summary>
        public int join_time;
        ///<summary>
        /// Gets or sets the x.
        ///</summary>
        public short x;
        ///<summary>
        /// Gets or sets the y.
        ///</summary>
        public short y;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Flag state during the flag phase. The times are long except flag_own_time, which is an int.
    /// </summary>
    public class CampBattleFlagStatusResp                         //阵营战 到夺旗战阶段时 夺旗信息
    {
        ///<summary>
        /// Gets or sets the flag_own_gid.
        ///</summary>
        public long flag_own_gid;
        ///<summary>
        /// Gets or sets the flag_invoke_player.
        ///</summary>
        public long flag_invoke_player;
        ///<summary>
        /// Gets or sets the flag_invoke_player_career.
        ///</summary>
        public short flag_invoke_player_career;
        ///<summary>
        /// Gets or sets the flag_invoke_player_sex.
        ///</summary>
        public byte flag_invoke_player_sex;
        ///<summary>
        /// Gets or sets the flag_invoke_player_lv.
        ///</summary>
        public byte flag_invoke_player_lv;
        ///<summary>
        /// Gets or sets the flag_invoke_player_x.
        ///</summary>
        public short flag_invoke_player_x;
        ///<summary>
        /// Gets or sets the flag_invoke_player_y.
        ///</summary>
        public short flag_invoke_player_y;
        ///<summary>
        /// Gets or sets the flag_invoke_time.
        ///</summary>
        public long flag_invoke_time;
        ///<summary>
        /// Gets or sets the battle_remain_time.
        ///</summary>
        public long battle_remain_time;
        ///<summary>
        /// Gets or sets the flag_own_time.
        ///</summary>
        public int flag_own_time;
        ///<summary>
        /// Gets or sets the flag_own_gname.
        ///</summary>
        public string flag_own_gname;
        ///<summary>
        /// Gets or sets the flag_invoke_player_name.
        ///</summary>
        public string flag_invoke_player_name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Gate hp arrives as a percent in a byte.
    /// </summary>
    public class CampBattleGateHpResp                             //阵营战 城门血量 百分比
    {
        ///<summary>
        /// Gets or sets the percent.
        ///</summary>
        public byte percent;
    }
}


namespace NetProtocol
{
    public class CampBattleGuildRankResp                          //阵营战 公会伤害排行
    {
        ///<summary>
        /// Gets or sets the guilds.
        ///</summary>
        public CampBattleGuildInfo[] guilds;
    }
}


namespace NetProtocol
{
    public class CampBattleInvoteFightResp                        //阵营战 挑战返回
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    public class CampBattleKillRankResp                           //阵营战 击杀排行
    {
        ///<summary>
        /// Gets or sets the rank_list.
        ///</summary>
        public RankType[] rank_list;
    }
}


namespace NetProtocol
{
    public class CampBattleLordsResp                              //阵营战 斗皇
    {
        ///<summary>
        /// Gets or sets the lords.
        ///</summary>
        public PosInfo[] lords;
    }
}


namespace NetProtocol
{
    public class CampBattleMasterResp                             //阵营战 像皇上申请靠拢时 皇上信息
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    public class CampBattleNoticeCampStatusResp                   //阵营战 未报名玩家进入阵营战场景 提示阵营战状态
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    public class CampBattleRankListResp                           //阵营战 排行榜
    {
        ///<summary>
        /// Gets or sets the rank_list.
        ///</summary>
        public RankType[] rank_list;
    }
}


namespace NetProtocol
{
    public class CampBattleReserveTimeResp                        //阵营战 报名时间 预告时间
    {
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public short time;
    }
}


namespace NetProtocol
{
    public class CampBattleStatusResp                             //阵营战阶段状态
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public long time;
    }
}


namespace NetProtocol
{
    public class CampBattleStriverFlagResp                        //阵营战 奋战旗帜
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    public class CampBattleTimeResp                               //阵营战 报名状态 和时间
    {
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public long time;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// next_time is the time to the next stage. can_reward is a byte flag for the current stage.
    /// </summary>
    public class CampStageResp                                    //nextTime是离下阶段的时间，canReward是当前阶段是否可领取奖励
    {
        ///<summary>
        /// Gets or sets the stage.
        ///</summary>
        public byte stage;
        ///<summary>
        /// Gets or sets the next_time.
        ///</summary>
        public int next_time;
        ///<summary>
        /// Gets or sets the can_reward.
        ///</summary>
        public byte can_reward;
    }
}
