/*
 * Declares one empty Command subclass per protocol code, and each class carries a Cmd attribute
 * that ties a numeric code to a response type, a request type and a Chinese label. The classes add
 * nothing but a parameterless constructor, so their behaviour comes from the Command base and from
 * whatever reads the attributes. When a direction has no message type, the slot holds
 * NotExistResponse or NotExistRequest. EmptyRequest fills the request slot when a command uses no
 * request type of its own. A class whose response slot is NotExistResponse ends in ReqCommand, and
 * every other class ends in RespCommand. Warning 1591 is switched off here and restored after the
 * namespace, so the public constructors without XML docs raise no warnings.
 */
#pragma warning disable 1591

namespace NetProtocol
{
	using PrireLin.Net.Protocol;

	/// <summary>
	/// Code 15577 has NotExistResponse in the response slot, so by the file's naming rule the class
	/// takes the stem of its request type, EquipSpecialEffectChangeReq, and ends in ReqCommand
	/// rather than RespCommand.
	/// </summary>
	[Cmd(15577, typeof(NotExistResponse), typeof(EquipSpecialEffectChangeReq),"特效替换")]
	internal class EquipSpecialEffectChangeReqCommand : Command
	{
		/// <summary>
		/// The body is empty on purpose, and every other constructor in the file is the same. Any
		/// state or handling comes from the Command base, and the attribute above supplies the
		/// per-command data.
		/// </summary>
		public EquipSpecialEffectChangeReqCommand()
		{
		}
	}

	/// <summary>
	/// Code 15578 follows the same shape as 15577, with only a request type given. Both codes sit
	/// next to each other, and both classes are named after their request.
	/// </summary>
	[Cmd(15578, typeof(NotExistResponse), typeof(EquipSpecialEffectCleanTempReq),"删除临时特效")]
	internal class EquipSpecialEffectCleanTempReqCommand : Command
	{
		public EquipSpecialEffectCleanTempReqCommand()
		{
		}
	}

	/// <summary>
	/// Code 15579 fills both slots with specific types. When a response exists, the class name
	/// follows the response type, GoodsSpiritUseResp, and not the request type.
	/// </summary>
	[Cmd(15579, typeof(GoodsSpiritUseResp), typeof(GoodsSpiritUseReq),"注灵")]
	internal class GoodsSpiritUseRespCommand : Command
	{
		public GoodsSpiritUseRespCommand()
		{
		}
	}

	/// <summary>
	/// Declaration order does not follow numeric order. 15001 appears here after 15579, while 15000
	/// is declared further down, so search for a code instead of relying on where it sits.
	/// </summary>
	[Cmd(15001, typeof(PlayerStrenLocResp), typeof(PlayerStrenLocReq),"强化某部位")]
	internal class PlayerStrenLocRespCommand : Command
	{
		public PlayerStrenLocRespCommand()
		{
		}
	}

	/// <summary>
	/// This starts a run of codes, ending at 15000, whose request slot is NotExistRequest. Each of
	/// them names only a response type, for updates to bags, equipment, the warehouse and mounts.
	/// </summary>
	[Cmd(15140, typeof(GoodsPlayerGoodsUpdateResp), typeof(NotExistRequest),"背包物品改变")]
	internal class GoodsPlayerGoodsUpdateRespCommand : Command
	{
		public GoodsPlayerGoodsUpdateRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 15141 uses the same shape as 15140: a specific response type and NotExistRequest, which
	/// gives the RespCommand suffix.
	/// </summary>
	[Cmd(15141, typeof(GoodsPlayerEquipUpdateResp), typeof(NotExistRequest),"装备改变")]
	internal class GoodsPlayerEquipUpdateRespCommand : Command
	{
		public GoodsPlayerEquipUpdateRespCommand()
		{
		}
	}

	[Cmd(15144, typeof(GoodsPlayerStoreUpdateResp), typeof(NotExistRequest),"仓库物品改变")]
	internal class GoodsPlayerStoreUpdateRespCommand : Command
	{
		public GoodsPlayerStoreUpdateRespCommand()
		{
		}
	}

