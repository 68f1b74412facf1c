/*
 * Plain data messages for inventory, guild, arena ranking, mail and shop features: request classes
 * (ending in Req), response classes (ending in Resp), and small record classes nested inside them.
 * Every class holds only public fields and an empty parameterless constructor, so nothing here
 * validates, converts or computes a value; whoever fills an instance decides its ranges and
 * meaning. Records such as GuildInfo, MailInfo, ClashRankReward or MallShopInfo sit inside
 * responses as a single field or as an array, so one response can carry a small tree of data.
 * Until assigned, numeric fields read as zero and string, array and object fields read as null, so
 * readers must expect null arrays and missing nested objects.
 */
using JsonFx.Json;

namespace NetProtocol
{
	/// <summary>
	/// Pairs one long player id with that player's GoodsInfoList entries; if no entries were filled
	/// in, goods_list stays null rather than empty, so check it before iterating.
	/// </summary>
	public class GoodsOtherPlayerGoodsResp
	{
		public 	long 	id;	// "玩家ID"
		public	GoodsInfoList[] 	goods_list;	// "物品数据"
		public GoodsOtherPlayerGoodsResp()
		{
		}
	}
	/// <summary>
	/// num is a short, so one reply can state at most 32767 of the opened item; the gift's contents
	/// come separately as GiftTypeNumIsbind entries in goods.
	/// </summary>
	public class GoodsPackageGiftResp
	{
		public 	int 	goods_id;	// "物品id"
		public 	short 	num;	// "物品数量"
		public	GiftTypeNumIsbind[] 	goods;	// "物品列表"
		public GoodsPackageGiftResp()
		{
		}
	}
	/// <summary>
	/// Has the same single-array layout as GoodsPlayerStoreUpdateResp, so a receiver can tell the
	/// two apart only by which class it received.
	/// </summary>
	public class GoodsPlayerEquipUpdateResp
	{
		public	GoodsInfoList[] 	goods_list;	// "物品数据"
		public GoodsPlayerEquipUpdateResp()
		{
		}
	}
	/// <summary>
	/// No field is checked against another: use_cell is not tied to max_cell or to the length of
	/// goods_list, and vip_cell is a byte, so it cannot exceed 255.
	/// </summary>
	public class GoodsPlayerGoodsResp
	{
		public 	short 	location;	// "背包类型"
		public 	short 	use_cell;	// "已用格子数量"
		public 	short 	max_cell;	// "最大格子数量"
		public 	byte 	vip_cell;	// "VIP开的格子数"
		public	GoodsInfoList[] 	goods_list;	// "物品数据"
		public GoodsPlayerGoodsResp()
		{
		}
	}
	/// <summary>
	/// Has the same layout as GoodsPlayerStoneUpdateResp, a byte flag (0 to 255) plus an item
	/// array; nothing in the class says which flag value means which action.
	/// </summary>
	public class GoodsPlayerGoodsUpdateResp
	{
		public 	byte 	flag;	// "操作"
		public	GoodsInfoList[] 	goods_list;	// "物品数据"
		public GoodsPlayerGoodsUpdateResp()
		{
		}
	}
	public class GoodsPlayerStoneUpdateResp
	{
		public 	byte 	flag;	// "操作"
		public	GoodsInfoList[] 	goods_list;	// "物品数据"
		public GoodsPlayerStoneUpdateResp()
		{
		}
	}
	public class GoodsPlayerStoreUpdateResp
	{
		public	GoodsInfoList[] 	goods_list;	// "物品数据"
		public GoodsPlayerStoreUpdateResp()
		{
		}
	}
	/// <summary>
	/// Both coin amounts are signed ints, so neither can exceed 2147483647; cur_coin is a total,
	/// not a difference, and can be shown directly.
	/// </summary>
	public class GoodsSellGoodsResp
	{
		public 	short 	status;	// "0成功1非法操作2操作失败"
		public 	int 	sell_coin;	// "出售"
		public 	int 	cur_coin;	// "当前铜钱总数"
		public GoodsSellGoodsResp()
		{
		}
	}
	/// <summary>
	/// spirit_lv is a long while the attributes come as a PlayerChangeInt64 array, which may be
	/// null when no attribute changed.
	/// </summary>
	public class GoodsSpiritUseResp
	{
		public 	long 	id;	// "物品唯一ID"
		public 	long 	spirit_lv;	// "精灵等阶"
		public	PlayerChangeInt64[] 	spirit_attr;	// "精灵属性值"
		public GoodsSpiritUseResp()
		{
		}
	}
	public class GoodsStoneLockOperationResp
	{
		public 	long 	id;	// "物品唯一ID"
		public 	byte 	status;	// "状态"
		public GoodsStoneLockOperationResp()
		{
		}
	}
	public class GoodsStoneOpenCellResp
	{
		public 	byte 	cell_num;	// "开放的格子数量"
		public GoodsStoneOpenCellResp()
		{
		}
	}
	/// <summary>
	/// strengthen_level and remain_strengthen_num are bytes (0 to 255); property_list carries the
	/// properties of the item named by id and may be null.
	/// </summary>
	public class GoodsStrengthenEquipResp
	{
		public 	byte 	status;	// "操作成功与否"
		public 	long 	id;	// "物专id"
		public 	byte 	strengthen_level;	// "强化等级"
		public 	byte 	remain_strengthen_num;	// "剩余强化x次"
		public	GoodsPropertyList[] 	property_list;	// "属性列表"
		public GoodsStrengthenEquipResp()
		{
		}
	}
	/// <summary>
	/// equip_id and goods_id are separate longs, so the item the bag gains is identified on its own
	/// and not derived from the unloaded equipment's id.
	/// </summary>
	public class GoodsUnloadEquipResp
	{
		public 	short 	status;	// "0成功1非法操作2操作失败"
		public 	long 	equip_id;	// "需要卸下的装备ID"
		public 	long 	goods_id;	// "卸下后获得物品ID"
		public 	short 	cell;	// "卸下装备后通知物品信息格子（物品） PT_GOODS_PLAYER_GOODS_UPDATE数据"
		public 	short 	old_cell;	// "卸下装备后通知物品信息格子（装备） PT_GOODS_PLAYER_EQUIP_UPDATE数据"
		public GoodsUnloadEquipResp()
		{
		}
	}
	/// <summary>
	/// Wraps exactly one GoodsUseCd object; the field is null until filled, so a reader should not
	/// dereference it blindly.
	/// </summary>
	public class GoodsUseCdUpdateResp
	{
		public 	GoodsUseCd 	goods;	// "物品使用CD时间"
		public GoodsUseCdUpdateResp()
		{
		}
	}
	public class GoodsUseGoodsResp
	{
		public 	long 	goods_id;	// "物品ID"
		public 	byte 	status;	// "状态"
		public GoodsUseGoodsResp()
		{
		}
	}
	/// <summary>
	/// Both values travel together, so a receiver can show the change without prior state; for
	/// example old 12 and new 15 give a gain of 3.
	/// </summary>
	public class GoodsUseLuckyOilResp
	{
		public 	long 	goods_id;	// "物品ID"
		public 	short 	old_lucky_value;	// "修改前的幸运值"
		public 	short 	new_lucky_value;	// "修改后的幸运值"
		public GoodsUseLuckyOilResp()
		{
		}
	}
	public class PlayerResolveExpResp
	{
		public 	long 	num;	// "修为值"
		public PlayerResolveExpResp()
		{
		}
	}
	/// <summary>
	/// loc and res are bytes (0 to 255), while lv is a short, so the level can go up to 32767.
	/// </summary>
	public class PlayerStrenLocResp
	{
		public 	byte 	loc;	// "位置编号"
		public 	byte 	res;	// "操作成功与否"
		public 	short 	lv;	// "强化等级"
		public PlayerStrenLocResp()
		{
		}
	}
	public class PlayerStrenResp
	{
		/// <summary>
		/// Holds the whole list of StrenInfo entries in one array; a null array and an empty one
		/// both mean no entries to show.
		/// </summary>
		public	StrenInfo[] 	stren;	// "强化信息列表"
		public PlayerStrenResp()
		{
		}
	}
	public class SaleGoodsResp
	{
		public 	byte 	result;	// "是否可以回购 0-成功 1-失败"
		public SaleGoodsResp()
		{
		}
	}

	/// <summary>
	/// Element type of MemberDetailInfo.donate_count; index and count are bytes, so each is limited
	/// to 0 to 255.
	/// </summary>
	public class DonateCountInfo
	{
		public 	byte 	index;	// "序号"
		public 	byte 	count;	// "次数"
		public DonateCountInfo()
		{
		}
	}

	/// <summary>
	/// Element type of MemberDonateDayListResp.list, pairing a long member id with an int
	/// contribution.
	/// </summary>
	public class DonateList
	{
		public 	long 	member_id;	// "成员ID"
		public 	int 	donate;	// "贡献"
		public DonateList()
		{
		}
	}

	/// <summary>
	/// Element type of EvenListResp.list; data holds the event's text arguments as strings, and
	/// nothing here fixes how many strings a given type carries.
	/// </summary>
	public class EventInfo
	{
		public 	int 	time;	// "大事件发起时间"
		public 	byte 	type;	// "事件类型"
		public	string[] 	data;	// "事件的描述数据"
		public EventInfo()
		{
		}
	}

