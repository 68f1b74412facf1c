/*
 * Declares one empty Command subclass per protocol message, each tagged with a Cmd attribute that
 * gives a numeric id, a response type, a request type and a short Chinese description. No class
 * has members beyond a public parameterless constructor, so the attribute arguments are the only
 * thing that tells one message from another. Placeholder types fill the slots that have no payload
 * of their own: NotExistResponse in the response slot, and EmptyRequest or NotExistRequest in the
 * request slot. Going by the descriptions, ids group into 32xxx for dungeons, 40xxx for guilds and
 * 41xxx for trading, and no id appears twice in the file.
 */
namespace NetProtocol
{
using System.Xml.Serialization;

 using PrireLin.Net.Protocol;
/// <summary>
/// The response slot holds the NotExistResponse placeholder and the request slot holds
/// EmptyRequest, so neither direction names a payload type of its own. Every class in the file
/// whose response slot is NotExistResponse is named with a ReqCommand suffix. All the others end in
/// RespCommand.
/// </summary>
[Cmd( 32013, typeof(NotExistResponse),typeof(EmptyRequest),"重楼扫荡完成")]
internal class DungeonChonglouOneKeyFinishFinishReqCommand : Command
{	public DungeonChonglouOneKeyFinishFinishReqCommand() {}}
/// <summary>
/// The argument order is id, response type, request type, description. Here the buff response comes
/// before the buff request. Swapping the two types would pair the id with the wrong payload shapes.
/// </summary>
[Cmd( 32016, typeof(DungeonChonglouBuffResp),typeof(DungeonChonglouBuffReq),"鼓舞")]
internal class DungeonChonglouBuffRespCommand : Command
{	public DungeonChonglouBuffRespCommand() {}}
/// <summary>
/// EmptyRequest marks a request with no body of its own, while the response has a concrete type.
/// The description reads as adding reset times.
/// </summary>
[Cmd( 32017, typeof(DungeonChonglouVipAddResetTimesResp),typeof(EmptyRequest),"增加重置次数")]
internal class DungeonChonglouVipAddResetTimesRespCommand : Command
{	public DungeonChonglouVipAddResetTimesRespCommand() {}}
/// <summary>
/// This is the pattern of a typed response to an empty request, and many query commands below
/// follow it. The description names the adventure main panel data.
/// </summary>
[Cmd( 32050, typeof(AdventureQueryAllResp),typeof(EmptyRequest),"奇遇主面板数据")]
internal class AdventureQueryAllRespCommand : Command
{	public AdventureQueryAllRespCommand() {}}
[Cmd( 32051, typeof(AdventureActiveResp),typeof(EmptyRequest),"触发奇遇")]
internal class AdventureActiveRespCommand : Command
{	public AdventureActiveRespCommand() {}}
/// <summary>
/// The request carries an EnterAdventureReq body, and the response slot is the NotExistResponse
/// placeholder.
/// </summary>
[Cmd( 32053, typeof(NotExistResponse),typeof(EnterAdventureReq),"进入奇遇副本")]
internal class EnterAdventureReqCommand : Command
{	public EnterAdventureReqCommand() {}}
/// <summary>
/// 32058 and 32059 sit next to each other. The first has a typed invite response and an empty
/// request, and the second carries the reply to the invite as a typed request with no typed
/// response.
/// </summary>
[Cmd( 32058, typeof(DungeonAdventureInviteResp),typeof(EmptyRequest),"接收奇遇邀请")]
internal class DungeonAdventureInviteRespCommand : Command
{	public DungeonAdventureInviteRespCommand() {}}
[Cmd( 32059, typeof(NotExistResponse),typeof(DungeonAdventureResponseReq),"回应奇遇邀请")]
internal class DungeonAdventureResponseReqCommand : Command
{	public DungeonAdventureResponseReqCommand() {}}
/// <summary>
/// Both slots are typed here, so this message names a payload shape in each direction, for a team
/// boss lottery.
/// </summary>
[Cmd( 32063, typeof(DungeonTeamBossRewardResp),typeof(DungeonTeamBossRewardReq),"组队boss抽奖")]
internal class DungeonTeamBossRewardRespCommand : Command
{	public DungeonTeamBossRewardRespCommand() {}}
[Cmd( 32067, typeof(DungeonPickedResp),typeof(EmptyRequest),"获取掉落")]
internal class DungeonPickedRespCommand : Command
{	public DungeonPickedRespCommand() {}}
/// <summary>
/// Both slots are placeholders, so the message has nothing but its id to tell it apart. The
/// description asks for the next monster wave.
/// </summary>
[Cmd( 32069, typeof(NotExistResponse),typeof(EmptyRequest),"下一波怪物")]
internal class NextWaveMonReqCommand : Command
{	public NextWaveMonReqCommand() {}}
/// <summary>
/// Ids in this run go up one by one, from 32069 to 32080.
/// </summary>
[Cmd( 32071, typeof(NotExistResponse),typeof(DungeonBossBuyReq),"材料副本购买")]
internal class DungeonBossBuyReqCommand : Command
{	public DungeonBossBuyReqCommand() {}}
[Cmd( 32072, typeof(NotExistResponse),typeof(EmptyRequest),"掘金之路重置")]
internal class DungeonGuildResetReqCommand : Command
{	public DungeonGuildResetReqCommand() {}}
[Cmd( 32073, typeof(NotExistResponse),typeof(DungeonAdventureRewardReq),"奇遇副本领奖")]
internal class DungeonAdventureRewardReqCommand : Command
{	public DungeonAdventureRewardReqCommand() {}}
[Cmd( 32074, typeof(DungeonWhereIsMonResp),typeof(EmptyRequest),"查找怪物或宝箱")]
internal class DungeonWhereIsMonRespCommand : Command
{	public DungeonWhereIsMonRespCommand() {}}
/// <summary>
/// The response and request type names here point to different features. The attribute takes
/// whatever types it is given, so changing either one changes the payload paired with 32075.
/// </summary>
[Cmd( 32075, typeof(DungeonRewardStatisticsResp),typeof(DungeonBossResetReq),"奖励统计")]
internal class DungeonRewardStatisticsRespCommand : Command
{	public DungeonRewardStatisticsRespCommand() {}}
/// <summary>
/// As with 32075, the two slot types are passed as they stand. The description is damage
/// statistics.
/// </summary>
[Cmd( 32076, typeof(TeamBossDamageResp),typeof(DungeonMainLineResetReq),"伤害统计")]
internal class TeamBossDamageRespCommand : Command
{	public TeamBossDamageRespCommand() {}}
/// <summary>
/// Both directions are typed for the material dungeon sweep reward.
/// </summary>
[Cmd( 32077, typeof(DungeonBossOneKeyResp),typeof(DungeonBossOneKeyReq),"材料副本扫荡奖励")]
internal class DungeonBossOneKeyRespCommand : Command
{	public DungeonBossOneKeyRespCommand() {}}
/// <summary>
/// Both slots are placeholders. The description names the underground palace.
/// </summary>
[Cmd( 32078, typeof(NotExistResponse),typeof(EmptyRequest),"地下宫殿")]
internal class UndergroundPalaceReqCommand : Command
{	public UndergroundPalaceReqCommand() {}}
[Cmd( 32079, typeof(DungeonVipInfoResp),typeof(EmptyRequest),"vip副本信息")]
internal class DungeonVipInfoRespCommand : Command
{	public DungeonVipInfoRespCommand() {}}
[Cmd( 32080, typeof(DungeonSingleInfoResp),typeof(EmptyRequest),"个人副本信息")]
internal class DungeonSingleInfoRespCommand : Command
{	public DungeonSingleInfoRespCommand() {}}
/// <summary>
/// This begins a run of attributes whose request slot is NotExistRequest rather than EmptyRequest.
/// Every entry in the run has a typed response and a RespCommand suffix. Keep the two request
/// placeholders distinct when adding commands, because they are different types.
/// </summary>
[Cmd( 32008, typeof(DungeonAccmplishedResp),typeof(NotExistRequest),"副本完成")]
internal class DungeonAccmplishedRespCommand : Command
{	public DungeonAccmplishedRespCommand() {}}
/// <summary>
/// The ids in this run are not in numeric order: 32008, 32009, 32018, 32007 and 32006 follow each
/// other. The id comes from the attribute argument, not from where the class is declared.
/// </summary>
[Cmd( 32009, typeof(DungeonProgressResp),typeof(NotExistRequest),"副本进程")]
internal class DungeonProgressRespCommand : Command
{	public DungeonProgressRespCommand() {}}
[Cmd( 32018, typeof(DungeonStateTimeResp),typeof(NotExistRequest),"副本状态时间")]
internal class DungeonStateTimeRespCommand : Command
{	public DungeonStateTimeRespCommand() {}}
[Cmd( 32007, typeof(DungeonMainLineInfoResp),typeof(NotExistRequest),"主线副本信息")]
internal class DungeonMainLineInfoRespCommand : Command
{	public DungeonMainLineInfoRespCommand() {}}
/// <summary>
/// The description reads as updating Chonglou info, pushed as a typed response with the
/// NotExistRequest placeholder.
/// </summary>
[Cmd( 32006, typeof(DungeonChonglouInfoResp),typeof(NotExistRequest),"更新重楼信息")]
internal class DungeonChonglouInfoRespCommand : Command
{	public DungeonChonglouInfoRespCommand() {}}
[Cmd( 32010, typeof(DungeonChonglouNodeAcomplishedResp),typeof(NotExistRequest),"重楼节点层通关")]
internal class DungeonChonglouNodeAcomplishedRespCommand : Command
{	public DungeonChonglouNodeAcomplishedRespCommand() {}}
[Cmd( 32014, typeof(DungeonBossTimesResp),typeof(NotExistRequest),"BOSS副本次数")]
internal class DungeonBossTimesRespCommand : Command
{	public DungeonBossTimesRespCommand() {}}
/// <summary>
/// The guild gold-road state id, 32022, lies in the dungeon range even though the feature is
/// guild-related.
/// </summary>
[Cmd( 32022, typeof(DungeonGuildSingleStateResp),typeof(NotExistRequest),"掘金之路状态")]
internal class DungeonGuildSingleStateRespCommand : Command
{	public DungeonGuildSingleStateRespCommand() {}}
[Cmd( 32055, typeof(DungeonExtraDataResp),typeof(NotExistRequest),"副本附加数据")]
internal class DungeonExtraDataRespCommand : Command
{	public DungeonExtraDataRespCommand() {}}
[Cmd( 32057, typeof(DungeonAdventureInfoResp),typeof(NotExistRequest),"奇遇副本信息")]
internal class DungeonAdventureInfoRespCommand : Command
{	public DungeonAdventureInfoRespCommand() {}}
/// <summary>
/// World boss damage rank uses id 32056 and sits between 32057 and 32060 in the file.
/// </summary>
[Cmd( 32056, typeof(WorldBossRankResp),typeof(NotExistRequest),"世界boss伤害排名")]
internal class WorldBossRankRespCommand : Command
{	public WorldBossRankRespCommand() {}}
/// <summary>
/// 32060 to 32062 cover team boss state, kill rank and end of fight, all as typed responses with
/// NotExistRequest.
/// </summary>
[Cmd( 32060, typeof(DungeonTeamBossStateResp),typeof(NotExistRequest),"组队boss状态")]
internal class DungeonTeamBossStateRespCommand : Command
{	public DungeonTeamBossStateRespCommand() {}}
[Cmd( 32061, typeof(DungeonTeamBossKillRankResp),typeof(NotExistRequest),"杀怪排行")]
internal class DungeonTeamBossKillRankRespCommand : Command
{	public DungeonTeamBossKillRankRespCommand() {}}
[Cmd( 32062, typeof(DungeonTeamBossOverResp),typeof(NotExistRequest),"组队boss结束")]
internal class DungeonTeamBossOverRespCommand : Command
{	public DungeonTeamBossOverRespCommand() {}}
[Cmd( 32064, typeof(DungeonWaveInfoResp),typeof(NotExistRequest),"副本波次信息")]
internal class DungeonWaveInfoRespCommand : Command
{	public DungeonWaveInfoRespCommand() {}}
/// <summary>
/// The description calls DungeonRewardResp the unified dungeon settlement structure.
/// </summary>
[Cmd( 32068, typeof(DungeonRewardResp),typeof(NotExistRequest),"副本结算统一结构")]
internal class DungeonRewardRespCommand : Command
{	public DungeonRewardRespCommand() {}}
/// <summary>
/// This is the last entry of the dungeon range. The description is skipping Chonglou layers.
/// </summary>
[Cmd( 32070, typeof(ChonglouSkipLayersResp),typeof(NotExistRequest),"跳楼")]
internal class ChonglouSkipLayersRespCommand : Command
{	public ChonglouSkipLayersRespCommand() {}}
/// <summary>
/// The guild range opens with 40058 and 40059 ahead of 40000. The description on 40058 is the same
/// text as on 40000, but the ids and types differ.
/// </summary>
[Cmd( 40058, typeof(GuildDungeonResp),typeof(EmptyRequest),"帮派列表")]
internal class GuildDungeonRespCommand : Command
{	public GuildDungeonRespCommand() {}}
/// <summary>
/// The request carries GuildRewardReq, and the response slot is the NotExistResponse placeholder.
/// </summary>
[Cmd( 40059, typeof(NotExistResponse),typeof(GuildRewardReq),"帮会副本奖励领取")]
internal class GuildRewardReqCommand : Command
{	public GuildRewardReqCommand() {}}
/// <summary>
/// From 40000 to 40019 the ids run one by one, each a guild list, member, relationship or petition
/// message.
/// </summary>
[Cmd( 40000, typeof(GuildListResp),typeof(GuildListReq),"帮派列表")]
internal class GuildListRespCommand : Command
{	public GuildListRespCommand() {}}
[Cmd( 40001, typeof(MemberListResp),typeof(EmptyRequest),"成员列表")]
internal class MemberListRespCommand : Command
{	public MemberListRespCommand() {}}
[Cmd( 40002, typeof(RelationshipListResp),typeof(EmptyRequest),"帮派关系列表")]
internal class RelationshipListRespCommand : Command
{	public RelationshipListRespCommand() {}}
/// <summary>
/// Guild creation has typed payloads in both directions.
/// </summary>
[Cmd( 40003, typeof(GuildCreateResp),typeof(GuildCreateReq),"帮派创建")]
internal class GuildCreateRespCommand : Command
{	public GuildCreateRespCommand() {}}
[Cmd( 40004, typeof(GuildQuitResp),typeof(EmptyRequest),"帮派退出")]
internal class GuildQuitRespCommand : Command
{	public GuildQuitRespCommand() {}}
/// <summary>
/// Member donation is typed in both directions.
/// </summary>
[Cmd( 40005, typeof(DonateCurrencyResp),typeof(DonateCurrencyReq),"成员捐献")]
internal class DonateCurrencyRespCommand : Command
{	public DonateCurrencyRespCommand() {}}
[Cmd( 40006, typeof(GuildManageResp),typeof(GuildManageReq),"帮派管理")]
internal class GuildManageRespCommand : Command
{	public GuildManageRespCommand() {}}
[Cmd( 40007, typeof(MemberManageResp),typeof(MemberManageReq),"成员管理")]
internal class MemberManageRespCommand : Command
{	public MemberManageRespCommand() {}}
[Cmd( 40008, typeof(RelationshipManageResp),typeof(RelationshipManageReq),"帮派关系管理")]
internal class RelationshipManageRespCommand : Command
{	public RelationshipManageRespCommand() {}}
[Cmd( 40009, typeof(GuildInvoteResp),typeof(GuildInvoteReq),"帮派申请")]
internal class GuildInvoteRespCommand : Command
{	public GuildInvoteRespCommand() {}}
/// <summary>
/// The reply to a petition is typed in both directions.
/// </summary>
[Cmd( 40010, typeof(ResponsePetitionResp),typeof(ResponsePetitionReq),"回应邀请")]
internal class ResponsePetitionRespCommand : Command
{	public ResponsePetitionRespCommand() {}}
[Cmd( 40011, typeof(EvenListResp),typeof(EmptyRequest),"事件列表")]
internal class EvenListRespCommand : Command
{	public EvenListRespCommand() {}}
[Cmd( 40012, typeof(GuildDetailInfoResp),typeof(EmptyRequest),"帮派详细信息")]
internal class GuildDetailInfoRespCommand : Command
{	public GuildDetailInfoRespCommand() {}}
[Cmd( 40013, typeof(MemberDetailInfoResp),typeof(EmptyRequest),"成员详细信息")]
internal class MemberDetailInfoRespCommand : Command
{	public MemberDetailInfoRespCommand() {}}
[Cmd( 40014, typeof(PetitionPlayerResp),typeof(PetitionPlayerReq),"邀请玩家入帮")]
internal class PetitionPlayerRespCommand : Command
{	public PetitionPlayerRespCommand() {}}
/// <summary>
/// 40015 and 40016 share a response shape pattern but use different types for the master's and the
/// player's view of application lists.
/// </summary>
[Cmd( 40015, typeof(GuildInvoteListForMasterResp),typeof(EmptyRequest),"申请信息列表，帮派管理人员请求")]
internal class GuildInvoteListForMasterRespCommand : Command
{	public GuildInvoteListForMasterRespCommand() {}}
[Cmd( 40016, typeof(GuildInvoteListForPlayerResp),typeof(EmptyRequest),"申请信息列表，玩家请求")]
internal class GuildInvoteListForPlayerRespCommand : Command
{	public GuildInvoteListForPlayerRespCommand() {}}
[Cmd( 40017, typeof(GuildNoticeChangeResp),typeof(GuildNoticeChangeReq),"修改公告")]
internal class GuildNoticeChangeRespCommand : Command
{	public GuildNoticeChangeRespCommand() {}}
[Cmd( 40018, typeof(RelationshipInvoteListResp),typeof(RelationshipInvoteListReq),"帮派关系申请列表")]
internal class RelationshipInvoteListRespCommand : Command
{	public RelationshipInvoteListRespCommand() {}}
[Cmd( 40019, typeof(RelationshipBeinvoteListResp),typeof(RelationshipBeinvoteListReq),"帮派关系被申请列表")]
internal class RelationshipBeinvoteListRespCommand : Command
{	public RelationshipBeinvoteListRespCommand() {}}
/// <summary>
/// 40021 is declared before 40020, and declaration order does not set the id.
/// </summary>
[Cmd( 40021, typeof(GuildDonateDayListResp),typeof(EmptyRequest),"帮派每日捐献列表")]
internal class GuildDonateDayListRespCommand : Command
{	public GuildDonateDayListRespCommand() {}}
[Cmd( 40020, typeof(GuildGetInfoResp),typeof(GuildGetInfoReq),"帮派信息")]
internal class GuildGetInfoRespCommand : Command
{	public GuildGetInfoRespCommand() {}}
/// <summary>
/// After 40021 the ids jump to 40030 and then 40040, leaving gaps between them.
/// </summary>
[Cmd( 40030, typeof(GuildGetRankInfoResp),typeof(EmptyRequest),"帮派的排名信息")]
internal class GuildGetRankInfoRespCommand : Command
{	public GuildGetRankInfoRespCommand() {}}
[Cmd( 40040, typeof(GuildManorInfoResp),typeof(EmptyRequest),"帮派领地信息")]
internal class GuildManorInfoRespCommand : Command
{	public GuildManorInfoRespCommand() {}}
/// <summary>
/// The manor attack application is typed in both directions.
/// </summary>
[Cmd( 40041, typeof(GuildManorApplyResp),typeof(GuildManorApplyReq),"帮派领地进攻申请")]
internal class GuildManorApplyRespCommand : Command
{	public GuildManorApplyRespCommand() {}}
[Cmd( 40042, typeof(GuildManorAwardResp),typeof(EmptyRequest),"领取帮派领地奖励")]
internal class GuildManorAwardRespCommand : Command
{	public GuildManorAwardRespCommand() {}}
[Cmd( 40043, typeof(GuildManorBossResp),typeof(EmptyRequest),"召唤帮派领地BOSS")]
internal class GuildManorBossRespCommand : Command
{	public GuildManorBossRespCommand() {}}
/// <summary>
/// The ids jump from 40043 to 40046 because 40044 and 40045 appear further down among the
/// NotExistRequest entries.
/// </summary>
[Cmd( 40046, typeof(EnterManorResp),typeof(EmptyRequest),"进入领地")]
internal class EnterManorRespCommand : Command
{	public EnterManorRespCommand() {}}
/// <summary>
/// A run of request-only commands follows, mixed with typed pairs. Each one with NotExistResponse
/// in the response slot carries a ReqCommand suffix.
/// </summary>
[Cmd( 40050, typeof(NotExistResponse),typeof(GuildShopBuyReq),"帮派商店")]
internal class GuildShopBuyReqCommand : Command
{	public GuildShopBuyReqCommand() {}}
[Cmd( 40051, typeof(NotExistResponse),typeof(EmptyRequest),"帮派副本")]
internal class GuildDungeonEnterReqCommand : Command
{	public GuildDungeonEnterReqCommand() {}}
[Cmd( 40055, typeof(GuildDungeonGuildRewardResp),typeof(GuildDungeonGuildRewardReq),"掘金之路帮派奖励领取")]
internal class GuildDungeonGuildRewardRespCommand : Command
{	public GuildDungeonGuildRewardRespCommand() {}}
/// <summary>
/// The request carries OpenCheckReq, which the description ties to toggling review of first-time
/// joins.
/// </summary>
[Cmd( 40057, typeof(NotExistResponse),typeof(OpenCheckReq),"是否开启初次加入审核")]
internal class OpenCheckReqCommand : Command
{	public OpenCheckReqCommand() {}}
/// <summary>
/// 40061 to 40064 cover guild tree info, culture, collect and reward. Only the info query has a
/// typed response.
/// </summary>
[Cmd( 40061, typeof(GuildTreeInfoResp),typeof(EmptyRequest),"公会树信息")]
internal class GuildTreeInfoRespCommand : Command
{	public GuildTreeInfoRespCommand() {}}
[Cmd( 40062, typeof(NotExistResponse),typeof(GuildTreeCultureReq),"公会树培养")]
internal class GuildTreeCultureReqCommand : Command
{	public GuildTreeCultureReqCommand() {}}
[Cmd( 40063, typeof(NotExistResponse),typeof(EmptyRequest),"公会树收获果实")]
internal class GuildTreeCollectReqCommand : Command
{	public GuildTreeCollectReqCommand() {}}
[Cmd( 40064, typeof(NotExistResponse),typeof(GuildTreeRewardReq),"公会树领取奖励")]
internal class GuildTreeRewardReqCommand : Command
{	public GuildTreeRewardReqCommand() {}}
[Cmd( 40065, typeof(GuildManorBoxTransferResp),typeof(EmptyRequest),"领地战宝箱传送")]
internal class GuildManorBoxTransferRespCommand : Command
{	public GuildManorBoxTransferRespCommand() {}}
/// <summary>
/// 40067 to 40069 cover guild storage info, buying and discarding.
/// </summary>
[Cmd( 40067, typeof(GuildStorageInfoResp),typeof(EmptyRequest),"公会仓库信息")]
internal class GuildStorageInfoRespCommand : Command
{	public GuildStorageInfoRespCommand() {}}
[Cmd( 40068, typeof(NotExistResponse),typeof(GuildStorageBuyReq),"公会仓库购买")]
internal class GuildStorageBuyReqCommand : Command
{	public GuildStorageBuyReqCommand() {}}
[Cmd( 40069, typeof(NotExistResponse),typeof(GuildStorageDiscardReq),"公会仓库丢弃")]
internal class GuildStorageDiscardReqCommand : Command
{	public GuildStorageDiscardReqCommand() {}}
/// <summary>
/// The description reads as giving a present. Its counterpart status and info messages are 40071
/// and 40072 further down.
/// </summary>
[Cmd( 40070, typeof(NotExistResponse),typeof(DoGuildPresentReq),"主动赠礼")]
internal class DoGuildPresentReqCommand : Command
{	public DoGuildPresentReqCommand() {}}
[Cmd( 40076, typeof(GuildLearnSkillResp),typeof(GuildLearnSkillReq),"学习帮派技能")]
internal class GuildLearnSkillRespCommand : Command
{	public GuildLearnSkillRespCommand() {}}
/// <summary>
/// 40077 to 40079 cover the red envelope list, giving and taking. The list uses EmptyRequest, and
/// give and take carry typed requests.
/// </summary>
[Cmd( 40077, typeof(GuildRedEnvolopeInfoResp),typeof(EmptyRequest),"红包列表")]
internal class GuildRedEnvolopeInfoRespCommand : Command
{	public GuildRedEnvolopeInfoRespCommand() {}}
[Cmd( 40078, typeof(GuildRedEnvolopeGiveResp),typeof(GuildRedEnvolopeGiveReq),"发红包")]
internal class GuildRedEnvolopeGiveRespCommand : Command
{	public GuildRedEnvolopeGiveRespCommand() {}}
[Cmd( 40079, typeof(GuildRedEnvolopeGetResp),typeof(GuildRedEnvolopeGetReq),"领红包")]
internal class GuildRedEnvolopeGetRespCommand : Command
{	public GuildRedEnvolopeGetRespCommand() {}}
/// <summary>
/// This is the last request-only entry before the guild NotExistRequest run.
/// </summary>
[Cmd( 40080, typeof(NotExistResponse),typeof(GuildStorageDonateReq),"帮派仓库捐献")]
internal class GuildStorageDonateReqCommand : Command
{	public GuildStorageDonateReqCommand() {}}
/// <summary>
/// This begins the guild run of NotExistRequest entries, all typed responses, from 40044 to 40075.
/// </summary>
[Cmd( 40044, typeof(GuildManorAwardStateResp),typeof(NotExistRequest),"领地奖励状态")]
internal class GuildManorAwardStateRespCommand : Command
{	public GuildManorAwardStateRespCommand() {}}
[Cmd( 40045, typeof(GuildManorStageResp),typeof(NotExistRequest),"领地战状态")]
internal class GuildManorStageRespCommand : Command
{	public GuildManorStageRespCommand() {}}
[Cmd( 40047, typeof(GuildWarRankResp),typeof(NotExistRequest),"领地战排行")]
internal class GuildWarRankRespCommand : Command
{	public GuildWarRankRespCommand() {}}
/// <summary>
/// The description is boss HP, as a typed response with NotExistRequest.
/// </summary>
[Cmd( 40048, typeof(GuildBossHpResp),typeof(NotExistRequest),"Boss血量")]
internal class GuildBossHpRespCommand : Command
{	public GuildBossHpRespCommand() {}}
[Cmd( 40049, typeof(GuildWarFightInfoResp),typeof(NotExistRequest),"对战信息")]
internal class GuildWarFightInfoRespCommand : Command
{	public GuildWarFightInfoRespCommand() {}}
[Cmd( 40052, typeof(GuildDungeonRankResp),typeof(NotExistRequest),"帮派副本排行")]
internal class GuildDungeonRankRespCommand : Command
{	public GuildDungeonRankRespCommand() {}}
[Cmd( 40053, typeof(GuildDungeonRewardResp),typeof(NotExistRequest),"帮派副本奖励")]
internal class GuildDungeonRewardRespCommand : Command
{	public GuildDungeonRewardRespCommand() {}}
[Cmd( 40054, typeof(GuildDungeonGuildStateResp),typeof(NotExistRequest),"掘金之路信息")]
internal class GuildDungeonGuildStateRespCommand : Command
{	public GuildDungeonGuildStateRespCommand() {}}
/// <summary>
/// The id 40056 fills the gap between 40055 and 40057 used earlier.
/// </summary>
[Cmd( 40056, typeof(GuildManorReadyResp),typeof(NotExistRequest),"帮派领地准备")]
internal class GuildManorReadyRespCommand : Command
{	public GuildManorReadyRespCommand() {}}
[Cmd( 40060, typeof(GuildDungeonFinishTimeResp),typeof(NotExistRequest),"帮派副本结束时间")]
internal class GuildDungeonFinishTimeRespCommand : Command
{	public GuildDungeonFinishTimeRespCommand() {}}
/// <summary>
/// The description is the manor war settlement.
/// </summary>
[Cmd( 40066, typeof(GuildWarResultResp),typeof(NotExistRequest),"领地战结算")]
internal class GuildWarResultRespCommand : Command
{	public GuildWarResultRespCommand() {}}
[Cmd( 40071, typeof(GuildPresentStatusResp),typeof(NotExistRequest),"赠礼次数")]
internal class GuildPresentStatusRespCommand : Command
{	public GuildPresentStatusRespCommand() {}}
[Cmd( 40072, typeof(GuildPresentInfoResp),typeof(NotExistRequest),"触发赠礼")]
internal class GuildPresentInfoRespCommand : Command
{	public GuildPresentInfoRespCommand() {}}
/// <summary>
/// Guild skill state pairs with 40076, the learn-skill command declared earlier.
/// </summary>
[Cmd( 40075, typeof(GuildSkillResp),typeof(NotExistRequest),"帮派技能")]
internal class GuildSkillRespCommand : Command
{	public GuildSkillRespCommand() {}}
/// <summary>
/// The 41xxx range holds only these two trade commands. 41000 is typed in both directions, and the
/// description calls its response the result of the request.
/// </summary>
[Cmd( 41000, typeof(TransactionRequestResp),typeof(TransactionRequestReq),"请求回应结果")]
internal class TransactionRequestRespCommand : Command
{	public TransactionRequestRespCommand() {}}
/// <summary>
/// The reply to a trade is request-only, with the NotExistResponse placeholder.
/// </summary>
[Cmd( 41001, typeof(NotExistResponse),typeof(TransactionResponseReq),"回应交易")]
internal class TransactionResponseReqCommand : Command
{	public TransactionResponseReqCommand() {}}
}