	[Cmd(15145, typeof(GoodsMountEquipUpdateResp), typeof(NotExistRequest),"坐骑物品改变")]
	internal class GoodsMountEquipUpdateRespCommand : Command
	{
		public GoodsMountEquipUpdateRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 15201 jumps from the 1514x codes to 152xx, but it keeps the response-only shape of the
	/// neighbouring declarations.
	/// </summary>
	[Cmd(15201, typeof(GoodsCellCanBuyNoticeResp), typeof(NotExistRequest),"可以购买多少个格子")]
	internal class GoodsCellCanBuyNoticeRespCommand : Command
	{
		public GoodsCellCanBuyNoticeRespCommand()
		{
		}
	}

	[Cmd(15553, typeof(GoodsUseLuckyOilResp), typeof(NotExistRequest),"使用祝福油物品")]
	internal class GoodsUseLuckyOilRespCommand : Command
	{
		public GoodsUseLuckyOilRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 15810 is declared before 15803, 15806 and 15807, which is another place where file
	/// order and code order differ.
	/// </summary>
	[Cmd(15810, typeof(GoodsDecomposeListUpdateResp), typeof(NotExistRequest),"分解物品列表更新")]
	internal class GoodsDecomposeListUpdateRespCommand : Command
	{
		public GoodsDecomposeListUpdateRespCommand()
		{
		}
	}

	[Cmd(15803, typeof(GoodsPlayerStoneUpdateResp), typeof(NotExistRequest),"宝珠改变")]
	internal class GoodsPlayerStoneUpdateRespCommand : Command
	{
		public GoodsPlayerStoneUpdateRespCommand()
		{
		}
	}

	/// <summary>
	/// Codes 15806 and 15807 both have a response type only. Their labels refer to items that are
	/// cooling down and to cooldown updates.
	/// </summary>
	[Cmd(15806, typeof(GoodsInCdResp), typeof(NotExistRequest),"CD中的物品")]
	internal class GoodsInCdRespCommand : Command
	{
		public GoodsInCdRespCommand()
		{
		}
	}

	[Cmd(15807, typeof(GoodsUseCdUpdateResp), typeof(NotExistRequest),"物品CD更新")]
	internal class GoodsUseCdUpdateRespCommand : Command
	{
		public GoodsUseCdUpdateRespCommand()
		{
		}
	}

	[Cmd(15571, typeof(GoodsPackageGiftResp), typeof(NotExistRequest),"礼包物品")]
	internal class GoodsPackageGiftRespCommand : Command
	{
		public GoodsPackageGiftRespCommand()
		{
		}
	}

	[Cmd(15572, typeof(PlayerResolveExpResp), typeof(NotExistRequest),"累计分解经验")]
	internal class PlayerResolveExpRespCommand : Command
	{
		public PlayerResolveExpRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 15000 is the numerically lowest code in the file, yet it is declared after 15572. It
	/// ends the response-only run that began at 15140.
	/// </summary>
	[Cmd(15000, typeof(PlayerStrenResp), typeof(NotExistRequest),"强化信息")]
	internal class PlayerStrenRespCommand : Command
	{
		public PlayerStrenRespCommand()
		{
		}
	}

	/// <summary>
	/// This starts the 16000 block. Here the request slot varies from code to code: specific
	/// request types, EmptyRequest and NotExistRequest are mixed, so the slot is not fixed by
	/// numeric range.
	/// </summary>
	[Cmd(16000, typeof(FriendFindResp), typeof(FriendFindReq),"查找玩家")]
	internal class FriendFindRespCommand : Command
	{
		public FriendFindRespCommand()
		{
		}
	}

	[Cmd(16001, typeof(FriendAddResp), typeof(FriendAddReq),"批量添加玩家为好友")]
	internal class FriendAddRespCommand : Command
	{
		public FriendAddRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 16002 is the first to use EmptyRequest. The command has a specific response but uses
	/// the shared EmptyRequest type instead of its own request type.
	/// </summary>
	[Cmd(16002, typeof(FriendSelectResp), typeof(EmptyRequest),"玩家的联系人列表")]
	internal class FriendSelectRespCommand : Command
	{
		public FriendSelectRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 16003 sits inside the 16000 block but has NotExistRequest, unlike 16000–16002 around
	/// it. The same holds for 16005 through 16008 further down.
	/// </summary>
	[Cmd(16003, typeof(FriendAddFoeResp), typeof(NotExistRequest),"添加仇人")]
	internal class FriendAddFoeRespCommand : Command
	{
		public FriendAddFoeRespCommand()
		{
		}
	}