	/// <summary>
	/// Repeats every field of GuildInfo and adds build and fund values, rank, review switch and
	/// notice; the two classes share no base type, so a change to one must be copied by hand.
	/// </summary>
	public class GuildDetailInfo
	{
		public 	long 	id;	// "公会ID"
		public 	int 	level;	// "公会等级"
		public 	int 	num_cur;	// "当前人数"
		public 	int 	num_max;	// "最大人数"
		public 	long 	manor_id;	// "占领城堡"
		public 	long 	combat;	// "战力"
		public 	long 	cur_build_value;	// "当前成员建设值"
		public 	long 	cur_fund_value;	// "当前行会资金"
		public 	long 	master_id;	// "会长id"
		public 	byte 	is_open_check;	// "是否开启审核"
		public 	int 	notice_change_time;	// "公告变更时间"
		public 	short 	guild_rank;	// "公会排名"
		public 	string 	master_name;	// "会长名字"
		public 	string 	name;	// "公会名"
		public 	string 	manor_name;	// "占领城堡的名称"
		public 	string 	notice;	// "公告"
		public GuildDetailInfo()
		{
		}
	}

	/// <summary>
	/// Element type of GuildDonateDayListResp.list; donate_type is a byte and donate_count a signed
	/// int.
	/// </summary>
	public class GuildDonateList
	{
		public 	long 	member_id;	// "玩家ID"
		public 	byte 	donate_type;	// "捐献类型"
		public 	int 	donate_count;	// "捐献数量"
		public GuildDonateList()
		{
		}
	}

	/// <summary>
	/// Starts with the same five fields as GuildDungeonRankRankPlayer (rank, player_id, vip, score,
	/// name) and adds three short reward values.
	/// </summary>
	public class GuildDungeonPlayerReward
	{
		public 	byte 	rank;	// "轮次名次"
		public 	long 	player_id;	// "玩家ID"
		public 	short 	vip;	// "V等级"
		public 	long 	score;	// "战斗力"
		public 	short 	rank_reward;	// "排名奖励"
		public 	short 	join_reward;	// "参与奖励"
		public 	short 	crowd_reward;	// "围殴奖励"
		public 	string 	name;	// "角色名"
		public GuildDungeonPlayerReward()
		{
		}
	}

	/// <summary>
	/// Element type of GuildDungeonResp.boss_list; is_rewarded is a byte array with one flag per
	/// round, so its length sets how many rounds a reader can check.
	/// </summary>
	public class GuildDungeonProgress
	{
		public 	byte 	cfg_id;	// "BOSS表id"
		public 	byte 	is_finish;	// "是否通关"
		public 	byte 	is_open;	// "是否开启"
		public 	byte 	enter_times;	// "进入次数 0为已进入"
		public 	byte 	total_times;	// "不区分各轮"
		public 	long 	killer_id;	// "击杀玩家ID"
		public 	byte 	rank;	// "排名"
		public	byte[] 	is_rewarded;	// "各轮是否已领奖"
		public 	string 	killer;	// "击杀玩家名"
		public GuildDungeonProgress()
		{
		}
	}

	/// <summary>
	/// Element type of GuildDungeonRankResp.rank_players; rank is a byte, so positions above 255
	/// cannot be carried.
	/// </summary>
	public class GuildDungeonRankRankPlayer
	{
		public 	byte 	rank;	// "轮次名次"
		public 	long 	player_id;	// "玩家ID"
		public 	short 	vip;	// "V等级"
		public 	long 	score;	// "战斗力"
		public 	string 	name;	// "角色名"
		public GuildDungeonRankRankPlayer()
		{
		}
	}

	/// <summary>
	/// Used wherever a guild is named with its id: the three sides and apply_list of ManorInfo, and
	/// both relationship list responses.
	/// </summary>
	public class GuildIdName
	{
		public 	long 	guildid;	// "帮会ID"
		public 	string 	guildname;	// "帮会名"
		public GuildIdName()
		{
		}
	}

	/// <summary>
	/// Element type of GuildListResp.list and the payload of GuildGetInfoResp and RelationshipInfo;
	/// counts and level are ints and ids are longs.
	/// </summary>
	public class GuildInfo
	{
		public 	long 	id;	// "公会ID"
		public 	int 	level;	// "公会等级"
		public 	int 	num_cur;	// "当前人数"
		public 	int 	num_max;	// "最大人数"
		public 	long 	manor_id;	// "占领庄园"
		public 	long 	combat;	// "战力"
		public 	long 	master_id;	// "会长id"
		public 	string 	name;	// "公会名"
		public 	string 	master_name;	// "会长名称"
		public 	string 	manor_name;	// "客户端序列化管理的数据"
		public GuildInfo()
		{
		}
	}

	/// <summary>
	/// Element type of GuildGetRankInfoResp.guild_rank_info; rank is a short while
	/// total_build_value is an int.
	/// </summary>
	public class GuildRankInfo
	{
		public 	long 	id;	// "公会ID"
		public 	short 	rank;	// "排名"
		public 	int 	level;	// "公会等级"
		public 	int 	total_build_value;	// "总建设值"
		public 	int 	num_cur;	// "当前人数"
		public 	string 	guild_name;	// "公会名字"
		public GuildRankInfo()
		{
		}
	}

	/// <summary>
	/// Returned both one at a time by GuildRedEnvolopeGiveResp and as a list by
	/// GuildRedEnvolopeInfoResp; its int id is the value GuildRedEnvolopeGetReq sends back.
	/// </summary>
	public class GuildRedEnvolopeInfo
	{
		public 	int 	id;	// "红包id"
		public 	short 	cfg_id;	// "红包配置id"
		public 	long 	sender_id;	// "红包发送者id"
		public 	int 	time;	// "发送时间"
		public 	int 	timeout;	// "超时"
		public 	byte 	state;	// "红包状态0 待领取 1已领取 2 领取完 3已到期"
		public 	string 	sender_name;	// "红包发送者姓名"
		public 	string 	icon;	// "红包图片"
		public 	string 	greeting;	// "祝福"
		public GuildRedEnvolopeInfo()
		{
		}
	}

	/// <summary>
	/// Element type of GuildRedEnvolopeGetResp.detail, one entry per person who took the envelope.
	/// </summary>
	public class GuildRedEnvolopeTaker
	{
		public 	int 	time;	// "领取时间"
		public 	int 	badge;	// "1"
		public 	string 	nickname;	// "呢称"
		public GuildRedEnvolopeTaker()
		{
		}
	}

	/// <summary>
	/// goods is a single GoodsInfoList, not an array, so each storage entry describes one item
	/// record; priority is a long array that may be null.
	/// </summary>
	public class GuildStorageGoods
	{
		public 	int 	time;	// "捐献时间"
		public	long[] 	priority;	// "优先分配列表"
		public 	string 	player_name;	// "捐献玩家名字"
		public	GoodsInfoList 	goods;	// "物品信息列表"
		public GuildStorageGoods()
		{
		}
	}

	/// <summary>
	/// Element type of GuildTreeInfo.fruits; id and fruit_id are both shorts, so they can be
	/// confused if swapped.
	/// </summary>
	public class GuildTreeFruitsInfo
	{
		public 	short 	id;	// "果实位置"
		public 	short 	fruit_id;	// "果实ID"
		public 	int 	time;	// "剩余时间"
		public GuildTreeFruitsInfo()
		{
		}
	}

	/// <summary>
	/// The three surplus counters are bytes (0 to 255); rewards and fruits are independent arrays
	/// and either may be null.
	/// </summary>
	public class GuildTreeInfo
	{
		public 	byte 	level;	// "等级"
		public 	int 	height;	// "总高度"
		public 	int 	week_height;	// "周排名奖励"
		public 	byte 	diamond_surplus_times;	// "钻石培养剩余次数"
		public 	byte 	coin_surplus_times;	// "铜钱培养剩余次数"
		public 	byte 	goods_surplus_times;	// "铜钱培养剩余次数"
		public	GuildTreeReward[] 	rewards;	// "奖励信息列表"
		public	GuildTreeFruitsInfo[] 	fruits;	// "果实信息列表"
		public GuildTreeInfo()
		{
		}
	}

	/// <summary>
	/// Element type of GuildTreeInfo.rewards; rewrad_id is a short, while GuildTreeRewardReq sends
	/// an int, so any id read from here fits in that request.
	/// </summary>
	public class GuildTreeReward
	{
		public 	short 	rewrad_id;	// "唯一id"
		public 	byte 	status;	// "状态"
		public GuildTreeReward()
		{
		}
	}

	/// <summary>
	/// Same shape as GuildDungeonRankRankPlayer except score is a short, limited to 32767, instead
	/// of a long.
	/// </summary>
	public class GuildWarRankRankPlayer
	{
		public 	byte 	rank;	// "排名"
		public 	long 	player_id;	// "玩家ID"
		public 	short 	vip;	// "V等级"
		public 	short 	score;	// "积分"
		public 	string 	name;	// "角色名"
		public GuildWarRankRankPlayer()
		{
		}
	}

