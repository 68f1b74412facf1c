using System;
namespace NetProtocol
{
    /// <summary>
    /// Reward entry for an activity. Public field names are read and written as the message keys,
    /// so renaming any field, including last_rewar_time as it is spelled here, breaks the match
    /// with the server. The byte status holds 0 to 255 only.
    /// </summary>
    public class ActivityReward
    {
        /// <summary>Activity ids the views ask for.</summary>
        public enum ActEnum { LVL = 1, ARMOR = 5, ARM = 6, SOUlWING = 7 }
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the max_reward_times.
        ///</summary>
        public int max_reward_times;
        ///<summary>
        /// Gets or sets the get_reward_times.
        ///</summary>
        public int get_reward_times;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the surplus_num.
        ///</summary>
        public int surplus_num;
        ///<summary>
        /// Gets or sets the total_num.
        ///</summary>
        public int total_num;
        ///<summary>
        /// Gets or sets the last_rewar_time.
        ///</summary>
        public long last_rewar_time;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Remaining stock of a limited activity, one entry per id and reward. It arrives in the
    /// activity_surplus_nums array of GetSurplusNumResp.
    /// </summary>
    public class ActivitySurplusNum                               //限量活动余量信息
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the reward.
        ///</summary>
        public int reward;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// VIP card state from GetCardInfoResp.card_infos. card_state, is_in_gold and reward_state are
    /// single bytes, so any flag or state code must fit in 0 to 255.
    /// </summary>
    public class CardInfo                                         //vip卡信息
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the card_state.
        ///</summary>
        public byte card_state;
        ///<summary>
        /// Gets or sets the is_in_gold.
        ///</summary>
        public byte is_in_gold;
        ///<summary>
        /// Gets or sets the valid_time.
        ///</summary>
        public int valid_time;
        ///<summary>
        /// Gets or sets the reward_type.
        ///</summary>
        public int reward_type;
        ///<summary>
        /// Gets or sets the reward_num.
        ///</summary>
        public int reward_num;
        ///<summary>
        /// Gets or sets the reward_state.
        ///</summary>
        public byte reward_state;
        ///<summary>
        /// Gets or sets the gold_desc.
        ///</summary>
        public string gold_desc;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// One slot on the wheel. num is a short, so a stack count above 32767 cannot be carried.
    /// goods_id is a long, as in the other goods records.
    /// </summary>
    public class CellInfo                                         //[itemgroup]
    {
        ///<summary>
        /// Gets or sets the cell.
        ///</summary>
        public byte cell;
        ///<summary>
        /// Gets or sets the goods_id.
        ///</summary>
        public long goods_id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public short num;
        ///<summary>
        /// Gets or sets the bind.
        ///</summary>
        public byte bind;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Continuous recharge progress, one element of ContinueRechargeInfoResp. Days and percents are
    /// bytes, capped at 255. activity_id, type and fm_id are shorts here, while
    /// GetContinueRechargeResp sends activity_id as a byte, so code shared by the two must not
    /// assume one width.
    /// </summary>
    public class ContinueRechargeInfo
    {
        ///<summary>
        /// Gets or sets the recharge_money.
        ///</summary>
        public int recharge_money;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public long start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public long end_time;
        ///<summary>
        /// Gets or sets the current_day.
        ///</summary>
        public byte current_day;
        ///<summary>
        /// Gets or sets the current_percent.
        ///</summary>
        public byte current_percent;
        ///<summary>
        /// Gets or sets the max_day.
        ///</summary>
        public byte max_day;
        ///<summary>
        /// Gets or sets the max_percent.
        ///</summary>
        public byte max_percent;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public short activity_id;
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public short type;
        ///<summary>
        /// Gets or sets the fm id.
        ///</summary>
        public short fm_id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Cumulative recharge or consume totals with their reward list. The rewards array can be null
    /// or empty, so check it before indexing.
    /// </summary>
    public class CumulativeRechargeConsumeInfo
    {
        ///<summary>
        /// Gets or sets the amount.
        ///</summary>
        public int amount;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public short activity_id;
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public short type;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public long start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public long end_time;
        ///<summary>
        /// Gets or sets the fm id.
        ///</summary>
        public short fm_id;
        ///<summary>
        /// Gets or sets the rewards.
        ///</summary>
        public NewActivityReward[] rewards;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Exchange progress for one id. Each MaterialTypeNum in it holds num and max as bytes.
    /// </summary>
    public class ExchangeProgress
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the progress.
        ///</summary>
        public MaterialTypeNum[] progress;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Grow gift state, carried in the GrowGiftInfoResp.state array. GetGrowGiftReq sends a byte
    /// type that matches the type here.
    /// </summary>
    public class GrowGiftState
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the 成长礼ID（目前只有1种礼包）.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public byte state;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Guild league activity. start_time and end_time are int, while other activity records use
    /// long for times, so the two cannot be compared without converting.
    /// </summary>
    public class GuildPkActivityInfo                              //军团联赛
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public int start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public int end_time;
        ///<summary>
        /// Gets or sets the my_rank.
        ///</summary>
        public short my_rank;
        ///<summary>
        /// Gets or sets the my_value.
        ///</summary>
        public int my_value;
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public GuildPkRank[] rank;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// One row of the guild league board. rank is a byte, so positions above 255 cannot be sent.
    /// </summary>
    public class GuildPkRank                                      //军团联赛
    {
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public byte rank;
        ///<summary>
        /// Gets or sets the value.
        ///</summary>
        public int value;
        ///<summary>
        /// Gets or sets the guild_name.
        ///</summary>
        public string guild_name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Investment board entry. rank is a byte here but a short in RankInfo.
    /// </summary>
    public class InvestRankPlayer
    {
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public byte rank;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public short vip;
        ///<summary>
        /// Gets or sets the card.
        ///</summary>
        public short card;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Per-id open flag and data for a lucky draw, listed in LuckDrawActivityInfoResp.data.
    /// </summary>
    public class LuckDrawActivityType
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
        ///<summary>
        /// Gets or sets the isopen.
        ///</summary>
        public byte isopen;
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public byte data;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A level purchase item. is_bought is a byte flag, and id matches LvBuyReq.id and
    /// LvBuyResp.id, which are shorts.
    /// </summary>
    public class LvBuyItem
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
        ///<summary>
        /// Gets or sets the is_bought.
        ///</summary>
        public byte is_bought;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// One material count inside ExchangeProgress. num and max are bytes, so a count over 255 wraps
    /// or fails when read.
    /// </summary>
    public class MaterialTypeNum
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public short type;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public byte num;
        ///<summary>
        /// Gets or sets the max.
        ///</summary>
        public byte max;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A reward id with its claim status. It is reused by CumulativeRechargeConsumeInfo and
    /// AccumulationActivityResp.
    /// </summary>
    public class NewActivityReward
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A best result in the slot machine history. reward is a short.
    /// </summary>
    public class OneArmBanditBest
    {
        ///<summary>
        /// Gets or sets the reward.
        ///</summary>
        public short reward;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A fashion item tied to the slot machine, with type, id and time.
    /// </summary>
    public class OneArmBanditFashion
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Header of an opening activity: id, time window and display name. start_time and end_time are
    /// long.
    /// </summary>
    public class OpenActivityInfo
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public long start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public long end_time;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// An opening activity board. my_rank is a single entry and rank is the list, and either can be
    /// absent in the message.
    /// </summary>
    public class OpenActivityRank
    {
        ///<summary>
        /// Gets or sets the info.
        ///</summary>
        public OpenActivityInfo info;
        ///<summary>
        /// Gets or sets the my_rank.
        ///</summary>
        public RankInfo my_rank;
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public RankInfo[] rank;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Purchase status for one fashion id, listed in PeopleBuyInfoResp.info.
    /// </summary>
    public class PeopleBuyInfo                                    //时装购买状态
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A player record on the wheel feed. vip and card are bytes here, while several board records
    /// use short for the same names.
    /// </summary>
    public class PlayerWheelInfo                                  //轮盘点击玩家
    {
        ///<summary>
        /// Gets or sets the player_id.
        ///</summary>
        public long player_id;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public byte vip;
        ///<summary>
        /// Gets or sets the card.
        ///</summary>
        public byte card;
        ///<summary>
        /// Gets or sets the goods_id.
        ///</summary>
        public long goods_id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public short num;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
        ///<summary>
        /// Gets or sets the player_name.
        ///</summary>
        public string player_name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A generic board row. rank is a short and value is a long, so a large score fits but a
    /// position above 32767 does not.
    /// </summary>
    public class RankInfo
    {
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public short rank;
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the career.
        ///</summary>
        public byte career;
        ///<summary>
        /// Gets or sets the lv.
        ///</summary>
        public byte lv;
        ///<summary>
        /// Gets or sets the value.
        ///</summary>
        public long value;
        ///<summary>
        /// Gets or sets the player_name.
        ///</summary>
        public string player_name;
        ///<summary>
        /// Gets or sets the guild_name.
        ///</summary>
        public string guild_name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A red envelope entry. RedEnvelopeReq sends the long id back to claim it.
    /// </summary>
    public class RedEnvelopeInfo
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the player_id.
        ///</summary>
        public long player_id;
        ///<summary>
        /// Gets or sets the amount.
        ///</summary>
        public int amount;
        ///<summary>
        /// Gets or sets the player_name.
        ///</summary>
        public string player_name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A configured reward item. goodsnum is an int, while CellInfo.num is a short.
    /// </summary>
    public class RewardCfgData                                    //[item]
    {
        ///<summary>
        /// Gets or sets the goodsid.
        ///</summary>
        public long goodsid;
        ///<summary>
        /// Gets or sets the goodsnum.
        ///</summary>
        public int goodsnum;
        ///<summary>
        /// Gets or sets the goodsbind.
        ///</summary>
        public byte goodsbind;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A break egg reward configuration. reward_cfg_conds is a raw string and is passed on without
    /// parsing here.
    /// </summary>
    public class RewardCfgStatus                                  //砸蛋信息
    {
        ///<summary>
        /// Gets or sets the reward_cfg_index.
        ///</summary>
        public byte reward_cfg_index;
        ///<summary>
        /// Gets or sets the reward_cfg_conds.
        ///</summary>
        public string reward_cfg_conds;
        ///<summary>
        /// Gets or sets the reward_cfg_data.
        ///</summary>
        public RewardCfgData[] reward_cfg_data;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Claim status of one recharge gift, addressed by a byte index.
    /// </summary>
    public class RewardDataStatus                                 //充值领取礼包信息
    {
        ///<summary>
        /// Gets or sets the index.
        ///</summary>
        public byte index;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A time limited activity with its reward list. Times are int.
    /// </summary>
    public class TimeActInfo                                      //限时活动信息
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the is_active.
        ///</summary>
        public byte is_active;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public int start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public int end_time;
        ///<summary>
        /// Gets or sets the rewards.
        ///</summary>
        public TimeActivityReward[] rewards;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A time limited board: the caller's own entry plus the list. Both can be absent.
    /// </summary>
    public class TimeActivityRank                                 //限时活动排行榜
    {
        ///<summary>
        /// Gets or sets the my_rank_info.
        ///</summary>
        public TimeActivityRankInfo my_rank_info;
        ///<summary>
        /// Gets or sets the rank_info.
        ///</summary>
        public TimeActivityRankInfo[] rank_info;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A row of a time limited board. The position is carried in no.
    /// </summary>
    public class TimeActivityRankInfo
    {
        ///<summary>
        /// Gets or sets the no.
        ///</summary>
        public int no;
        ///<summary>
        /// Gets or sets the value.
        ///</summary>
        public int value;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Progress toward, and claim status of, one reward of a time limited activity.
    /// </summary>
    public class TimeActivityReward                               //限时活动奖励
    {
        ///<summary>
        /// Gets or sets the reward_id.
        ///</summary>
        public int reward_id;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the progress.
        ///</summary>
        public int progress;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A row of the weekly board. WeekChargeRankResp sends these both as the list and as myRank.
    /// </summary>
    public class WeekRankPlayerPower
    {
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public short rank;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the career.
        ///</summary>
        public int career;
        ///<summary>
        /// Gets or sets the sex.
        ///</summary>
        public byte sex;
        ///<summary>
        /// Gets or sets the level.
        ///</summary>
        public short level;
        ///<summary>
        /// Gets or sets the power.
        ///</summary>
        public int power;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public short vip;
        ///<summary>
        /// Gets or sets the card.
        ///</summary>
        public short card;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
        ///<summary>
        /// Gets or sets the guild_name.
        ///</summary>
        public string guild_name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A wheel gold purchase tier: id, amount and claim state.
    /// </summary>
    public class WheelGoldBuy
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public byte state;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A wheel gold recharge tier, laid out the same way as WheelGoldBuy.
    /// </summary>
    public class WheelGoldRecharge
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public byte state;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A best wheel gold recharge entry, with the player nickname.
    /// </summary>
    public class WheelGoldRechargeBest
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
        ///<summary>
        /// Gets or sets the nickname.
        ///</summary>
        public string nickname;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The request carries only the int activity id.
    /// </summary>
    public class ActiveActivityReq                                //运营活动运营活动请求
    {
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public int activity_id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The type selects which board the server returns, and ActiveGetRankDataResp.type echoes it
    /// back.
    /// </summary>
    public class ActiveGetRankDataReq                             //读取排行数据
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public int type;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The type selects the configuration, answered by ActiveOpenServerCfgGetResp.
    /// </summary>
    public class ActiveOpenServerCfgGetReq                        //获取活动类型配置请求
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public int type;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Empty body. The message type alone identifies the request.
    /// </summary>
    public class ActiveOpenServerDataGetReq                       //开服运营活动获取请求
    {
    }
}


namespace NetProtocol
{
    public class ActivityOnlineTimeQueryReq                       //在线领取查询协议
    {
    }
}


namespace NetProtocol
{
    public class ActivityOnlineTimeRewardReq                      //在线领取领奖协议
    {
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The reward is addressed by type and reward_id, both bytes, plus the activity_id as a short.
    /// Values must fit those widths.
    /// </summary>
    public class AcumulativeConsumeRewardReq                      //充值领取奖励请求
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the reward id.
        ///</summary>
        public byte reward_id;
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public short activity_id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The byte id selects the egg. BreakEggResp echoes the id.
    /// </summary>
    public class BreakEggReq                                      //砸蛋请求
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
    }
}


namespace NetProtocol
{
    public class DayChargeActivityRewardReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    public class ExchangeAccumulationRewardReq                    //累计充值领取奖励请求
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the reward id.
        ///</summary>
        public byte reward_id;
    }
}


namespace NetProtocol
{
    public class ExchangeActivityRewardReq
    {
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public int activity_id;
        ///<summary>
        /// Gets or sets the reward_id.
        ///</summary>
        public int reward_id;
    }
}


namespace NetProtocol
{
    public class ExchangeWheelReq
    {
    }
}


namespace NetProtocol
{
    public class GetAccumulationRechargeReq                       //获取累计充值请求
    {
    }
}


namespace NetProtocol
{
    public class GetActivityInfoReq                               //获取活动开始时间
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Asks for several activities in one call. An empty or null ids array sends no ids.
    /// </summary>
    public class GetActivitysInfoReq                              //获取活动信息请求
    {
        ///<summary>
        /// Gets or sets the ids.
        ///</summary>
        public int[] ids;
    }
}


namespace NetProtocol
{
    public class GetCardRewardReq                                 //领取月卡奖励请求
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
    }
}


namespace NetProtocol
{
    public class GetDailyCumulativeRechargeRewardReq              //领取每日累计充值奖励信息请求
    {
        ///<summary>
        /// Gets or sets the reward_id.
        ///</summary>
        public int reward_id;
    }
}


namespace NetProtocol
{
    public class GetFirstRechargeGiftReq                          //领取首充奖励
    {
    }
}


namespace NetProtocol
{
    public class GetGrowGiftReq
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
    }
}


namespace NetProtocol
{
    public class GetOpenActivityReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    public class GetRankInfoReq                                   //获取排名信息请求
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
    }
}


namespace NetProtocol
{
    public class GetWheelInfoReq                                  //奇遇大转盘
    {
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The field is spelled Type with a capital letter, so its message key differs from the
    /// lowercase type used elsewhere.
    /// </summary>
    public class LuckDrawActivityReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte Type;
    }
}


namespace NetProtocol
{
    public class LvBuyReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    public class OneArmBanditExchangeReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
    }
}


namespace NetProtocol
{
    public class OneArmBanditMountFashionRideReq
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    public class OneArmBanditRewardReq
    {
        ///<summary>
        /// Gets or sets the is_change.
        ///</summary>
        public byte is_change;
    }
}


namespace NetProtocol
{
    public class OneArmBanditShakeReq
    {
    }
}


namespace NetProtocol
{
    public class OpenServerInvestReq
    {
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
    }
}


namespace NetProtocol
{
    public class OpenServerInvestRewardReq
    {
    }
}


namespace NetProtocol
{
    public class PeopleBuyReq                                     //时装购买
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
    }
}


namespace NetProtocol
{
    public class PeopleExchangeReq                                //时装兑换
    {
    }
}


namespace NetProtocol
{
    public class RedEnvelopeReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// cost_type is a string here, while WheelStartReq.cost_type is a byte.
    /// </summary>
    public class RefreshWheelReq
    {
        ///<summary>
        /// Gets or sets the cost_type.
        ///</summary>
        public string cost_type;
    }
}


namespace NetProtocol
{
    public class ScratchActivityReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
    }
}


namespace NetProtocol
{
    public class SingleChargeActivityRewardReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
    }
}


namespace NetProtocol
{
    public class TeamworkActReq
    {
    }
}


namespace NetProtocol
{
    public class TeamworkRewardReq
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
    }
}


namespace NetProtocol
{
    public class TimeActivityAwardReq                             //领取奖励请求
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the reward_id.
        ///</summary>
        public int reward_id;
    }
}


namespace NetProtocol
{
    public class TimeActivityGuildPowerRankInfoReq                //公会战斗力排行榜请求
    {
    }
}


namespace NetProtocol
{
    public class TimeActivityGuildRankInfoReq                     //公会排行榜信息请求
    {
    }
}


namespace NetProtocol
{
    public class TimeActivityInfoReq                              //限时活动信息请求
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
    }
}


namespace NetProtocol
{
    public class WeekChargeRankReq
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
    }
}


namespace NetProtocol
{
    public class WheelGoldBuyPlayReq
    {
    }
}


namespace NetProtocol
{
    public class WheelGoldBuyRewardReq
    {
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The op byte is echoed in WheelGoldRechargeBestResp.op.
    /// </summary>
    public class WheelGoldRechargeBestReq
    {
        ///<summary>
        /// Gets or sets the op.
        ///</summary>
        public byte op;
    }
}


namespace NetProtocol
{
    public class WheelGoldRechargePlayReq
    {
    }
}


namespace NetProtocol
{
    public class WheelGoldRechargeRewardReq
    {
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The cost type is sent as a byte. WheelStartResp returns the cell landed on.
    /// </summary>
    public class WheelStartReq
    {
        ///<summary>
        /// Gets or sets the cost_type.
        ///</summary>
        public byte cost_type;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Accumulation activity state. type is a byte here but a short in
    /// CumulativeRechargeConsumeInfo.
    /// </summary>
    public class AccumulationActivityResp
    {
        ///<summary>
        /// Gets or sets the amount.
        ///</summary>
        public int amount;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public short activity_id;
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public long start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public long end_time;
        ///<summary>
        /// Gets or sets the rewards.
        ///</summary>
        public NewActivityReward[] rewards;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Activity board data. rank_max_name is a string array, not one string.
    /// </summary>
    public class ActiveGetRankDataResp                            //读取运营排行数
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public int type;
        ///<summary>
        /// Gets or sets the rank_me.
        ///</summary>
        public int rank_me;
        ///<summary>
        /// Gets or sets the rank_max_id.
        ///</summary>
        public long rank_max_id;
        ///<summary>
        /// Gets or sets the rank_max_data.
        ///</summary>
        public long rank_max_data;
        ///<summary>
        /// Gets or sets the rank_max_name.
        ///</summary>
        public string[] rank_max_name;
        ///<summary>
        /// Gets or sets the rank_list.
        ///</summary>
        public ActiveRankData[] rank_list;
    }
}


namespace NetProtocol
{
    public class ActiveOpenServerCfgGetResp                       //获取活动类型配置响应
    {
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public ActiveOpenServerCfg data;
    }
}


namespace NetProtocol
{
    public class ActiveOpenServerDataGetResp                      //开服运营活动获取响应
    {
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public ActiveOpenServerInfo[] data;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A pushed update for a single activity, in contrast with the array returned by
    /// ActiveOpenServerDataGetResp.
    /// </summary>
    public class ActiveOpenServerDataUpdateResp                   //开服运营活动信息更新推送
    {
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public ActiveOpenServerInfo data;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// remaining_time is an int. is_all is a byte flag.
    /// </summary>
    public class ActivityOnlineTimeQueryResp                      //在线领取查询协议
    {
        ///<summary>
        /// Gets or sets the index.
        ///</summary>
        public byte index;
        ///<summary>
        /// Gets or sets the is_all.
        ///</summary>
        public byte is_all;
        ///<summary>
        /// Gets or sets the remaining_time.
        ///</summary>
        public int remaining_time;
    }
}


namespace NetProtocol
{
    public class ActivityOnlineTimeRewardResp                     //在线领取领奖协议
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    public class BreakEggResp                                     //砸蛋回复
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
        ///<summary>
        /// Gets or sets the goods.
        ///</summary>
        public RewardCfgData goods;
    }
}


namespace NetProtocol
{
    public class BreakEggTimesResp                                //砸蛋次数
    {
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public byte times;
    }
}


namespace NetProtocol
{
    public class ContinueRechargeInfoResp
    {
        ///<summary>
        /// Gets or sets the continue_recharge_info.
        ///</summary>
        public ContinueRechargeInfo[] continue_recharge_info;
    }
}


namespace NetProtocol
{
    public class CumulativeDayRechargeResp
    {
        ///<summary>
        /// Gets or sets the total_recharge.
        ///</summary>
        public int total_recharge;
        ///<summary>
        /// Gets or sets the activity_info.
        ///</summary>
        public ActInfo[] activity_info;
    }
}


namespace NetProtocol
{
    public class CumulativeRechargeConsumeInfoResp
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public short type;
        ///<summary>
        /// Gets or sets the cumulative_recharge_consume_info.
        ///</summary>
        public CumulativeRechargeConsumeInfo[] cumulative_recharge_consume_info;
    }
}


namespace NetProtocol
{
    public class DayChargeActivityInfoResp
    {
        ///<summary>
        /// Gets or sets the continue_recharge_info.
        ///</summary>
        public ActInfo[] continue_recharge_info;
    }
}


namespace NetProtocol
{
    public class FirstRechargeGiftStateResp
    {
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public short state;
    }
}


namespace NetProtocol
{
    public class FundDayRechargeResp
    {
        ///<summary>
        /// Gets or sets the activity_info.
        ///</summary>
        public ActInfo[] activity_info;
    }
}


namespace NetProtocol
{
    public class GetAccumulationRechargeResp                      //获取累计充值信息
    {
        ///<summary>
        /// Gets or sets the amount.
        ///</summary>
        public int amount;
    }
}


namespace NetProtocol
{
    public class GetActivitysInfoResp                             //获取活动信息
    {
        ///<summary>
        /// Gets or sets the infos.
        ///</summary>
        public ActivityInfo[] infos;
    }
}


namespace NetProtocol
{
    public class GetCardInfoResp                                  //获得月卡信息
    {
        ///<summary>
        /// Gets or sets the card_infos.
        ///</summary>
        public CardInfo[] card_infos;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The same fields as ContinueRechargeInfo, but activity_id is a byte, so ids above 255 do not
    /// fit in this message.
    /// </summary>
    public class GetContinueRechargeResp
    {
        ///<summary>
        /// Gets or sets the recharge_money.
        ///</summary>
        public int recharge_money;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public long start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public long end_time;
        ///<summary>
        /// Gets or sets the current_day.
        ///</summary>
        public byte current_day;
        ///<summary>
        /// Gets or sets the current_percent.
        ///</summary>
        public byte current_percent;
        ///<summary>
        /// Gets or sets the max_day.
        ///</summary>
        public byte max_day;
        ///<summary>
        /// Gets or sets the max_percent.
        ///</summary>
        public byte max_percent;
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the activity_id.
        ///</summary>
        public byte activity_id;
    }
}


namespace NetProtocol
{
    public class GetOpenActivityResp
    {
        ///<summary>
        /// Gets or sets the open_activity_rank.
        ///</summary>
        public OpenActivityRank[] open_activity_rank;
    }
}


namespace NetProtocol
{
    public class GetRankInfoResp                                  //获取排名信息回复
    {
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public TimeActivityRank rank;
    }
}


namespace NetProtocol
{
    public class GetSurplusNumResp                                //限量活动余量返回
    {
        ///<summary>
        /// Gets or sets the activity_surplus_nums.
        ///</summary>
        public ActivitySurplusNum[] activity_surplus_nums;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Wheel configuration and state. Keep currenct_type and currenct_cost spelled as they are,
    /// since the names are the message keys. refresh_current_cost_type is a string, while
    /// currenct_type is a byte.
    /// </summary>
    public class GetWheelInfoResp                                 //[大转盘配置:wheelcfg]
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the integral.
        ///</summary>
        public int integral;
        ///<summary>
        /// Gets or sets the currenct_type.
        ///</summary>
        public byte currenct_type;
        ///<summary>
        /// Gets or sets the currenct_cost.
        ///</summary>
        public int currenct_cost;
        ///<summary>
        /// Gets or sets the start_time.
        ///</summary>
        public int start_time;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public int end_time;
        ///<summary>
        /// Gets or sets the last_cell.
        ///</summary>
        public byte last_cell;
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public short times;
        ///<summary>
        /// Gets or sets the total_times.
        ///</summary>
        public short total_times;
        ///<summary>
        /// Gets or sets the refresh_current_cost_value.
        ///</summary>
        public int refresh_current_cost_value;
        ///<summary>
        /// Gets or sets the refresh_current_cost_type.
        ///</summary>
        public string refresh_current_cost_type;
        ///<summary>
        /// Gets or sets the cell_info.
        ///</summary>
        public CellInfo[] cell_info;
        ///<summary>
        /// Gets or sets the player_wheel_info.
        ///</summary>
        public PlayerWheelInfo[] player_wheel_info;
    }
}


namespace NetProtocol
{
    public class GrowGiftInfoResp                                 //获取成长礼状态
    {
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public GrowGiftState[] state;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The guild league reply wraps one info object, which can be absent.
    /// </summary>
    public class GuildPkActivityInfoResp                          //军团联赛信息回复(成功为军团ID，失败为错误码)
    {
        ///<summary>
        /// Gets or sets the guild_pk_activity_info.
        ///</summary>
        public GuildPkActivityInfo guild_pk_activity_info;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Lucky draw state. count_rew_all is a long and times is a byte.
    /// </summary>
    public class LuckDrawActivityInfoResp
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
        ///<summary>
        /// Gets or sets the count_rew_all.
        ///</summary>
        public long count_rew_all;
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public byte times;
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public LuckDrawActivityType[] data;
    }
}


namespace NetProtocol
{
    public class LvBuyInfoResp
    {
        ///<summary>
        /// Gets or sets the items.
        ///</summary>
        public LvBuyItem[] items;
    }
}


namespace NetProtocol
{
    public class LvBuyResp
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    public class MergeExpStateResp                                //合服经验
    {
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public byte state;
        ///<summary>
        /// Gets or sets the lv.
        ///</summary>
        public short lv;
        ///<summary>
        /// Gets or sets the start.
        ///</summary>
        public int start;
        ///<summary>
        /// Gets or sets the close.
        ///</summary>
        public int close;
    }
}


namespace NetProtocol
{
    public class OneArmBanditExchangeInfoResp
    {
        ///<summary>
        /// Gets or sets the point.
        ///</summary>
        public int point;
        ///<summary>
        /// Gets or sets the progress.
        ///</summary>
        public ExchangeProgress[] progress;
    }
}


namespace NetProtocol
{
    public class OneArmBanditHistoryResp
    {
        ///<summary>
        /// Gets or sets the bests.
        ///</summary>
        public OneArmBanditBest[] bests;
    }
}


namespace NetProtocol
{
    public class OneArmBanditMountFashionRideResp
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
    }
}


namespace NetProtocol
{
    public class OneArmBanditStateResp
    {
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public byte times;
        ///<summary>
        /// Gets or sets the max_times.
        ///</summary>
        public byte max_times;
        ///<summary>
        /// Gets or sets the reward.
        ///</summary>
        public short reward;
        ///<summary>
        /// Gets or sets the fashions.
        ///</summary>
        public OneArmBanditFashion[] fashions;
    }
}


namespace NetProtocol
{
    public class OpenServerInvestGlobalStateResp
    {
        ///<summary>
        /// Gets or sets the stage.
        ///</summary>
        public byte stage;
        ///<summary>
        /// Gets or sets the total.
        ///</summary>
        public int total;
        ///<summary>
        /// Gets or sets the rate.
        ///</summary>
        public byte rate;
    }
}


namespace NetProtocol
{
    public class OpenServerInvestRankResp
    {
        ///<summary>
        /// Gets or sets the players.
        ///</summary>
        public InvestRankPlayer[] players;
    }
}


namespace NetProtocol
{
    public class OpenServerInvestStateResp
    {
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
        ///<summary>
        /// Gets or sets the is_reward.
        ///</summary>
        public byte is_reward;
    }
}


namespace NetProtocol
{
    public class PeopleBuyInfoResp                                //时装购买信息
    {
        ///<summary>
        /// Gets or sets the integral.
        ///</summary>
        public int integral;
        ///<summary>
        /// Gets or sets the exchange_id.
        ///</summary>
        public int exchange_id;
        ///<summary>
        /// Gets or sets the info.
        ///</summary>
        public PeopleBuyInfo[] info;
    }
}


namespace NetProtocol
{
    public class RedEnvelopeInfoResp
    {
        ///<summary>
        /// Gets or sets the info.
        ///</summary>
        public RedEnvelopeInfo[] info;
    }
}


namespace NetProtocol
{
    public class RedEnvelopeResultResp
    {
        ///<summary>
        /// Gets or sets the amount.
        ///</summary>
        public int amount;
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Scratch card state. data is a raw string.
    /// </summary>
    public class ScratchActivityInfoResp
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public byte id;
        ///<summary>
        /// Gets or sets the count_rew_all.
        ///</summary>
        public long count_rew_all;
        ///<summary>
        /// Gets or sets the times_today.
        ///</summary>
        public byte times_today;
        ///<summary>
        /// Gets or sets the count_times.
        ///</summary>
        public byte count_times;
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public string data;
    }
}


namespace NetProtocol
{
    public class SingleChargeActivityInfoResp
    {
        ///<summary>
        /// Gets or sets the continue_recharge_info.
        ///</summary>
        public ActInfo[] continue_recharge_info;
    }
}


namespace NetProtocol
{
    public class TeamworkActResp
    {
        ///<summary>
        /// Gets or sets the act_info.
        ///</summary>
        public ActInfo[] act_info;
        ///<summary>
        /// Gets or sets the time_act_info.
        ///</summary>
        public TimeActInfo time_act_info;
    }
}


namespace NetProtocol
{
    public class TimeActivityAwardResp                            //领取奖励回复
    {
        ///<summary>
        /// Gets or sets the result.
        ///</summary>
        public int result;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// guild power board: rank_guilds uses RankPlayerPower even though guild rows are carried.
    /// </summary>
    public class TimeActivityGuildPowerRankInfoResp               //公会战斗力排行榜信息回复
    {
        ///<summary>
        /// Gets or sets the my_guild_rank.
        ///</summary>
        public int my_guild_rank;
        ///<summary>
        /// Gets or sets the time_act_info.
        ///</summary>
        public TimeActInfo time_act_info;
        ///<summary>
        /// Gets or sets the rank_guilds.
        ///</summary>
        public RankPlayerPower[] rank_guilds;
    }
}


namespace NetProtocol
{
    public class TimeActivityGuildRankInfoResp                    //公会排行榜信息回复
    {
        ///<summary>
        /// Gets or sets the my_guild_rank.
        ///</summary>
        public int my_guild_rank;
        ///<summary>
        /// Gets or sets the rank_guilds.
        ///</summary>
        public RankPlayerPower[] rank_guilds;
    }
}


namespace NetProtocol
{
    public class TimeActivityInfoResp                             //限时活动信息回复
    {
        ///<summary>
        /// Gets or sets the time_act_info.
        ///</summary>
        public TimeActInfo time_act_info;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Weekly board reply: datas is the list and myRank is the caller's own row, which can be
    /// absent.
    /// </summary>
    public class WeekChargeRankResp
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the datas.
        ///</summary>
        public WeekRankPlayerPower[] datas;
        ///<summary>
        /// Gets or sets the my rank.
        ///</summary>
        public WeekRankPlayerPower myRank;
    }
}


namespace NetProtocol
{
    public class WheelGoldBuyInfoResp
    {
        ///<summary>
        /// Gets or sets the rewards.
        ///</summary>
        public WheelGoldBuy[] rewards;
    }
}


namespace NetProtocol
{
    public class WheelGoldBuyPlayResp
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The id echoes the claimed buy tier.
    /// </summary>
    public class WheelGoldBuyRewardResp
    {
        ///<summary>
        /// Gets or sets the gold buyid.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    public class WheelGoldRechargeBestResp
    {
        ///<summary>
        /// Gets or sets the op.
        ///</summary>
        public byte op;
        ///<summary>
        /// Gets or sets the rewards.
        ///</summary>
        public WheelGoldRechargeBest[] rewards;
    }
}


namespace NetProtocol
{
    public class WheelGoldRechargeInfoResp
    {
        ///<summary>
        /// Gets or sets the recharge.
        ///</summary>
        public int recharge;
        ///<summary>
        /// Gets or sets the rewards.
        ///</summary>
        public WheelGoldRecharge[] rewards;
    }
}


namespace NetProtocol
{
    public class WheelGoldRechargePlayResp
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the num.
        ///</summary>
        public int num;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The id echoes the claimed recharge tier.
    /// </summary>
    public class WheelGoldRechargeRewardResp
    {
        ///<summary>
        /// Gets or sets the rechargeid.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    public class WheelStartResp
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the cell.
        ///</summary>
        public byte cell;
    }
}