	/// <summary>
	/// The label of 16004 describes the id of the player being removed, not the action itself.
	/// Labels vary in style, so read the types rather than the label to learn the payload.
	/// </summary>
	[Cmd(16004, typeof(FriendDelResp), typeof(FriendDelReq),"要删除的玩家的id")]
	internal class FriendDelRespCommand : Command
	{
		public FriendDelRespCommand()
		{
		}
	}

	[Cmd(16005, typeof(FriendAddFriendNoticeResp), typeof(NotExistRequest),"提醒被添加的玩家")]
	internal class FriendAddFriendNoticeRespCommand : Command
	{
		public FriendAddFriendNoticeRespCommand()
		{
		}
	}

	[Cmd(16006, typeof(FriendListUpdateResp), typeof(NotExistRequest),"更新联系人列表")]
	internal class FriendListUpdateRespCommand : Command
	{
		public FriendListUpdateRespCommand()
		{
		}
	}

	[Cmd(16007, typeof(FriendLoginNoticeResp), typeof(NotExistRequest),"联系人上线通知")]
	internal class FriendLoginNoticeRespCommand : Command
	{
		public FriendLoginNoticeRespCommand()
		{
		}
	}

	[Cmd(16008, typeof(FriendLogoutNoticeResp), typeof(NotExistRequest),"联系人下线通知")]
	internal class FriendLogoutNoticeRespCommand : Command
	{
		public FriendLogoutNoticeRespCommand()
		{
		}
	}

	/// <summary>
	/// No class in this file uses code 16009. The block skips from 16008 straight to 16010.
	/// </summary>
	[Cmd(16010, typeof(FriendTrackingTimeResp), typeof(EmptyRequest),"获取追踪符的信息")]
	internal class FriendTrackingTimeRespCommand : Command
	{
		public FriendTrackingTimeRespCommand()
		{
		}
	}

	[Cmd(16011, typeof(FriendUseTrackingResp), typeof(FriendUseTrackingReq),"使用追踪")]
	internal class FriendUseTrackingRespCommand : Command
	{
		public FriendUseTrackingRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 16012 names a request type, FriendSynchronizationReq, but no response type. That makes
	/// it one of the ReqCommand classes under the naming rule.
	/// </summary>
	[Cmd(16012, typeof(NotExistResponse), typeof(FriendSynchronizationReq),"同步好友列表")]
	internal class FriendSynchronizationReqCommand : Command
	{
		public FriendSynchronizationReqCommand()
		{
		}
	}

	[Cmd(16013, typeof(FriendRecommendResp), typeof(EmptyRequest),"系统推荐好友")]
	internal class FriendRecommendRespCommand : Command
	{
		public FriendRecommendRespCommand()
		{
		}
	}

	[Cmd(16014, typeof(WishingListResp), typeof(EmptyRequest),"许愿列表")]
	internal class WishingListRespCommand : Command
	{
		public WishingListRespCommand()
		{
		}
	}

	[Cmd(16015, typeof(BlessingResp), typeof(BlessingReq),"祝福好友")]
	internal class BlessingRespCommand : Command
	{
		public BlessingRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 16016 has the same request-only shape as 16012. The class name WishingReqCommand
	/// matches its request type exactly.
	/// </summary>
	[Cmd(16016, typeof(NotExistResponse), typeof(WishingReq),"许愿")]
	internal class WishingReqCommand : Command
	{
		public WishingReqCommand()
		{
		}
	}