	/// <summary>
	/// Element type of GuildWarResultResp.ranks; kill, assist and death are shorts, while damage is
	/// a long.
	/// </summary>
	public class GuildWarResultPlayer
	{
		public 	byte 	rank;	// "我方在前，敌方在后"
		public 	long 	player_id;	// "玩家ID"
		public 	long 	damage;	// "伤害"
		public 	short 	kill;	// "击杀"
		public 	short 	assist;	// "助攻"
		public 	short 	death;	// "死亡"
		public 	string 	name;	// "名字"
		public GuildWarResultPlayer()
		{
		}
	}

	/// <summary>
	/// Element type of GuildInvoteListForPlayerResp.gids, pairing a guild id with an int time.
	/// </summary>
	public class IdTime
	{
		public 	long 	id;	// "邀请的工会id"
		public 	int 	time;	// "时间"
		public IdTime()
		{
		}
	}

	/// <summary>
	/// Element type of GuildInvoteListForMasterResp.lists; card and vip are bytes, badge an int and
	/// power a long.
	/// </summary>
	public class InvoterInfo
	{
		public 	long 	id;	// "申请者的id"
		public 	int 	level;	// "等级"
		public 	int 	time;	// "申请时间"
		public 	short 	career;	// "职业"
		public 	byte 	sex;	// "性别"
		public 	byte 	card;	// "贴卡"
		public 	byte 	vip;	// "vip"
		public 	int 	badge;	// "二级VIP"
		public 	long 	power;	// "战力"
		public 	string 	name;	// "名字"
		public InvoterInfo()
		{
		}
	}

	/// <summary>
	/// master, attacker and defender are separate GuildIdName objects, and any of them may be null
	/// when that role is empty; apply_list may be null too.
	/// </summary>
	public class ManorInfo
	{
		public 	short 	manor_id;	// "城堡id"
		public 	int 	capture_time;	// "城堡秒数"
		public 	byte 	lv;	// "data为立威公会id，lv现在无用"
		public	GuildIdName 	master;	// "城主"
		public	GuildIdName 	attacker;	// "攻方"
		public	GuildIdName 	defender;	// "守方"
		public	GuildIdName[] 	apply_list;	// "申请列表"
		public ManorInfo()
		{
		}
	}

	/// <summary>
	/// Shares id, level, sex, career, donate, contribute, status, position, join_time and name with
	/// MemberInfo, but adds quit_time and donate_count and lacks the combat, vip and time-offline
	/// fields.
	/// </summary>
	public class MemberDetailInfo
	{
		public 	long 	id;	// "成员ID"
		public 	int 	level;	// "成员等级"
		public 	byte 	sex;	// "性別"
		public 	short 	career;	// "职业"
		public 	int 	donate;	// "贡献"
		public 	int 	contribute;	// "建设值"
		public 	byte 	status;	// "成员状态0不在线1在线"
		public 	byte 	position;	// "公会职位0会长1副会长2精英3成员"
		public 	int 	join_time;	// "成员的加入时间"
		public 	int 	quit_time;	// "退出时间"
		public 	string 	name;	// "名字"
		public	DonateCountInfo[] 	donate_count;	// "捐献次数"
		public MemberDetailInfo()
		{
		}
	}

	/// <summary>
	/// Element type of MemberListResp.list; offine_time is a long while join_time is an int, so the
	/// two times are not the same width.
	/// </summary>
	public class MemberInfo
	{
		public 	long 	id;	// "成员ID"
		public 	int 	level;	// "成员等级"
		public 	byte 	sex;	// "性别"
		public 	short 	career;	// "职业"
		public 	int 	donate;	// "贡献"
		public 	int 	contribute;	// "建设值"
		public 	int 	today_donate;	// "今日捐赠"
		public 	byte 	status;	// "成员状态0不在线1在线"
		public 	byte 	position;	// "公会职位0会长1副会长2精英3成员"
		public 	int 	combat;	// "战力"
		public 	long 	offine_time;	// "离线时间"
		public 	int 	join_time;	// "成员的加入时间"
		public 	byte 	card;	// "personinfo中的贴卡"
		public 	byte 	vip;	// "VIP"
		public 	int 	badge;	// "徽章"
		public 	string 	name;	// "成员姓名"
		public MemberInfo()
		{
		}
	}

	/// <summary>
	/// Wraps one GuildInfo with a byte relationship code; guild_info may be null.
	/// </summary>
	public class RelationshipInfo
	{
		public 	byte 	relationship;	// "关系0同盟1敌探"
		public	GuildInfo 	guild_info;	// "公会数据"
		public RelationshipInfo()
		{
		}
	}

	/// <summary>
	/// Element type of GuildSkillResp.skills; GuildLearnSkillResp reports a single skill with the
	/// same two short fields.
	/// </summary>
	public class SkillLv
	{
		public 	short 	id;	// "技能ID"
		public 	short 	lv;	// "技能等级"
		public SkillLv()
		{
		}
	}

	public class DoGuildPresentReq
	{
		public 	long 	playerId;	// "被进贡玩家的id"
		public 	byte 	way;	// "铜钱进贡(1)：需要铜钱，钻石进贡(2)：需要钻石"
		public DoGuildPresentReq()
		{
		}
	}
	/// <summary>
	/// Answered by DonateCurrencyResp, which echoes type and amount next to its result.
	/// </summary>
	public class DonateCurrencyReq
	{
		public 	byte 	type;	// "1铜钱2钻石"
		public 	int 	amount;	// "捐贈数量"
		public DonateCurrencyReq()
		{
		}
	}
	/// <summary>
	/// Carries no fields; the request is told apart only by its class.
	/// </summary>
	public class EnterManorReq
	{
		public EnterManorReq()
		{
		}
	}
	public class EvenListReq
	{
		public EvenListReq()
		{
		}
	}
	/// <summary>
	/// Answered by GuildCreateResp, whose result byte reports the outcome; nothing here limits the
	/// length or content of name.
	/// </summary>
	public class GuildCreateReq
	{
		public 	string 	name;	// "名字"
		public GuildCreateReq()
		{
		}
	}
	public class GuildDetailInfoReq
	{
		public GuildDetailInfoReq()
		{
		}
	}
	public class GuildDonateDayListReq
	{
		public GuildDonateDayListReq()
		{
		}
	}
	public class GuildDungeonEnterReq
	{
		public GuildDungeonEnterReq()
		{
		}
	}
	/// <summary>
	/// process is one int stage; GuildDungeonGuildRewardResp replies with an int array listing
	/// every stage already claimed.
	/// </summary>
	public class GuildDungeonGuildRewardReq
	{
		public 	int 	process;	// "阶段"
		public GuildDungeonGuildRewardReq()
		{
		}
	}
	public class GuildDungeonReq
	{
		public GuildDungeonReq()
		{
		}
	}
	/// <summary>
	/// Answered by GuildGetInfoResp with a single GuildInfo for this guild id.
	/// </summary>
	public class GuildGetInfoReq
	{
		public 	long 	guildid;	// "公会id"
		public GuildGetInfoReq()
		{
		}
	}
	public class GuildGetRankInfoReq
	{
		public GuildGetRankInfoReq()
		{
		}
	}
	public class GuildInvoteListForMasterReq
	{
		public GuildInvoteListForMasterReq()
		{
		}
	}
	public class GuildInvoteListForPlayerReq
	{
		public GuildInvoteListForPlayerReq()
		{
		}
	}
	/// <summary>
	/// GuildInvoteResp echoes the same long gid next to its result byte.
	/// </summary>
	public class GuildInvoteReq
	{
		public 	long 	gid;	// "公会id"
		public GuildInvoteReq()
		{
		}
	}
	/// <summary>
	/// GuildLearnSkillResp echoes the short id and adds the level reached.
	/// </summary>
	public class GuildLearnSkillReq
	{
		public 	short 	id;	// "技能ID"
		public GuildLearnSkillReq()
		{
		}
	}
	/// <summary>
	/// page is a short; GuildListResp echoes page and gives total_page, so a reader can tell when
	/// the last page is reached (page equal to total_page).
	/// </summary>
	public class GuildListReq
	{
		public 	short 	page;	// "页数"
		public GuildListReq()
		{
		}
	}
	/// <summary>
	/// GuildManageResp echoes type, so a reply can be matched to the kind of action that was sent.
	/// </summary>
	public class GuildManageReq
	{
		public 	byte 	type;	// "管理类型（2正式长老3退出会长5修改公告）"
		public GuildManageReq()
		{
		}
	}
	/// <summary>
	/// manor_id is a short, the same width as ManorInfo.manor_id and GuildManorInfoResp.manor_id;
	/// price is a signed int.
	/// </summary>
	public class GuildManorApplyReq
	{
		public 	short 	manor_id;	// "城堡id"
		public 	int 	price;	// "竞价价格"
		public GuildManorApplyReq()
		{
		}
	}
	public class GuildManorAwardReq
	{
		public GuildManorAwardReq()
		{
		}
	}
	public class GuildManorBossReq
	{
		public GuildManorBossReq()
		{
		}
	}
	public class GuildManorBoxTransferReq
	{
		public GuildManorBoxTransferReq()
		{
		}
	}
	public class GuildManorInfoReq
	{
		public GuildManorInfoReq()
		{
		}
	}
	/// <summary>
	/// Answered by GuildNoticeChangeResp; the new text is sent whole, not as a change.
	/// </summary>
	public class GuildNoticeChangeReq
	{
		public 	string 	notice;	// "公会公告"
		public GuildNoticeChangeReq()
		{
		}
	}
	public class GuildQuitReq
	{
		public GuildQuitReq()
		{
		}
	}
	/// <summary>
	/// id is the int id of a GuildRedEnvolopeInfo; the reply, GuildRedEnvolopeGetResp, returns that
	/// id with the envelope state and its takers.
	/// </summary>
	public class GuildRedEnvolopeGetReq
	{
		public 	int 	id;	// "红包id"
		public 	byte 	op;	// "0 打开红包 1 查看红包"
		public GuildRedEnvolopeGetReq()
		{
		}
	}
	/// <summary>
	/// cfg_id has the same short type as GuildRedEnvolopeInfo.cfg_id; the created envelope comes
	/// back in GuildRedEnvolopeGiveResp.
	/// </summary>
	public class GuildRedEnvolopeGiveReq
	{
		public 	short 	cfg_id;	// "红包类型id"
		public 	string 	greeting;	// "祝福"
		public GuildRedEnvolopeGiveReq()
		{
		}
	}
	public class GuildRedEnvolopeInfoReq
	{
		public GuildRedEnvolopeInfoReq()
		{
		}
	}
	public class GuildRewardReq
	{
		public 	byte 	cfg_id;	// "玩法配置的id"
		public 	byte 	type;	// "领奖方式"
		public GuildRewardReq()
		{
		}
	}
	/// <summary>
	/// num is a short, so one purchase can request at most 32767 units.
	/// </summary>
	public class GuildShopBuyReq
	{
		public 	int 	id;	// "商品ID"
		public 	short 	num;	// "数量"
		public GuildShopBuyReq()
		{
		}
	}
	/// <summary>
	/// Identifies the entry by an int table id, as GuildStorageDonateReq does, while
	/// GuildStorageDiscardReq uses a long unique id.
	/// </summary>
	public class GuildStorageBuyReq
	{
		public 	int 	id;	// "物品表ID"
		public GuildStorageBuyReq()
		{
		}
	}
	public class GuildStorageDiscardReq
	{
		public 	long 	id;	// "物品唯一编号"
		public GuildStorageDiscardReq()
		{
		}
	}
	public class GuildStorageDonateReq
	{
		public 	int 	id;	// "物品表ID"
		public GuildStorageDonateReq()
		{
		}
	}
	public class GuildStorageInfoReq
	{
		public GuildStorageInfoReq()
		{
		}
	}
	public class GuildTreeCollectReq
	{
		public GuildTreeCollectReq()
		{
		}
	}
	/// <summary>
	/// cost_id is sent with every culture request whatever the type, so a reader must decide by
	/// type whether it is used.
	/// </summary>
	public class GuildTreeCultureReq
	{
		public 	byte 	type;	// "培育事件（1：钻石2：铜钱3：物品）"
		public 	int 	cost_id;	// "物品ID"
		public GuildTreeCultureReq()
		{
		}
	}
	public class GuildTreeInfoReq
	{
		public GuildTreeInfoReq()
		{
		}
	}
	public class GuildTreeRewardReq
	{
		public 	int 	rewardId;	// "奖励ID"
		public GuildTreeRewardReq()
		{
		}
	}
	public class MemberDetailInfoReq
	{
		public MemberDetailInfoReq()
		{
		}
	}
	public class MemberDonateDayListReq
	{
		public MemberDonateDayListReq()
		{
		}
	}
	public class MemberListReq
	{
		public MemberListReq()
		{
		}
	}
	/// <summary>
	/// pids lets one request act on several players at once; MemberManageResp echoes type and pids
	/// so the result can be matched to them.
	/// </summary>
	public class MemberManageReq
	{
		public 	byte 	type;	// "管理类型4任命副会长5任命长老6踢出成员"
		public	long[] 	pids;	// "玩家id列表"
		public MemberManageReq()
		{
		}
	}
	/// <summary>
	/// status is a byte, the same width as GuildDetailInfo.is_open_check, which reports the
	/// switch's current value.
	/// </summary>
	public class OpenCheckReq
	{
		public 	byte 	status;	// "0关闭1开启"
		public OpenCheckReq()
		{
		}
	}
	public class PetitionPlayerReq
	{
		public	long[] 	pids;	// "列表"
		public PetitionPlayerReq()
		{
		}
	}
	/// <summary>
	/// Sends long ids only; RelationshipBeinvoteListResp answers with GuildIdName entries in a
	/// field of the same name, adding each guild's name.
	/// </summary>
	public class RelationshipBeinvoteListReq
	{
		public	long[] 	invote_guild_id;	// "被邀请公会ID列表【如果ID列表为空，不会返回列表】"
		public RelationshipBeinvoteListReq()
		{
		}
	}
	public class RelationshipInvoteListReq
	{
		public	long[] 	invote_guild_id;	// "邀请公会ID列表【如果ID列表为空，不会返回列表】"
		public RelationshipInvoteListReq()
		{
		}
	}
	public class RelationshipListReq
	{
		public RelationshipListReq()
		{
		}
	}
	/// <summary>
	/// opear and gids are echoed by RelationshipManageResp, whose gids lists the ids that were
	/// removed.
	/// </summary>
	public class RelationshipManageReq
	{
		public 	byte 	opear;	// "操作类型"
		public	long[] 	gids;	// "同盟id"
		public RelationshipManageReq()
		{
		}
	}
	/// <summary>
	/// guild_id is an int, narrower than the long guild ids used elsewhere; ResponsePetitionResp
	/// echoes type with its result.
	/// </summary>
	public class ResponsePetitionReq
	{
		public 	byte 	type;	// "批准类型2批准3拒绝"
		public 	int 	guild_id;	// "会长id"
		public ResponsePetitionReq()
		{
		}
	}
	public class DonateCurrencyResp
	{
		public 	byte 	type;	// "1铜钱2钻石"
		public 	int 	amount;	// "加倍之后的数字"
		public 	byte 	result;	// "操作结果"
		public 	int 	donate;	// "个人贡献"
		public 	byte 	count;	// "U"
		public DonateCurrencyResp()
		{
		}
	}
	public class EnterManorResp
	{
		public 	byte 	result;	// "处理结果"
		public EnterManorResp()
		{
		}
	}
	/// <summary>
	/// list holds EventInfo entries, and type tells whether the list is the recent subset or all
	/// events.
	/// </summary>
	public class EvenListResp
	{
		public 	byte 	type;	// "0最近1全部"
		public	EventInfo[] 	list;	// "事件列表"
		public EvenListResp()
		{
		}
	}
	/// <summary>
	/// Carries both sides' values together as ints; GuildWarFightInfoResp holds the int maximums
	/// for each side.
	/// </summary>
	public class GuildBossHpResp
	{
		public 	int 	attack_hp;	// "攻方_折算后的值"
		public 	int 	defend_hp;	// "守方_折算后的值"
		public GuildBossHpResp()
		{
		}
	}
	public class GuildCreateResp
	{
		public 	byte 	result;	// "0:成功 1：申请生成公会中 2：等级不够 3：铜钱不够 4：钻石不够 5：你已经拉创建了或者已有工会，无法创建新的工会 6：名字非法 7：名字已被使用 8：外部接口错误"
		public GuildCreateResp()
		{
		}
	}
	public class GuildDetailInfoResp
	{
		public	GuildDetailInfo 	info;	// "公会详细数据"
		public GuildDetailInfoResp()
		{
		}
	}
	public class GuildDonateDayListResp
	{
		public 	byte 	type;	// "1：铜钱"
		public	GuildDonateList[] 	list;	// "捐赠列表"
		public GuildDonateDayListResp()
		{
		}
	}
	public class GuildDungeonFinishTimeResp
	{
		public 	int 	time;	// "剩余时间"
		public GuildDungeonFinishTimeResp()
		{
		}
	}
	/// <summary>
	/// Lists every claimed stage at once, so a reader checks a stage by searching process rather
	/// than by index.
	/// </summary>
	public class GuildDungeonGuildRewardResp
	{
		public	int[] 	process;	// "已领奖的阶段ID"
		public GuildDungeonGuildRewardResp()
		{
		}
	}
	public class GuildDungeonGuildStateResp
	{
		public 	short 	lv;	// "等级"
		public 	int 	process;	// "进度"
		public GuildDungeonGuildStateResp()
		{
		}
	}
	public class GuildDungeonRankResp
	{
		public	GuildDungeonRankRankPlayer[] 	rank_players;	// "公会副本排名列表"
		public GuildDungeonRankResp()
		{
		}
	}
	/// <summary>
	/// reset_time is an int; boss_list holds one GuildDungeonProgress per boss and may be null.
	/// </summary>
	public class GuildDungeonResp
	{
		public 	int 	reset_time;	// "进入剩余重置时间"
		public	GuildDungeonProgress[] 	boss_list;	// "进度"
		public GuildDungeonResp()
		{
		}
	}
	/// <summary>
	/// result and player_reward travel together, so the reward list can be shown even when result
	/// reports failure.
	/// </summary>
	public class GuildDungeonRewardResp
	{
		public 	byte 	result;	// "是否领取成功"
		public	GuildDungeonPlayerReward[] 	player_reward;	// "参与玩家奖励"
		public GuildDungeonRewardResp()
		{
		}
	}
	public class GuildGetInfoResp
	{
		public	GuildInfo 	info;	// "公会信息"
		public GuildGetInfoResp()
		{
		}
	}
	public class GuildGetRankInfoResp
	{
		public	GuildRankInfo[] 	guild_rank_info;	// "公会排名信息"
		public GuildGetRankInfoResp()
		{
		}
	}
	public class GuildInvoteListForMasterResp
	{
		public 	byte 	type;	// "类型（2增员）"
		public	InvoterInfo[] 	lists;	// "申请者信息"
		public GuildInvoteListForMasterResp()
		{
		}
	}
	public class GuildInvoteListForPlayerResp
	{
		public	IdTime[] 	gids;	// "邀请列表"
		public GuildInvoteListForPlayerResp()
		{
		}
	}
	public class GuildInvoteResp
	{
		public 	long 	gid;	// "邀请者工会的Id"
		public 	byte 	result;	// "1不满足条件2不符合申请条件3你没有加入公会4还未邀请5不满足申请条件"
		public GuildInvoteResp()
		{
		}
	}
	public class GuildLearnSkillResp
	{
		public 	short 	id;	// "技能ID"
		public 	short 	lv;	// "该技能学后的等级id"
		public GuildLearnSkillResp()
		{
		}
	}
	/// <summary>
	/// page and total_page are shorts, so neither value can exceed 32767.
	/// </summary>
	public class GuildListResp
	{
		public 	short 	page;	// "页数"
		public 	short 	total_page;	// "总页数"
		public	GuildInfo[] 	list;	// "公会详细数据"
		public GuildListResp()
		{
		}
	}
	public class GuildManageResp
	{
		public 	byte 	type;	// "类型（2正式长老3退出会长5修改公告）"
		public 	byte 	result;	// "0:成功 1：申请生成公会中 2：等级不够 3：铜钱不够 4：钻石不够 5：你已经拉创建了或者已有工会，无法创建新的工会 6：名字非法 7：名字已被使用"
		public GuildManageResp()
		{
		}
	}
	public class GuildManorApplyResp
	{
		public 	byte 	result;	// "0成功"
		public GuildManorApplyResp()
		{
		}
	}
	public class GuildManorAwardResp
	{
		public 	byte 	result;	// "状态"
		public GuildManorAwardResp()
		{
		}
	}
	public class GuildManorAwardStateResp
	{
		public 	int 	last_take;	// "上次领取城堡奖励"
		public 	int 	last_boss;	// "上次领取公会祭祀"
		public GuildManorAwardStateResp()
		{
		}
	}
	public class GuildManorBossResp
	{
		public 	byte 	result;	// "状态"
		public GuildManorBossResp()
		{
		}
	}
	public class GuildManorBoxTransferResp
	{
		public GuildManorBoxTransferResp()
		{
		}
	}
	public class GuildManorCollectStartTimeResp
	{
		public 	int 	time;	// "开始时间"
		public GuildManorCollectStartTimeResp()
		{
		}
	}
	/// <summary>
	/// Combines the guild's own bid (manor_id, apply_time, price) with the full list of ManorInfo
	/// entries in one reply.
	/// </summary>
	public class GuildManorInfoResp
	{
		public 	short 	manor_id;	// "城堡id"
		public 	int 	apply_time;	// "竞价时间"
		public 	int 	price;	// "自己竞价"
		public	ManorInfo[] 	manor_info;	// "夺城堡信息"
		public GuildManorInfoResp()
		{
		}
	}
	/// <summary>
	/// status is a single byte whose three listed codes are not 0 based, so a reader cannot treat 0
	/// as one of them.
	/// </summary>
	public class GuildManorReadyResp
	{
		public 	byte 	status;	// "16是,17否，18处理过"
		public GuildManorReadyResp()
		{
		}
	}
	public class GuildManorStageResp
	{
		public 	byte 	stage;	// "阶段1化蛹2化蝶"
		public 	int 	time;	// "剩余时间"
		public 	byte 	can_reward;	// "是否可以领取：0否1是"
		public GuildManorStageResp()
		{
		}
	}
	public class GuildNoticeChangeResp
	{
		public 	byte 	result;	// "0成功1你没有加入公会"
		public GuildNoticeChangeResp()
		{
		}
	}
	public class GuildPresentInfoResp
	{
		public 	long 	playerid;	// "玩家id"
		public 	string 	playername;	// "玩家姓名"
		public GuildPresentInfoResp()
		{
		}
	}
	/// <summary>
	/// Both counts are ints giving what remains, not what was used.
	/// </summary>
	public class GuildPresentStatusResp
	{
		public 	int 	out_num;	// "剩余钻石进贡次数"
		public 	int 	com_num;	// "剩余铜钱进贡次数"
		public GuildPresentStatusResp()
		{
		}
	}
	public class GuildQuitResp
	{
		public 	byte 	result;	// "0:成功 1:你没有加入公会"
		public GuildQuitResp()
		{
		}
	}
	public class GuildRedEnvolopeGetResp
	{
		public 	int 	id;	// "红包id"
		public 	byte 	state;	// "红包状态0 待领取 1已领取 2 领取完 3已到期"
		public	GuildRedEnvolopeTaker[] 	detail;	// "领取人员"
		public GuildRedEnvolopeGetResp()
		{
		}
	}
	public class GuildRedEnvolopeGiveResp
	{
		public	GuildRedEnvolopeInfo 	red_envolope;	// "发送的红包信息"
		public GuildRedEnvolopeGiveResp()
		{
		}
	}
	public class GuildRedEnvolopeInfoResp
	{
		public	GuildRedEnvolopeInfo[] 	red_envolopes;	// "红包数据"
		public GuildRedEnvolopeInfoResp()
		{
		}
	}
	public class GuildSkillResp
	{
		public	SkillLv[] 	skills;	// "公会已学技能列表"
		public GuildSkillResp()
		{
		}
	}
	/// <summary>
	/// op tells whether goods should be added to or should replace entries the receiver already
	/// holds.
	/// </summary>
	public class GuildStorageInfoResp
	{
		public 	byte 	op;	// "返回信息吧，增加，修改，0增加1修改"
		public	GuildStorageGoods[] 	goods;	// "供奉详情"
		public GuildStorageInfoResp()
		{
		}
	}
	public class GuildTreeInfoResp
	{
		public	GuildTreeInfo 	info;	// "公会灵树信息"
		public GuildTreeInfoResp()
		{
		}
	}
	/// <summary>
	/// Guild ids here are ints and boss ids longs; the two time fields are separate ints for the
	/// preparation and the whole fight.
	/// </summary>
	public class GuildWarFightInfoResp
	{
		public 	int 	attack_guild;	// "攻方"
		public 	long 	attack_boss;	// "攻方BOSS塔"
		public 	int 	attack_hp_max;	// "攻方最大血量"
		public 	int 	defend_guild;	// "防守方"
		public 	long 	defend_boss;	// "防守方BOSS塔"
		public 	int 	defend_hp_max;	// "防守方最大血量"
		public 	int 	prepare_time;	// "戏份开始剩余时间（没有就清零）戏份阶段【3】的时候发送"
		public 	int 	fight_time;	// "整个战斗剩余时间"
		public 	string 	attack_guild_name;	// "攻方名字"
		public 	string 	defend_guild_name;	// "防守方名字"
		public GuildWarFightInfoResp()
		{
		}
	}
	public class GuildWarRankResp
	{
		public	GuildWarRankRankPlayer[] 	ranks;	// "公会战排名列表"
		public GuildWarRankResp()
		{
		}
	}
	/// <summary>
	/// ranks reuses the name used by GuildWarRankResp but holds GuildWarResultPlayer entries with
	/// damage and kill counts.
	/// </summary>
	public class GuildWarResultResp
	{
		public 	byte 	result;	// "胜利0失败1"
		public	GuildWarResultPlayer[] 	ranks;	// "玩家列表"
		public GuildWarResultResp()
		{
		}
	}
	public class MemberDetailInfoResp
	{
		public	MemberDetailInfo 	info;	// "详细的成员数据"
		public MemberDetailInfoResp()
		{
		}
	}
	public class MemberDonateDayListResp
	{
		public	DonateList[] 	list;	// "今日捐赠记录"
		public MemberDonateDayListResp()
		{
		}
	}
	public class MemberListResp
	{
		public 	byte 	type;	// "返回类型1返回普通的玩家列表2返回精英的玩家列表"
		public	MemberInfo[] 	list;	// "成员列表"
		public MemberListResp()
		{
		}
	}
	/// <summary>
	/// pids carries the affected player ids with the same long type as MemberManageReq.pids.
	/// </summary>
	public class MemberManageResp
	{
		public 	byte 	type;	// "类型（4任命副会长5任命长老6踢出成员）"
		public 	byte 	result;	// "0:成功 1.玩家不存在2.你不是会长3权限不足4.人数满5.65.晋级新长老名额已满"
		public	long[] 	pids;
		public MemberManageResp()
		{
		}
	}
	/// <summary>
	/// guild_id is an int here, as in ResponsePetitionReq.
	/// </summary>
	public class PetitionPlayerResp
	{
		public 	int 	guild_id;	// "公会id"
		public 	long 	player_id;	// "玩家id"
		public 	string 	nick_name;	// "昵称"
		public 	string 	guild_name;	// "公会名字"
		public PetitionPlayerResp()
		{
		}
	}
	public class RelationshipBeinvoteListResp
	{
		public	GuildIdName[] 	invote_guild_id;	// "被邀请公会ID列表"
		public RelationshipBeinvoteListResp()
		{
		}
	}
	public class RelationshipInvoteListResp
	{
		public	GuildIdName[] 	invote_guild_id;	// "邀请公会ID列表"
		public RelationshipInvoteListResp()
		{
		}
	}
	public class RelationshipListResp
	{
		public 	byte 	type;	// "类型和请求类型相同请求类型1请求同盟公会列表2请求敌探公会列表"
		public	RelationshipInfo[] 	list;	// "请求的列表"
		public RelationshipListResp()
		{
		}
	}
	public class RelationshipManageResp
	{
		public 	byte 	opear;	// "操作类型"
		public 	byte 	result;	// "返回信息"
		public	long[] 	gids;	// "删除的列表"
		public RelationshipManageResp()
		{
		}
	}
	public class ResponsePetitionResp
	{
		public 	byte 	type;	// "批准类型-2:批准 -3:拒绝"
		public 	byte 	result;	// "不存在 2权限不足 3.因为你已经有公会了 4.对方愿意去了其他公会 5.人数已满，公会无法加入,6.对方不存在，或者他拒绝了你的邀请,7为了防止客户端没有刷新，其实已经拒绝了请求"
		public ResponsePetitionResp()
		{
		}
	}