	[Cmd(16017, typeof(SeekingBlessingsResp), typeof(EmptyRequest),"求祝福")]
	internal class SeekingBlessingsRespCommand : Command
	{
		public SeekingBlessingsRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 16018 has NotExistResponse and EmptyRequest, so neither slot holds a type with the stem
	/// WishingReward. The class name therefore cannot be rebuilt from the attribute's types.
	/// </summary>
	[Cmd(16018, typeof(NotExistResponse), typeof(EmptyRequest),"兑换许愿物品")]
	internal class WishingRewardReqCommand : Command
	{
		public WishingRewardReqCommand()
		{
		}
	}

	[Cmd(16019, typeof(InviteRewardResp), typeof(EmptyRequest),"邀请好友奖励列表")]
	internal class InviteRewardRespCommand : Command
	{
		public InviteRewardRespCommand()
		{
		}
	}

	[Cmd(16020, typeof(InviteInfoResp), typeof(EmptyRequest),"邀请码信息")]
	internal class InviteInfoRespCommand : Command
	{
		public InviteInfoRespCommand()
		{
		}
	}

	/// <summary>
	/// Codes 16019 through 16023 alternate between request-only commands and commands with a
	/// response and EmptyRequest, while all using the invite stem.
	/// </summary>
	[Cmd(16021, typeof(NotExistResponse), typeof(InviteSubmitReq),"提交邀请码")]
	internal class InviteSubmitReqCommand : Command
	{
		public InviteSubmitReqCommand()
		{
		}
	}

	[Cmd(16022, typeof(InviteListResp), typeof(EmptyRequest),"已邀请列表")]
	internal class InviteListRespCommand : Command
	{
		public InviteListRespCommand()
		{
		}
	}

	[Cmd(16023, typeof(NotExistResponse), typeof(GetInviteRewardReq),"领取邀请奖励")]
	internal class GetInviteRewardReqCommand : Command
	{
		public GetInviteRewardReqCommand()
		{
		}
	}

	[Cmd(16024, typeof(BlessingListResp), typeof(EmptyRequest),"可祝福列表")]
	internal class BlessingListRespCommand : Command
	{
		public BlessingListRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 16025 has the same label as 16024, and 20004 and 20005 also share one label. Labels are
	/// not unique in this file, but every code in it appears only once, so match on the code.
	/// </summary>
	[Cmd(16025, typeof(NotExistResponse), typeof(EmptyRequest),"可祝福列表")]
	internal class BlessingRefreshReqCommand : Command
	{
		public BlessingRefreshReqCommand()
		{
		}
	}

	/// <summary>
	/// This starts the 17000 block of three codes. 17000 uses EmptyRequest, and 17001 and 17002
	/// each pair a specific request with a specific response.
	/// </summary>
	[Cmd(17000, typeof(PracticeQueryResp), typeof(EmptyRequest),"进入双修页面")]
	internal class PracticeQueryRespCommand : Command
	{
		public PracticeQueryRespCommand()
		{
		}
	}

	[Cmd(17001, typeof(PracticeOpenResp), typeof(PracticeOpenReq),"开启双修美女")]
	internal class PracticeOpenRespCommand : Command
	{
		public PracticeOpenRespCommand()
		{
		}
	}

	[Cmd(17002, typeof(PracticePracticeResp), typeof(PracticePracticeReq),"双修")]
	internal class PracticePracticeRespCommand : Command
	{
		public PracticePracticeRespCommand()
		{
		}
	}

	/// <summary>
	/// This starts the 18000 block. The codes declared from here to 18015 all use EmptyRequest in
	/// the request slot, and 18002 and 18015 also have NotExistResponse.
	/// </summary>
	[Cmd(18000, typeof(CampBattleInvoteFightResp), typeof(EmptyRequest),"申请参加攻城")]
	internal class CampBattleInvoteFightRespCommand : Command
	{
		public CampBattleInvoteFightRespCommand()
		{
		}
	}

	[Cmd(18001, typeof(CampBattleStriverFlagResp), typeof(EmptyRequest),"申请夺旗")]
	internal class CampBattleStriverFlagRespCommand : Command
	{
		public CampBattleStriverFlagRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 18002 takes its class name from no type in its attribute. Both slots are shared types,
	/// just as with 16018.
	/// </summary>
	[Cmd(18002, typeof(NotExistResponse), typeof(EmptyRequest),"跳转至攻城战场")]
	internal class CampBattleJoinReqCommand : Command
	{
		public CampBattleJoinReqCommand()
		{
		}
	}