	public class AdInfo
	{
		public 	long 	id;	// "角色ID"
		public 	int 	combat;	// "战力"
		public AdInfo()
		{
		}
	}
	/// <summary>
	/// Both hp values are ints; cur_hp and cur_hp_limit are sent together, so a bar can be drawn
	/// from one message.
	/// </summary>
	public class ChangedPlayerInfo
	{
		public 	long 	player_id;	// "玩家ID"
		public 	int 	cur_hp;	// "当前血量"
		public 	int 	cur_hp_limit;	// "当前血量上限"
		public ChangedPlayerInfo()
		{
		}
	}
	/// <summary>
	/// Element type of the fight_list of ClashInfoResp and ClashNewInfoResp; rank is an int and
	/// status a byte.
	/// </summary>
	public class ClashFightList
	{
		public 	int 	rank;	// "排名"
		public 	long 	player_id;	// "玩家ID"
		public 	byte 	status;	// "0未挑战1已挑战"
		public ClashFightList()
		{
		}
	}
	/// <summary>
	/// Each entry records one fight from the viewer's side: the opponent, the outcome and the int
	/// rank after it.
	/// </summary>
	public class ClashFightLog
	{
		public 	byte 	way;	// "挑战方式0挑战1被挑战"
		public 	long 	opp_id;	// "对手玩家ID"
		public 	byte 	result;	// "0胜利1失败"
		public 	int 	new_rank;	// "新排名"
		public 	int 	time;	// "时间"
		public 	byte 	is_rank_change;	// "是否排名改变（0没变化 1和你互换了排名）"
		public 	string 	opp_name;	// "对手玩家名字"
		public ClashFightLog()
		{
		}
	}
	/// <summary>
	/// reward_list holds ClashRewardInfo entries; get_time and rank are ints.
	/// </summary>
	public class ClashRankReward
	{
		public 	int 	get_time;	// "领取时间"
		public 	int 	rank;	// "当天昨排名"
		public	ClashRewardInfo[] 	reward_list;	// "奖励列表"
		public ClashRankReward()
		{
		}
	}

	/// <summary>
	/// goodsid is a long and num an int, so a reward count can exceed the short counts used by shop
	/// requests.
	/// </summary>
	public class ClashRewardInfo
	{
		public 	long 	goodsid;	// "物品ID"
		public 	int 	num;	// "物品数量"
		public 	byte 	bind;	// "绑定类型0不绑定1绑定"
		public ClashRewardInfo()
		{
		}
	}

	public class ArenaFightReadyReq
	{
		public ArenaFightReadyReq()
		{
		}
	}
	/// <summary>
	/// defense_id is a long, while defenseRank is an int.
	/// </summary>
	public class ArenaFightReq
	{
		public 	long 	defense_id;	// "玩家角色ID"
		public 	int 	defenseRank;	// "防守方排名"
		public ArenaFightReq()
		{
		}
	}
	/// <summary>
	/// buy_count is a byte (0 to 255); ClashBuyCountResp reports its counts as ints.
	/// </summary>
	public class ClashBuyCountReq
	{
		public 	byte 	buy_count;	// "购买次数"
		public ClashBuyCountReq()
		{
		}
	}
	public class ClashGetRewardReq
	{
		public ClashGetRewardReq()
		{
		}
	}
	public class ClashInfoReq
	{
		public ClashInfoReq()
		{
		}
	}
	public class ClashMaxRankRewardReq
	{
		public ClashMaxRankRewardReq()
		{
		}
	}
	public class ClashShopBuyReq
	{
		public 	int 	id;	// "兑换ID（配置表ID）"
		public 	short 	num;	// "兑换数量"
		public ClashShopBuyReq()
		{
		}
	}
	/// <summary>
	/// ImageFightInitResp echoes type and defenseid and adds the attacker's id and both combat
	/// values.
	/// </summary>
	public class ImageFightInitReq
	{
		public 	byte 	type;	// "1战力   2等级"
		public 	long 	defenseid;	// "防守方id"
		public ImageFightInitReq()
		{
		}
	}
	public class RandomFightListReq
	{
		public RandomFightListReq()
		{
		}
	}
	/// <summary>
	/// The three rank fields are shorts (up to 32767), while the best-rank fields and reward are
	/// ints.
	/// </summary>
	public class ArenaFightOverResp
	{
		public 	byte 	result;	// "结果"
		public 	short 	atk_pre_rank;	// "攻击方排名"
		public 	short 	atk_over_rank;	// "攻击方最终排名"
		public 	short 	def_rank;	// "防守方排名"
		public 	int 	lastMaxRank;	// "上次连胜"
		public 	int 	thisMaxRank;	// "这次连胜"
		public 	int 	reward;	// "奖励"
		public ArenaFightOverResp()
		{
		}
	}
	/// <summary>
	/// Same layout as ArenaPlayerChangeAttributeForInt64Resp: a long object id plus a
	/// PlayerChangeInt64 array that may be null.
	/// </summary>
	public class ArenaFightPlayerUpdateResp
	{
		public 	long 	obj_id;	// "角色id"
		public	PlayerChangeInt64[] 	change_list;	// "角色变化的数据"
		public ArenaFightPlayerUpdateResp()
		{
		}
	}
	public class ArenaFightResp
	{
		public	PlayerAllInfo 	defensePlayerInfo;	// "对方角色信息"
		public ArenaFightResp()
		{
		}
	}
	/// <summary>
	/// finish_time is an int meant for when nowStatus is 1; with nowStatus 0 a reader should not
	/// rely on it.
	/// </summary>
	public class ArenaFightStatusUpdateResp
	{
		public 	byte 	nowStatus;	// "倒计时状态：0表示开始，1表示结束"
		public 	int 	finish_time;	// "结束时间（nowStatus==1）"
		public ArenaFightStatusUpdateResp()
		{
		}
	}
	public class ArenaPlayerChangeAttributeForInt64Resp
	{
		public 	long 	obj_id;	// "角色id"
		public	PlayerChangeInt64[] 	change_list;	// "角色变化的着属性数据"
		public ArenaPlayerChangeAttributeForInt64Resp()
		{
		}
	}
	/// <summary>
	/// Same layout as the Int64 variant but with PlayerChangeString entries.
	/// </summary>
	public class ArenaPlayerChangeAttributeForStringResp
	{
		public 	long 	obj_id;	// "角色id"
		public	PlayerChangeString[] 	change_list;	// "角色变化的属性数据"
		public ArenaPlayerChangeAttributeForStringResp()
		{
		}
	}
	public class ClashBuyCountResp
	{
		public 	byte 	result;	// "操作结果"
		public 	int 	buy;	// "当前的购买次数"
		public 	int 	remain_count;	// "当前的剩余挑战次数"
		public 	int 	max_count;	// "最大挑战次数"
		public 	int 	buy_count;	// "购买挑战次数"
		public ClashBuyCountResp()
		{
		}
	}
	public class ClashGetRewardResp
	{
		public 	byte 	result;	// "结果"
		public 	int 	rank_reward_time;	// "排名奖励领取时间"
		public ClashGetRewardResp()
		{
		}
	}
	/// <summary>
	/// Same fields as ClashNewInfoResp except that fight_log here is an array of ClashFightLog
	/// rather than a single entry.
	/// </summary>
	public class ClashInfoResp
	{
		public 	int 	rank;	// "当前排名"
		public 	int 	remain_count;	// "剩余挑战次数"
		public 	int 	max_count;	// "最大挑战次数"
		public 	int 	buy_count;	// "购买挑战次数"
		public 	int 	win_count;	// "胜利次数"
		public	ClashRankReward 	rank_reward;	// "排名奖励"
		public	ClashFightList[] 	fight_list;	// "竞技者列表"
		public	ClashFightLog[] 	fight_log;	// "战报信息"
		public ClashInfoResp()
		{
		}
	}
	public class ClashMaxRankRewardResp
	{
		public 	int 	last_max_rank;	// "上次的连胜排名"
		public 	int 	this_max_rank;	// "这次的连胜排名"
		public 	int 	reward;	// "连胜奖励"
		public ClashMaxRankRewardResp()
		{
		}
	}
	/// <summary>
	/// fight_log is one ClashFightLog, not an array, so a reader must treat it as a single new
	/// report and check it for null.
	/// </summary>
	public class ClashNewInfoResp
	{
		public 	int 	rank;	// "当前排名"
		public 	int 	remain_count;	// "剩余挑战次数"
		public 	int 	max_count;	// "最大挑战次数"
		public 	int 	buy_count;	// "购买挑战次数"
		public 	int 	win_count;	// "胜利次数"
		public	ClashRankReward 	rank_reward;	// "排名奖励"
		public	ClashFightList[] 	fight_list;	// "竞技者列表"
		public	ClashFightLog 	fight_log;	// "战报"
		public ClashNewInfoResp()
		{
		}
	}
	public class ImageFightInitResp
	{
		public 	byte 	type;	// "1战力2等级"
		public 	long 	attackid;	// "攻击方id"
		public 	int 	attackcombat;	// "攻击方战力"
		public 	long 	defenseid;	// "防守方id"
		public 	int 	defensecombat;	// "防守方战力"
		public 	byte 	result;	// "操作结果"
		public 	short 	rank;	// "防守方排名"
		public ImageFightInitResp()
		{
		}
	}