	[Cmd(18003, typeof(CampBattleFlagStatusResp), typeof(EmptyRequest),"旗子的相关信息")]
	internal class CampBattleFlagStatusRespCommand : Command
	{
		public CampBattleFlagStatusRespCommand()
		{
		}
	}

	[Cmd(18005, typeof(CampBattleStatusResp), typeof(EmptyRequest),"攻城状态")]
	internal class CampBattleStatusRespCommand : Command
	{
		public CampBattleStatusRespCommand()
		{
		}
	}

	[Cmd(18006, typeof(CampBattleTimeResp), typeof(EmptyRequest),"获取攻城时间")]
	internal class CampBattleTimeRespCommand : Command
	{
		public CampBattleTimeRespCommand()
		{
		}
	}

	[Cmd(18008, typeof(CampBattleKillRankResp), typeof(EmptyRequest),"攻城的杀人排行")]
	internal class CampBattleKillRankRespCommand : Command
	{
		public CampBattleKillRankRespCommand()
		{
		}
	}

	[Cmd(18009, typeof(CampBattleLordsResp), typeof(EmptyRequest),"城主信息")]
	internal class CampBattleLordsRespCommand : Command
	{
		public CampBattleLordsRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 18015 is declared before 18004 and the codes that follow it. The file groups the
	/// EmptyRequest commands first and the NotExistRequest commands after them.
	/// </summary>
	[Cmd(18015, typeof(NotExistResponse), typeof(EmptyRequest),"帮派战奖励")]
	internal class CampBattleRewardReqCommand : Command
	{
		public CampBattleRewardReqCommand()
		{
		}
	}

	/// <summary>
	/// From here to 18017, every code has NotExistRequest and a specific response type. These
	/// labels cover state pushes during the siege, such as boss and gate HP.
	/// </summary>
	[Cmd(18004, typeof(CampBattleNoticeCampStatusResp), typeof(NotExistRequest),"攻城通知所有攻城玩家客户端弹面板")]
	internal class CampBattleNoticeCampStatusRespCommand : Command
	{
		public CampBattleNoticeCampStatusRespCommand()
		{
		}
	}

	[Cmd(18007, typeof(CampBattleEnterInfoResp), typeof(NotExistRequest),"玩家进入攻城推送的一些信息")]
	internal class CampBattleEnterInfoRespCommand : Command
	{
		public CampBattleEnterInfoRespCommand()
		{
		}
	}

	[Cmd(18010, typeof(CampBattleGuildRankResp), typeof(NotExistRequest),"帮派伤害排行")]
	internal class CampBattleGuildRankRespCommand : Command
	{
		public CampBattleGuildRankRespCommand()
		{
		}
	}

	[Cmd(18011, typeof(CampBattleBossHpResp), typeof(NotExistRequest),"Boss血量")]
	internal class CampBattleBossHpRespCommand : Command
	{
		public CampBattleBossHpRespCommand()
		{
		}
	}

	[Cmd(18012, typeof(CampBattleMasterResp), typeof(NotExistRequest),"当前占领者")]
	internal class CampBattleMasterRespCommand : Command
	{
		public CampBattleMasterRespCommand()
		{
		}
	}

	[Cmd(18013, typeof(CampStageResp), typeof(NotExistRequest),"攻城阶段")]
	internal class CampStageRespCommand : Command
	{
		public CampStageRespCommand()
		{
		}
	}

	[Cmd(18016, typeof(CampBattleGateHpResp), typeof(NotExistRequest),"大门血量")]
	internal class CampBattleGateHpRespCommand : Command
	{
		public CampBattleGateHpRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 18017 is the highest 18xxx code in the file. It ends the response-only group that
	/// starts at 18004.
	/// </summary>
	[Cmd(18017, typeof(CampBattleReserveTimeResp), typeof(NotExistRequest),"不可进入时间")]
	internal class CampBattleReserveTimeRespCommand : Command
	{
		public CampBattleReserveTimeRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 19000 stands alone in its hundred. It pairs ImageFightInitReq with ImageFightInitResp.
	/// </summary>
	[Cmd(19000, typeof(ImageFightInitResp), typeof(ImageFightInitReq),"发起镜像战斗")]
	internal class ImageFightInitRespCommand : Command
	{
		public ImageFightInitRespCommand()
		{
		}
	}

	/// <summary>
	/// This starts the 19100 series. 19101 is missing here because it is declared after 19201,
	/// together with the other response-only codes.
	/// </summary>
	[Cmd(19100, typeof(ClashInfoResp), typeof(EmptyRequest),"巅峰对决信息")]
	internal class ClashInfoRespCommand : Command
	{
		public ClashInfoRespCommand()
		{
		}
	}

	[Cmd(19102, typeof(ClashGetRewardResp), typeof(EmptyRequest),"领取排行奖励")]
	internal class ClashGetRewardRespCommand : Command
	{
		public ClashGetRewardRespCommand()
		{
		}
	}

	[Cmd(19103, typeof(ClashBuyCountResp), typeof(ClashBuyCountReq),"购买次数")]
	internal class ClashBuyCountRespCommand : Command
	{
		public ClashBuyCountRespCommand()
		{
		}
	}

	[Cmd(19104, typeof(ClashMaxRankRewardResp), typeof(EmptyRequest),"最高奖励信息")]
	internal class ClashMaxRankRewardRespCommand : Command
	{
		public ClashMaxRankRewardRespCommand()
		{
		}
	}

	/// <summary>
	/// Codes 19105 and 19106 are both request-only. 19105 has a specific request type, and 19106
	/// uses EmptyRequest with a class name that matches no type in its attribute.
	/// </summary>
	[Cmd(19105, typeof(NotExistResponse), typeof(ClashShopBuyReq),"竞技积分商店")]
	internal class ClashShopBuyReqCommand : Command
	{
		public ClashShopBuyReqCommand()
		{
		}
	}

	[Cmd(19106, typeof(NotExistResponse), typeof(EmptyRequest),"刷新对手")]
	internal class RandomFightListReqCommand : Command
	{
		public RandomFightListReqCommand()
		{
		}
	}

	[Cmd(19200, typeof(ArenaFightResp), typeof(ArenaFightReq),"开始竞技场战斗")]
	internal class ArenaFightRespCommand : Command
	{
		public ArenaFightRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 19201 uses NotExistResponse and EmptyRequest, so the class name again matches neither
	/// slot.
	/// </summary>
	[Cmd(19201, typeof(NotExistResponse), typeof(EmptyRequest),"准备就绪")]
	internal class ArenaFightReadyReqCommand : Command
	{
		public ArenaFightReadyReqCommand()
		{
		}
	}

	/// <summary>
	/// Code 19101 belongs numerically to the 19100 series but is declared here, because the file
	/// places the NotExistRequest commands after the request-bearing ones.
	/// </summary>
	[Cmd(19101, typeof(ClashNewInfoResp), typeof(NotExistRequest),"挑战后，新的信息")]
	internal class ClashNewInfoRespCommand : Command
	{
		public ClashNewInfoRespCommand()
		{
		}
	}

	[Cmd(19202, typeof(ArenaFightStatusUpdateResp), typeof(NotExistRequest),"更新竞技场状态")]
	internal class ArenaFightStatusUpdateRespCommand : Command
	{
		public ArenaFightStatusUpdateRespCommand()
		{
		}
	}

	/// <summary>
	/// Codes 19203 and 19204 differ by value type, string or Int64, as both their response type
	/// names and their labels show.
	/// </summary>
	[Cmd(19203, typeof(ArenaPlayerChangeAttributeForStringResp), typeof(NotExistRequest),"更改角色某些属性(字符串)")]
	internal class ArenaPlayerChangeAttributeForStringRespCommand : Command
	{
		public ArenaPlayerChangeAttributeForStringRespCommand()
		{
		}
	}

	[Cmd(19204, typeof(ArenaPlayerChangeAttributeForInt64Resp), typeof(NotExistRequest),"更改角色某些属性(整数)")]
	internal class ArenaPlayerChangeAttributeForInt64RespCommand : Command
	{
		public ArenaPlayerChangeAttributeForInt64RespCommand()
		{
		}
	}