	/// <summary>
	/// id identifies the attachment record while gid is the item id; info is an optional nested
	/// GoodsInfoList that may be null.
	/// </summary>
	public class AttachmentInfo
	{
		public 	long 	id;	// "邮件内物品数据ID"
		public 	byte 	no;	// "邮件内物品数据排序"
		public 	long 	gid;	// "物品ID"
		public 	int 	num;	// "邮件内物品数量"
		public 	byte 	bind;	// "邮件内物品绑定情况0不绑定1绑定"
		public 	byte 	strength;	// "强化等级"
		public 	byte 	lucky;	// "物品星级"
		public	GoodsInfoList 	info;	// "物品信息"
		public AttachmentInfo()
		{
		}
	}

	/// <summary>
	/// attachments may be null for a mail with nothing attached; state and repurchase_status are
	/// bytes.
	/// </summary>
	public class MailInfo
	{
		public 	long 	id;	// "唯一标识ID"
		public 	byte 	state;	// "0未读，1已读"
		public 	int 	time;	// "时间"
		public 	byte 	repurchase_status;	// "回购状态0没有可回购物品1有可回购物品"
		public 	string 	tilte;	// "邮件标题"
		public 	string 	content;	// "内容"
		public	AttachmentInfo[] 	attachments;	// "附件列表"
		public MailInfo()
		{
		}
	}

	/// <summary>
	/// Takes an array of mail ids so several mails are handled in one request, unlike
	/// MailGetattachmentReq, which takes one long.
	/// </summary>
	public class BatchMailGetattachmentReq
	{
		public	long[] 	mail_ids;	// "邮件唯一标识"
		public BatchMailGetattachmentReq()
		{
		}
	}
	/// <summary>
	/// mail_id is an array here, while MailDeleteResp reports a single long mail_id.
	/// </summary>
	public class MailDeleteReq
	{
		public	long[] 	mail_id;	// "邮件ID"
		public MailDeleteReq()
		{
		}
	}
	public class MailGetattachmentReq
	{
		public 	long 	mail_id;	// "邮件ID"
		public MailGetattachmentReq()
		{
		}
	}
	/// <summary>
	/// MailListResp echoes type and reports curpage, totalpage, unread and total as ints.
	/// </summary>
	public class MailListReq
	{
		public 	byte 	type;	// "请求邮件类型（＝1请求常规邮件）＝3请求系统邮件"
		public 	int 	page;	// "第几页"
		public MailListReq()
		{
		}
	}
	public class MailReadReq
	{
		public 	long 	mail_id;	// "邮件ID"
		public MailReadReq()
		{
		}
	}
	public class MailDeleteResp
	{
		public 	byte 	result;	// "处理结果"
		public 	long 	mail_id;	// "邮件ID"
		public MailDeleteResp()
		{
		}
	}
	/// <summary>
	/// position reports where the items ended up, so a client can tell a full transfer from a
	/// partial one.
	/// </summary>
	public class MailGetattachmentResp
	{
		public 	byte 	result;	// "处理结果"
		public 	long 	mail_id;	// "邮件ID"
		public 	byte 	position;	// "获取的物品存放位置=1在背包中=2在邮件中没领完"
		public MailGetattachmentResp()
		{
		}
	}
	public class MailInfromNewResp
	{
		public 	int 	count;	// "全部未读"
		public 	int 	infrom_time;	// "邮件时间"
		public MailInfromNewResp()
		{
		}
	}
	public class MailListResp
	{
		public 	byte 	type;	// "邮件类型=1是常规邮件=3系统邮件"
		public 	int 	curpage;	// "当前页"
		public 	int 	totalpage;	// "总页数"
		public 	int 	unread;	// "未读数量"
		public 	int 	total;	// "总数量"
		public	MailInfo[] 	list;	// "邮件信息"
		public MailListResp()
		{
		}
	}
	public class MailReadResp
	{
		public 	byte 	result;	// "处理结果"
		public 	long 	mail_id;	// "邮件ID"
		public MailReadResp()
		{
		}
	}

	/// <summary>
	/// Element type of buy_conds in MallShopInfo and NewShopGoodsInfo; value is a long, so one
	/// field covers whichever width the condition needs.
	/// </summary>
	public class BuyConds
	{
		public 	byte 	type;	// "1VIP等级2等阶3境界4等级5转生等级6是否转职7是否开领取国王宝藏8合服活动领取9合服充值10天神保佑领取"
		public 	byte 	opear;	// "0-等于1-大于2-小于"
		public 	long 	value;	// "等于uint32大于uint64小于等于times"
		public BuyConds()
		{
		}
	}

	/// <summary>
	/// Element type of LevelSaleGoods.currency; LevelSaleBuyReq picks one by sending a byte of the
	/// same type as no.
	/// </summary>
	public class Currency
	{
		public 	byte 	no;	// "货币编号"
		public 	int 	value;	// "数量"
		public 	string 	type;	// "01BINDCOIN2COIN3USEGOLD4SALEGOLD5BINDSCORE6SCORE7MINERAL"
		public Currency()
		{
		}
	}

	/// <summary>
	/// Element type of GiftListResp.data; gift_id is an int while GetGiftResp.id is a long.
	/// </summary>
	public class GiftInfo
	{
		public 	int 	gift_id;	// "礼包ID"
		public 	byte 	state;	// "0未领取1已领取已领完"
		public GiftInfo()
		{
		}
	}

	/// <summary>
	/// goods is a single Gnb object and currency an array of Currency; discount is an int.
	/// </summary>
	public class LevelSaleGoods
	{
		public 	long 	shopid;	// "商品唯一ID"
		public 	int 	level;	// "等级"
		public 	int 	discount;	// "折扣"
		public 	byte 	is_buy;	// "购买状态0未购买1已购买"
		public	Gnb 	goods;	// "货物"
		public	Currency[] 	currency;	// "货币列表"
		public LevelSaleGoods()
		{
		}
	}

	public class LuckyShopInfo
	{
		public 	long 	player_id;	// "玩家角色ID"
		public 	long 	shopid;	// "商品唯一ID"
		public 	long 	goodsid;	// "物品ID"
		public 	int 	number;	// "购买数量"
		public 	byte 	bind;	// "绑定类型0不绑定1绑定"
		public 	int 	buy_time;	// "购买时间"
		public 	string 	shop_name;	// "商城名"
		public 	string 	player_name;	// "玩家姓名"
		public LuckyShopInfo()
		{
		}
	}

	/// <summary>
	/// Holds two RulesInfo records, one per player and one per server, plus numbered WhichCurrencys
	/// prices; MallBuyshopReq.currency_no has the same byte type as WhichCurrencys.no.
	/// </summary>
	public class MallShopInfo
	{
		public 	long 	id;	// "商城物品ID"
		public 	int 	index;	// "显示排序"
		public 	long 	goods_id;	// "商品ID"
		public 	int 	max_count;	// "每日购买上限（0表示没有限制）"
		public 	int 	new_time;	// "NEW图标开始时间"
		public 	int 	hot_time;	// "HOT图标开始时间"
		public	RulesInfo 	person_rules;	// "个人购买记录"
		public	RulesInfo 	shop_rules;	// "全服限购记录"
		public	WhichCurrencys[] 	which_currencys;	// "货币类型"
		public	BuyConds[] 	buy_conds;	// "购买条件"
		public MallShopInfo()
		{
		}
	}