	/// <summary>
	/// Code 19005 falls outside the 191xx–192xx range used by the codes around it, yet it keeps the
	/// same response-only shape.
	/// </summary>
	[Cmd(19005, typeof(ArenaFightOverResp), typeof(NotExistRequest),"战斗结算")]
	internal class ArenaFightOverRespCommand : Command
	{
		public ArenaFightOverRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 20032 is declared first in the 20000 block, before 20000 itself, so the numeric order
	/// is broken here as well.
	/// </summary>
	[Cmd(20032, typeof(WeekChargeRankResp), typeof(WeekChargeRankReq),"周排行活动")]
	internal class WeekChargeRankRespCommand : Command
	{
		public WeekChargeRankRespCommand()
		{
		}
	}

	[Cmd(20000, typeof(ActiveOpenServerDataGetResp), typeof(EmptyRequest),"开服活动数据请求")]
	internal class ActiveOpenServerDataGetRespCommand : Command
	{
		public ActiveOpenServerDataGetRespCommand()
		{
		}
	}

	[Cmd(20002, typeof(ActiveOpenServerCfgGetResp), typeof(ActiveOpenServerCfgGetReq),"开服活动配置请求")]
	internal class ActiveOpenServerCfgGetRespCommand : Command
	{
		public ActiveOpenServerCfgGetRespCommand()
		{
		}
	}

	[Cmd(20003, typeof(ActiveGetRankDataResp), typeof(ActiveGetRankDataReq),"开服活动数据排行榜请求")]
	internal class ActiveGetRankDataRespCommand : Command
	{
		public ActiveGetRankDataRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 20004 is request-only, while 20005, with the same label, has both types. The plural
	/// Activitys stem in its types is used as it stands.
	/// </summary>
	[Cmd(20004, typeof(NotExistResponse), typeof(GetActivityInfoReq),"获取活动信息")]
	internal class GetActivityInfoReqCommand : Command
	{
		public GetActivityInfoReqCommand()
		{
		}
	}

	[Cmd(20005, typeof(GetActivitysInfoResp), typeof(GetActivitysInfoReq),"获取活动信息")]
	internal class GetActivitysInfoRespCommand : Command
	{
		public GetActivitysInfoRespCommand()
		{
		}
	}

	[Cmd(20006, typeof(NotExistResponse), typeof(ExchangeActivityRewardReq),"兑换活动奖励")]
	internal class ExchangeActivityRewardReqCommand : Command
	{
		public ExchangeActivityRewardReqCommand()
		{
		}
	}

	[Cmd(20007, typeof(GetAccumulationRechargeResp), typeof(EmptyRequest),"获取累计充值")]
	internal class GetAccumulationRechargeRespCommand : Command
	{
		public GetAccumulationRechargeRespCommand()
		{
		}
	}

	[Cmd(20011, typeof(GetOpenActivityResp), typeof(GetOpenActivityReq),"获取开服活动信息")]
	internal class GetOpenActivityRespCommand : Command
	{
		public GetOpenActivityRespCommand()
		{
		}
	}

	[Cmd(20012, typeof(NotExistResponse), typeof(GetCardRewardReq),"月卡返利")]
	internal class GetCardRewardReqCommand : Command
	{
		public GetCardRewardReqCommand()
		{
		}
	}

	[Cmd(20015, typeof(NotExistResponse), typeof(GetGrowGiftReq),"获取成长奖励")]
	internal class GetGrowGiftReqCommand : Command
	{
		public GetGrowGiftReqCommand()
		{
		}
	}

	[Cmd(20017, typeof(NotExistResponse), typeof(ExchangeAccumulationRewardReq),"兑换累计活动奖励")]
	internal class ExchangeAccumulationRewardReqCommand : Command
	{
		public ExchangeAccumulationRewardReqCommand()
		{
		}
	}

	[Cmd(20018, typeof(WheelStartResp), typeof(WheelStartReq),"转盘启动请求")]
	internal class WheelStartRespCommand : Command
	{
		public WheelStartRespCommand()
		{
		}
	}

	/// <summary>
	/// Code 20019 uses EmptyRequest and a specific response. 20020 and 20021 after it are
	/// request-only commands.
	/// </summary>
	[Cmd(20019, typeof(GetWheelInfoResp), typeof(EmptyRequest),"转盘抽奖信息")]
	internal class GetWheelInfoRespCommand : Command
	{
		public GetWheelInfoRespCommand()
		{
		}
	}

	[Cmd(20020, typeof(NotExistResponse), typeof(RefreshWheelReq),"转盘刷新")]
	internal class RefreshWheelReqCommand : Command
	{
		public RefreshWheelReqCommand()
		{
		}
	}

	/// <summary>
	/// Code 20021 has NotExistResponse and EmptyRequest, so ExchangeWheel appears in no type of its
	/// attribute. Keep the name and the code in step by hand.
	/// </summary>
	[Cmd(20021, typeof(NotExistResponse), typeof(EmptyRequest),"通知发放物品")]
	internal class ExchangeWheelReqCommand : Command
	{
		public ExchangeWheelReqCommand()
		{
		}
	}

	[Cmd(20022, typeof(ActivityOnlineTimeQueryResp), typeof(EmptyRequest),"在线时长活动主面板数据")]
	internal class ActivityOnlineTimeQueryRespCommand : Command
	{
		public ActivityOnlineTimeQueryRespCommand()
		{
		}
	}

	[Cmd(20023, typeof(ActivityOnlineTimeRewardResp), typeof(EmptyRequest),"在线时长奖励领取")]
	internal class ActivityOnlineTimeRewardRespCommand : Command
	{
		public ActivityOnlineTimeRewardRespCommand()
		{
		}
	}

	/// <summary>
	/// Codes 20026 through 20028 each send a specific reward request and name no response type. The
	/// Acumulative spelling is kept exactly as in the request type.
	/// </summary>
	[Cmd(20026, typeof(NotExistResponse), typeof(AcumulativeConsumeRewardReq),"领取活动奖励")]
	internal class AcumulativeConsumeRewardReqCommand : Command
	{
		public AcumulativeConsumeRewardReqCommand()
		{
		}
	}

	[Cmd(20027, typeof(NotExistResponse), typeof(SingleChargeActivityRewardReq),"单笔充值奖励")]
	internal class SingleChargeActivityRewardReqCommand : Command
	{
		public SingleChargeActivityRewardReqCommand()
		{
		}
	}

	[Cmd(20028, typeof(NotExistResponse), typeof(DayChargeActivityRewardReq),"每日充值")]
	internal class DayChargeActivityRewardReqCommand : Command
	{
		public DayChargeActivityRewardReqCommand()
		{
		}
	}

	[Cmd(20033, typeof(TimeActivityInfoResp), typeof(TimeActivityInfoReq),"定时活动信息")]
	internal class TimeActivityInfoRespCommand : Command
	{
		public TimeActivityInfoRespCommand()
		{
		}
	}

	[Cmd(20034, typeof(TimeActivityAwardResp), typeof(TimeActivityAwardReq),"定时活动领取奖励")]
	internal class TimeActivityAwardRespCommand : Command
	{
		public TimeActivityAwardRespCommand()
		{
		}
	}

	[Cmd(20035, typeof(NotExistResponse), typeof(OpenServerInvestReq),"开服投资")]
	internal class OpenServerInvestReqCommand : Command
	{
		public OpenServerInvestReqCommand()
		{
		}
	}

	[Cmd(20036, typeof(NotExistResponse), typeof(EmptyRequest),"投资回报")]
	internal class OpenServerInvestRewardReqCommand : Command
	{
		public OpenServerInvestRewardReqCommand()
		{
		}
	}

	/// <summary>
	/// Code 20041 is the last command declared and the highest code in the 20000 block. It pairs
	/// TeamworkActResp with EmptyRequest.
	/// </summary>
	[Cmd(20041, typeof(TeamworkActResp), typeof(EmptyRequest),"齐心协力活动")]
	internal class TeamworkActRespCommand : Command
	{
		public TeamworkActRespCommand()
		{
		}
	}

}
#pragma warning restore 1591