	/// <summary>
	/// price uses ClientCurrency entries and number_limit one NumberLimit; can_buy is a byte flag
	/// next to the int buy_times.
	/// </summary>
	public class NewShopGoodsInfo
	{
		public 	int 	shop_goods_id;	// "商城物品表ID"
		public 	long 	goods_id;	// "商品表ID"
		public 	int 	number;	// "数量"
		public 	byte 	bind;	// "绑定标识1绑定0不绑定"
		public 	short 	discount;	// "折扣"
		public 	int 	buy_times;	// "购买次数"
		public 	byte 	can_buy;	// "当前次数是否可购买0不可买1可购买"
		public	NumberLimit 	number_limit;	// "数量限制"
		public 	string 	shop_goods_name;	// "商品表名字"
		public	ClientCurrency[] 	price;	// "货币"
		public	BuyConds[] 	buy_conds;	// "购买条件"
		public NewShopGoodsInfo()
		{
		}
	}

	public class NewShopGoodsPrice
	{
		public 	int 	value;	// "数量"
		public 	string 	type;	// "0铜钱1绑定铜钱2钻石（绑定钻石暂时不用）3VIP等级"
		public NewShopGoodsPrice()
		{
		}
	}

	/// <summary>
	/// shop_id is an int, the same type RefreshShopReq.shop_id sends.
	/// </summary>
	public class NewShopInfo
	{
		public 	int 	shop_id;	// "商品表ID"
		public 	short 	refresh_times;	// "刷新次数"
		public 	int 	next_refresh_time;	// "下次刷新时间"
		public	NewShopGoodsInfo[] 	shop_goods_info;	// "商城物品信息"
		public NewShopInfo()
		{
		}
	}

	/// <summary>
	/// Nested once in NewShopGoodsInfo; type is a byte and number an int.
	/// </summary>
	public class NumberLimit
	{
		public 	byte 	type;	// "1天内2次数"
		public 	int 	number;	// "数量"
		public NumberLimit()
		{
		}
	}

	public class ProbabilityShopInfo
	{
		public 	byte 	cell;	// "商城格子"
		public 	long 	shopid;	// "商城物品ID"
		public 	long 	goodsid;	// "物品id"
		public 	int 	number;	// "数量"
		public 	byte 	bind;	// "绑定状态"
		public 	int 	currency_value;	// "价格"
		public 	byte 	status;	// "是否已购买：1-已购买"
		public 	string 	currency_type;	// "货币类型"
		public 	string 	shop_name;	// "商店名字"
		public ProbabilityShopInfo()
		{
		}
	}

	/// <summary>
	/// Nested twice in MallShopInfo; buycount and remaincount are ints.
	/// </summary>
	public class RulesInfo
	{
		public 	byte 	rule_type;	// "1每日2永久"
		public 	int 	buycount;	// "已购买次数"
		public 	int 	remaincount;	// "还可购买次数（永久购买才有） remaincount==0代表不可购买"
		public RulesInfo()
		{
		}
	}

	/// <summary>
	/// Element type of MallShopInfo.which_currencys; value and discount are separate ints, and
	/// currency_type is a string.
	/// </summary>
	public class WhichCurrencys
	{
		public 	byte 	no;	// "编号"
		public 	int 	currency_value;	// "价格"
		public 	int 	currency_discount;	// "折扣"
		public 	string 	currency_type;	// "货币类型"
		public WhichCurrencys()
		{
		}
	}


	/// <summary>
	/// shop_goods_id is an int like NewShopGoodsInfo.shop_goods_id, and num a short, limiting one
	/// purchase to 32767 units.
	/// </summary>
	public class BuyShopGoodsReq
	{
		public 	int 	shop_goods_id;	// "商城物品表id"
		public 	short 	num;	// "购买数量"
		public 	string 	cost_type;	// "货币类型0铜钱1绑定铜钱2钻石（绑定钻石暂时不用）"
		public BuyShopGoodsReq()
		{
		}
	}
	public class GetGiftReq
	{
		public 	int 	id;	// "礼包ID"
		public GetGiftReq()
		{
		}
	}
	public class LevelSaleBuyReq
	{
		public 	long 	shopid;	// "商品唯一ID"
		public 	byte 	no;	// "货币编号"
		public LevelSaleBuyReq()
		{
		}
	}
	public class LevelSaleListReq
	{
		public LevelSaleListReq()
		{
		}
	}
	/// <summary>
	/// MallBuyshopResp echoes shopid, currency_no and number and returns the MallShopInfo after the
	/// purchase.
	/// </summary>
	public class MallBuyshopReq
	{
		public 	long 	shopid;	// "商品id"
		public 	byte 	currency_no;	// "购买货币编号"
		public 	int 	number;	// "购买数量"
		public MallBuyshopReq()
		{
		}
	}
	public class MallShoplistReq
	{
		public 	byte 	type;	// "类型  1  绑定铜钱商城？"
		public MallShoplistReq()
		{
		}
	}
	/// <summary>
	/// shopid is an int here and in ProbabilityShopBuyResp.
	/// </summary>
	public class ProbabilityShopBuyReq
	{
		public 	int 	shopid;	// "购买商城物品ID"
		public ProbabilityShopBuyReq()
		{
		}
	}
	public class ProbabilityShopInfoReq
	{
		public 	short 	type;	// "商城物品类型"
		public ProbabilityShopInfoReq()
		{
		}
	}
	public class ProbabilityShopRefreshReq
	{
		public 	short 	type;	// "商城物品类型"
		public ProbabilityShopRefreshReq()
		{
		}
	}
	/// <summary>
	/// type is a short, although its listed codes are small numbers.
	/// </summary>
	public class QuickBuyReq
	{
		public 	int 	goods_id;	// "物品表ID"
		public 	int 	number;	// "物品数量"
		public 	short 	type;	// "0-铜钱（快捷购买请求）1-绑定铜钱2-铜钱3-钻石4-绑定钻石 （商城购买请求兼容之前0铜钱1绑币2钻石）"
		public QuickBuyReq()
		{
		}
	}
	public class RefreshShopReq
	{
		public 	int 	shop_id;	// "商城ID"
		public RefreshShopReq()
		{
		}
	}
	public class GetGiftResp
	{
		public 	long 	id;	// "礼包表id（废弃）"
		public 	byte 	result;	// "操作（废弃）"
		public GetGiftResp()
		{
		}
	}
	public class GiftListResp
	{
		public	GiftInfo[] 	data;	// "礼包数据（废弃）"
		public GiftListResp()
		{
		}
	}
	public class LevelSaleBuyResp
	{
		public 	byte 	result;	// "操作结果"
		public 	long 	shopid;	// "商品ID"
		public LevelSaleBuyResp()
		{
		}
	}
	public class LevelSaleListResp
	{
		public	LevelSaleGoods[] 	list;	// "商品列表"
		public LevelSaleListResp()
		{
		}
	}
	/// <summary>
	/// shopinfo may be null; when present it carries the item's updated rules and prices.
	/// </summary>
	public class MallBuyshopResp
	{
		public 	byte 	result;	// "购买结果0成功1失败"
		public 	long 	shopid;	// "物品ID"
		public 	byte 	currency_no;	// "购买货币编号"
		public 	int 	number;	// "购买数量"
		public 	byte 	type;	// "2绑定铜钱3铜钱4钻石"
		public	MallShopInfo 	shopinfo;	// "购买物品的信息"
		public MallBuyshopResp()
		{
		}
	}
	public class MallChangeResp
	{
		public 	byte 	type;	// "0 商城需要更新前端 1 有新物品3个"
		public MallChangeResp()
		{
		}
	}
	public class MallRefreshInfromResp
	{
		public 	byte 	mall_type;	// "刷新类型"
		public 	int 	refresh_time;	// "剩余刷新时间（秒）"
		public MallRefreshInfromResp()
		{
		}
	}
	/// <summary>
	/// type is a byte, the same width as MallShoplistReq.type; list holds MallShopInfo entries.
	/// </summary>
	public class MallShoplistResp
	{
		public 	byte 	type;	// "类型"
		public 	int 	time;	// "时间"
		public	MallShopInfo[] 	list;	// "商品列表"
		public MallShoplistResp()
		{
		}
	}
	public class NewShopInfoResp
	{
		public	NewShopInfo[] 	shop_info;	// "商城信息"
		public NewShopInfoResp()
		{
		}
	}
	/// <summary>
	/// Echoes the int shopid next to a byte result.
	/// </summary>
	public class ProbabilityShopBuyResp
	{
		public 	int 	shopid;	// "购买商城物品ID"
		public 	byte 	result;	// "购买结果0成功1失败2物品不存在"
		public ProbabilityShopBuyResp()
		{
		}
	}
}
