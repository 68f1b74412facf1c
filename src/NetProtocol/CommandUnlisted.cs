/*
 * Registers protocol codes by putting a Cmd attribute on an empty Command subclass. Each attribute
 * pairs a number with the reply type read for it, the request type sent under it, and a
 * description string. When the reply slot holds NotExistResponse, no reply type is given for that
 * number; when the request slot holds NotExistRequest, no request type is given. The classes have
 * no members, so the attribute is all they carry. Each number appears once in this file, though a
 * few entries sit outside the ascending order, so a new code needs a search across the whole
 * namespace.
 */
using PrireLin.Net.Protocol;

namespace NetProtocol
{
    // Commands for codes that src sends or listens to and that had no [Cmd] registration;
    // request and reply types are the ones their callers build and read.

    [Cmd(13005, typeof(ResponseRechargeOrderResp), typeof(RequestRechargeOrderReq), "发起充值请求")]
    class ResponseRechargeOrderRespCommand : Command
    {
    }

    /// <summary>
    /// 13006 gives only a reply type. Its description string contains a tab character, which stays
    /// part of the text.
    /// </summary>
    [Cmd(13006, typeof(PlayerWybqResp), typeof(NotExistRequest), "玩家避谣标签 301	返回查询结果")]
    class PlayerWybqRespCommand : Command
    {
    }

    /// <summary>
    /// 13013 through 13018 only read: each names a reply type and leaves the request slot at
    /// NotExistRequest. 13017 and 13018 differ only in their payload type,
    /// PlayerChangeAttributeForStringResp versus PlayerChangeAttributeForInt64Resp.
    /// </summary>
    [Cmd(13013, typeof(PlayerChangeModeCdResp), typeof(NotExistRequest), "切换模式CD响应")]
    class PlayerChangeModeCdRespCommand : Command
    {
    }

    [Cmd(13014, typeof(PlayerBuffChangeResp), typeof(NotExistRequest), "状态新增或变化")]
    class PlayerBuffChangeRespCommand : Command
    {
    }

    [Cmd(13015, typeof(PlayerBuffDelResp), typeof(NotExistRequest), "状态消失")]
    class PlayerBuffDelRespCommand : Command
    {
    }

    [Cmd(13017, typeof(PlayerChangeAttributeForStringResp), typeof(NotExistRequest), "属性变化（字符数值）")]
    class PlayerChangeAttributeForStringRespCommand : Command
    {
    }

    [Cmd(13018, typeof(PlayerChangeAttributeForInt64Resp), typeof(NotExistRequest), "属性变化（NUMBER数值）")]
    class PlayerChangeAttributeForInt64RespCommand : Command
    {
    }

    /// <summary>
    /// The 13021 to 13035 team run mixes directions. 13027, 13028 and 13031 give only a request
    /// type. 13029, 13030, 13034 and 13035 give both. 13021, 13032 and 13033 give only a reply
    /// type.
    /// </summary>
    [Cmd(13021, typeof(PlayerTeamMembersResp), typeof(NotExistRequest), "队伍成员列表")]
    class PlayerTeamMembersRespCommand : Command
    {
    }

    [Cmd(13027, typeof(NotExistResponse), typeof(PlayerPetitionReq), "入队申请")]
    class PlayerPetitionReqCommand : Command
    {
    }

    [Cmd(13028, typeof(NotExistResponse), typeof(PlayerRespondPetitionReq), "响应入队申请")]
    class PlayerRespondPetitionReqCommand : Command
    {
    }

    [Cmd(13029, typeof(PlayerAppointTeamerResp), typeof(PlayerAppointTeamerReq), "任命队长")]
    class PlayerAppointTeamerRespCommand : Command
    {
    }

    [Cmd(13030, typeof(PlayerKickTeamResp), typeof(PlayerKickTeamReq), "踢出队伍")]
    class PlayerKickTeamRespCommand : Command
    {
    }

    [Cmd(13031, typeof(NotExistResponse), typeof(PlayerQuitTeamReq), "退出队伍")]
    class PlayerQuitTeamReqCommand : Command
    {
    }

    [Cmd(13032, typeof(PlayerInvoteInfoResp), typeof(NotExistRequest), "收到队伍邀请")]
    class PlayerInvoteInfoRespCommand : Command
    {
    }

    [Cmd(13033, typeof(PlayerPetitionInfoResp), typeof(NotExistRequest), "收到入队申请")]
    class PlayerPetitionInfoRespCommand : Command
    {
    }

    [Cmd(13034, typeof(NearbyPlayerTeamInfoResp), typeof(NearbyPlayerTeamInfoReq), "查询周围能组队的玩家列表")]
    class NearbyPlayerTeamInfoRespCommand : Command
    {
    }

    [Cmd(13035, typeof(PlayerScenePositionResp), typeof(PlayerScenePositionReq), "查询场景里玩家坐标列表")]
    class PlayerScenePositionRespCommand : Command
    {
    }

    /// <summary>
    /// 13041 sends PlayerReliveReq and registers no reply type under its own number.
    /// </summary>
    [Cmd(13041, typeof(NotExistResponse), typeof(PlayerReliveReq), "角色复活")]
    class PlayerReliveReqCommand : Command
    {
    }

    /// <summary>
    /// 13061 is the only read-only entry of the 13061 to 13064 group. 13062, 13063 and 13064 each
    /// send their own request type, and no reply type is registered under their numbers.
    /// </summary>
    [Cmd(13061, typeof(PlayerSignStateResp), typeof(NotExistRequest), "查询签到状态")]
    class PlayerSignStateRespCommand : Command
    {
    }

    [Cmd(13062, typeof(NotExistResponse), typeof(PlayerSignReq), "今天签到")]
    class PlayerSignReqCommand : Command
    {
    }

    [Cmd(13063, typeof(NotExistResponse), typeof(PlayerSignPastReq), "补签")]
    class PlayerSignPastReqCommand : Command
    {
    }

    [Cmd(13064, typeof(NotExistResponse), typeof(PlayerSignAwardReq), "领取补偿")]
    class PlayerSignAwardReqCommand : Command
    {
    }

    /// <summary>
    /// 13065, 13066 and 13073 pair a request type with a reply type. 13069 only reads, and 13070
    /// only sends. 13071 reads PlayerVipRewardListResp with EmptyRequest as its request type.
    /// </summary>
    [Cmd(13065, typeof(PlayerLuckyResp), typeof(PlayerLuckyReq), "抽奖")]
    class PlayerLuckyRespCommand : Command
    {
    }

    [Cmd(13066, typeof(PlayerLuckyExchangeResp), typeof(PlayerLuckyExchangeReq), "抽奖积分兑换")]
    class PlayerLuckyExchangeRespCommand : Command
    {
    }

    [Cmd(13069, typeof(PlayerLuckyTimesResp), typeof(NotExistRequest), "抽奖次数")]
    class PlayerLuckyTimesRespCommand : Command
    {
    }

    [Cmd(13070, typeof(NotExistResponse), typeof(PlayerVipRewardReq), "Vip奖励")]
    class PlayerVipRewardReqCommand : Command
    {
    }

    [Cmd(13071, typeof(PlayerVipRewardListResp), typeof(EmptyRequest), "每日免费Vip宝箱奖励列表")]
    class PlayerVipRewardListRespCommand : Command
    {
    }

    [Cmd(13073, typeof(PlayerLuckyGetResp), typeof(PlayerLuckyGetReq), "个人、全服抽奖记录获得")]
    class PlayerLuckyGetRespCommand : Command
    {
    }

    /// <summary>
    /// 13080 only sends PlayerNewRecordReq, while 13081 only reads PlayerNewRecordDataResp. They
    /// are separate registrations, and nothing in this file ties one to the other.
    /// </summary>
    [Cmd(13080, typeof(NotExistResponse), typeof(PlayerNewRecordReq), "请求玩家最新纪录")]
    class PlayerNewRecordReqCommand : Command
    {
    }

    [Cmd(13081, typeof(PlayerNewRecordDataResp), typeof(NotExistRequest), "最新纪录数据响应")]
    class PlayerNewRecordDataRespCommand : Command
    {
    }

    /// <summary>
    /// 13082 only reads PlayerRechargeResp. 13083 pairs the liveness data types, and 13084 only
    /// sends the liveness reward request.
    /// </summary>
    [Cmd(13082, typeof(PlayerRechargeResp), typeof(NotExistRequest), "充值响应")]
    class PlayerRechargeRespCommand : Command
    {
    }

    [Cmd(13083, typeof(PlayerLivenessDataResp), typeof(PlayerLivenessDataReq), "活跃度数据")]
    class PlayerLivenessDataRespCommand : Command
    {
    }

    [Cmd(13084, typeof(NotExistResponse), typeof(PlayerLivenessRewardReq), "领取活跃度奖励")]
    class PlayerLivenessRewardReqCommand : Command
    {
    }

    [Cmd(13085, typeof(NotExistResponse), typeof(PlayerCdkeyReq), "兑换CDKEY")]
    class PlayerCdkeyReqCommand : Command
    {
    }

    /// <summary>
    /// 13086 reads BuyStaResp and sends EmptyRequest, so the request type carries nothing specific
    /// to this code.
    /// </summary>
    [Cmd(13086, typeof(BuyStaResp), typeof(EmptyRequest), "购买体力体魄")]
    class BuyStaRespCommand : Command
    {
    }

    /// <summary>
    /// From 13087 to 13095 the description string is empty, so the number and the types are the
    /// only data that identify each entry. 13092, 13093 and 13095 have neither a named request nor
    /// a named reply, so their classes are named Code plus the number, as every such entry in this
    /// file is.
    /// </summary>
    [Cmd(13087, typeof(GetPracticeInfoResp), typeof(GetPracticeInfoReq), "")]
    class GetPracticeInfoRespCommand : Command
    {
    }

    [Cmd(13088, typeof(GetPracticePlayerDetailResp), typeof(GetPracticePlayerDetailReq), "")]
    class GetPracticePlayerDetailRespCommand : Command
    {
    }

    [Cmd(13089, typeof(GetMyPracticeInfoResp), typeof(NotExistRequest), "")]
    class GetMyPracticeInfoRespCommand : Command
    {
    }

    [Cmd(13090, typeof(PracticeFightLocResp), typeof(PracticeFightLocReq), "")]
    class PracticeFightLocRespCommand : Command
    {
    }

    [Cmd(13092, typeof(NotExistResponse), typeof(EmptyRequest), "")]
    class Code13092Command : Command
    {
    }

    [Cmd(13093, typeof(NotExistResponse), typeof(EmptyRequest), "")]
    class Code13093Command : Command
    {
    }

    [Cmd(13094, typeof(NotExistResponse), typeof(PracticeRobLocReq), "")]
    class PracticeRobLocReqCommand : Command
    {
    }

    [Cmd(13095, typeof(NotExistResponse), typeof(EmptyRequest), "")]
    class Code13095Command : Command
    {
    }

    /// <summary>
    /// 13100 and 13102 read an info reply with EmptyRequest. 13101 pairs OnlineRewardGetResp with
    /// OnlineRewardGetReq. 13103 reads WifiRewardGetResp but has EmptyRequest as its request type.
    /// </summary>
    [Cmd(13100, typeof(OnlineRewardInfoResp), typeof(EmptyRequest), "在线奖励领取信息")]
    class OnlineRewardInfoRespCommand : Command
    {
    }

    [Cmd(13101, typeof(OnlineRewardGetResp), typeof(OnlineRewardGetReq), "在线奖励领取")]
    class OnlineRewardGetRespCommand : Command
    {
    }

    [Cmd(13102, typeof(WifiRewardInfoResp), typeof(EmptyRequest), "WIFI奖励领取信息")]
    class WifiRewardInfoRespCommand : Command
    {
    }

    [Cmd(13103, typeof(WifiRewardGetResp), typeof(EmptyRequest), "WIFI奖励领取")]
    class WifiRewardGetRespCommand : Command
    {
    }

    /// <summary>
    /// Title codes are spread out: 13104 and 13105 are here, 13369 is further down, and 13106 and
    /// 13107 come after the 32xxx entries. 13104 and 13105 only send.
    /// </summary>
    [Cmd(13104, typeof(NotExistResponse), typeof(AcquireTitleReq), "获得称号")]
    class AcquireTitleReqCommand : Command
    {
    }

    [Cmd(13105, typeof(NotExistResponse), typeof(EquipTitleReq), "装备称号")]
    class EquipTitleReqCommand : Command
    {
    }

    /// <summary>
    /// 13108 pairs the login reward data types, and 13109 only sends PlayerLoginRewardReq.
    /// </summary>
    [Cmd(13108, typeof(PlayerLoginRewardDataResp), typeof(PlayerLoginRewardDataReq), "登录有礼数据")]
    class PlayerLoginRewardDataRespCommand : Command
    {
    }

    [Cmd(13109, typeof(NotExistResponse), typeof(PlayerLoginRewardReq), "请求领取登录奖励（List）")]
    class PlayerLoginRewardReqCommand : Command
    {
    }

    /// <summary>
    /// 13110 only sends ClientFpsReq, so no reply type is registered for this number.
    /// </summary>
    [Cmd(13110, typeof(NotExistResponse), typeof(ClientFpsReq), "同步客户端FPS到服务端")]
    class ClientFpsReqCommand : Command
    {
    }

    /// <summary>
    /// 13111 to 13113 only read. Each gives a reply type with NotExistRequest.
    /// </summary>
    [Cmd(13111, typeof(CardFreeHornTimesResp), typeof(NotExistRequest), "请求卡牌免费聊天次数响应")]
    class CardFreeHornTimesRespCommand : Command
    {
    }

    [Cmd(13112, typeof(PlayerTeamMemberHpUpdateResp), typeof(NotExistRequest), "请求队伍队员血量")]
    class PlayerTeamMemberHpUpdateRespCommand : Command
    {
    }

    [Cmd(13113, typeof(PlayerTeamMemberPosUpdateResp), typeof(NotExistRequest), "请求队伍队员位置")]
    class PlayerTeamMemberPosUpdateRespCommand : Command
    {
    }

    /// <summary>
    /// 13200 has no named types, so its class is a Code class. 13201 only reads ChickenInfoResp.
    /// </summary>
    [Cmd(13200, typeof(NotExistResponse), typeof(EmptyRequest), "吃鸡")]
    class Code13200Command : Command
    {
    }

    [Cmd(13201, typeof(ChickenInfoResp), typeof(NotExistRequest), "吃鸡信息")]
    class ChickenInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 13300 pairs DailyMaskReq with DailyMaskResp.
    /// </summary>
    [Cmd(13300, typeof(DailyMaskResp), typeof(DailyMaskReq), "请求每日蒙版")]
    class DailyMaskRespCommand : Command
    {
    }

    /// <summary>
    /// 13302 and 13303 read equipment replies with EmptyRequest as their request type. 13304 only
    /// sends RepurchaseEquipReq.
    /// </summary>
    [Cmd(13302, typeof(GetPlayerEquipInsureInfoResp), typeof(EmptyRequest), "请求玩家装备保险信息")]
    class GetPlayerEquipInsureInfoRespCommand : Command
    {
    }

    [Cmd(13303, typeof(GetPlayerRepurchaseEquipInfoResp), typeof(EmptyRequest), "请求玩家可回购装备信息")]
    class GetPlayerRepurchaseEquipInfoRespCommand : Command
    {
    }

    [Cmd(13304, typeof(NotExistResponse), typeof(RepurchaseEquipReq), "回购装备")]
    class RepurchaseEquipReqCommand : Command
    {
    }

    /// <summary>
    /// 13305 and 13306 only read: PlayerMaxPowerResp and ReliveCdResp.
    /// </summary>
    [Cmd(13305, typeof(PlayerMaxPowerResp), typeof(NotExistRequest), "玩家最高战力广播")]
    class PlayerMaxPowerRespCommand : Command
    {
    }

    [Cmd(13306, typeof(ReliveCdResp), typeof(NotExistRequest), "玩家复活倒计时")]
    class ReliveCdRespCommand : Command
    {
    }

    /// <summary>
    /// 13307 only sends PlayerRewardFindBackReq, and 13308 only reads PlayerFindBackInfoResp.
    /// </summary>
    [Cmd(13307, typeof(NotExistResponse), typeof(PlayerRewardFindBackReq), "一键找回")]
    class PlayerRewardFindBackReqCommand : Command
    {
    }

    [Cmd(13308, typeof(PlayerFindBackInfoResp), typeof(NotExistRequest), "装备保险")]
    class PlayerFindBackInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 13309 to 13323 form a second team set with its own Team2 types, separate from 13021 to
    /// 13035. 13311 and 13314 only send, 13318 sends and reads, and 13309, 13310, 13319, 13322 and
    /// 13323 only read.
    /// </summary>
    [Cmd(13309, typeof(PlayerTeam2MembersResp), typeof(NotExistRequest), "队伍成员列表 全部大乱斗")]
    class PlayerTeam2MembersRespCommand : Command
    {
    }

    [Cmd(13310, typeof(PlayerTeam2InfoResp), typeof(NotExistRequest), "查询所在队伍（全民大乱斗）")]
    class PlayerTeam2InfoRespCommand : Command
    {
    }

    [Cmd(13311, typeof(NotExistResponse), typeof(PlayerTeam2JoinReq), "（全民大乱斗）加入")]
    class PlayerTeam2JoinReqCommand : Command
    {
    }

    [Cmd(13314, typeof(NotExistResponse), typeof(PlayerTeam2InviteReq), "队伍邀请 全部大乱斗")]
    class PlayerTeam2InviteReqCommand : Command
    {
    }

    [Cmd(13318, typeof(PlayerKickTeam2Resp), typeof(PlayerKickTeam2Req), "踢出队伍 全部大乱斗")]
    class PlayerKickTeam2RespCommand : Command
    {
    }

    [Cmd(13319, typeof(PlayerQuitTeam2Resp), typeof(NotExistRequest), "退出队伍 全部大乱斗")]
    class PlayerQuitTeam2RespCommand : Command
    {
    }

    [Cmd(13322, typeof(PlayerTeam2StartResp), typeof(NotExistRequest), "队员倒计时结束报名 全部大乱斗")]
    class PlayerTeam2StartRespCommand : Command
    {
    }

    [Cmd(13323, typeof(PlayerTeam2TimesResp), typeof(NotExistRequest), "玩家全民大乱斗次数 全部大乱斗")]
    class PlayerTeam2TimesRespCommand : Command
    {
    }

    /// <summary>
    /// 13324 pairs PlayerStartHangReq with PlayerStartHangResp.
    /// </summary>
    [Cmd(13324, typeof(PlayerStartHangResp), typeof(PlayerStartHangReq), "开始挂机")]
    class PlayerStartHangRespCommand : Command
    {
    }

    /// <summary>
    /// 13326 and 13327 carry the same description string, so that text cannot tell them apart;
    /// their reply types, GoldenMineStateResp and GoldenMineTimesResp, can.
    /// </summary>
    [Cmd(13326, typeof(GoldenMineStateResp), typeof(NotExistRequest), "现世战场")]
    class GoldenMineStateRespCommand : Command
    {
    }

    [Cmd(13327, typeof(GoldenMineTimesResp), typeof(NotExistRequest), "现世战场")]
    class GoldenMineTimesRespCommand : Command
    {
    }

    /// <summary>
    /// 13328 and 13330 only read. 13329 pairs PlayerChangeNameReq with PlayerChangeNameResp.
    /// </summary>
    [Cmd(13328, typeof(ReliveCostResp), typeof(NotExistRequest), "下次死亡复活价格")]
    class ReliveCostRespCommand : Command
    {
    }

    [Cmd(13329, typeof(PlayerChangeNameResp), typeof(PlayerChangeNameReq), "改名")]
    class PlayerChangeNameRespCommand : Command
    {
    }

    [Cmd(13330, typeof(PlayerFruitAttrsResp), typeof(NotExistRequest), "果实形成属性")]
    class PlayerFruitAttrsRespCommand : Command
    {
    }

    /// <summary>
    /// 13332 only sends SetIconUrlReq.
    /// </summary>
    [Cmd(13332, typeof(NotExistResponse), typeof(SetIconUrlReq), "头像修改")]
    class SetIconUrlReqCommand : Command
    {
    }

    /// <summary>
    /// Of the 13333 to 13336 group, 13333 and 13334 only send. 13335 sends DukeSwitchBuffReq and
    /// reads DukeSwitchBuffResp, and 13336 only reads.
    /// </summary>
    [Cmd(13333, typeof(NotExistResponse), typeof(DukeRewardReq), "爵位每日奖励")]
    class DukeRewardReqCommand : Command
    {
    }

    [Cmd(13334, typeof(NotExistResponse), typeof(DukeLvupReq), "爵位升级")]
    class DukeLvupReqCommand : Command
    {
    }

    [Cmd(13335, typeof(DukeSwitchBuffResp), typeof(DukeSwitchBuffReq), "爵位开关buff")]
    class DukeSwitchBuffRespCommand : Command
    {
    }

    [Cmd(13336, typeof(DukeRewardTimesResp), typeof(NotExistRequest), "可领今日奖励次数")]
    class DukeRewardTimesRespCommand : Command
    {
    }

    /// <summary>
    /// 13337 only reads GetAchievementResp. 13340, which sends GetAchievementRewardReq, sits after
    /// the 32xxx entries and carries the same description string as 13337.
    /// </summary>
    [Cmd(13337, typeof(GetAchievementResp), typeof(NotExistRequest), "领取成就勋章")]
    class GetAchievementRespCommand : Command
    {
    }

    /// <summary>
    /// 13338 and 13339 also share one description string; SynFinishedResp and SynEventCountResp are
    /// what separate them.
    /// </summary>
    [Cmd(13338, typeof(SynFinishedResp), typeof(NotExistRequest), "已完成功能")]
    class SynFinishedRespCommand : Command
    {
    }

    [Cmd(13339, typeof(SynEventCountResp), typeof(NotExistRequest), "已完成功能")]
    class SynEventCountRespCommand : Command
    {
    }

    /// <summary>
    /// Of the grow fund codes, 13350 only reads, while 13351 and 13352 only send their own request
    /// types.
    /// </summary>
    [Cmd(13350, typeof(PlayerGrowFundResp), typeof(NotExistRequest), "成长基金")]
    class PlayerGrowFundRespCommand : Command
    {
    }

    [Cmd(13351, typeof(NotExistResponse), typeof(PlayerGrowFundBuyReq), "成长基金购买")]
    class PlayerGrowFundBuyReqCommand : Command
    {
    }

    [Cmd(13352, typeof(NotExistResponse), typeof(PlayerGrowFundRewardReq), "成长基金奖励")]
    class PlayerGrowFundRewardReqCommand : Command
    {
    }

    /// <summary>
    /// 13360 reads TeamConveneResp with EmptyRequest, and 13363 only sends TeamConveneReplyReq.
    /// </summary>
    [Cmd(13360, typeof(TeamConveneResp), typeof(EmptyRequest), "队伍集结")]
    class TeamConveneRespCommand : Command
    {
    }

    [Cmd(13363, typeof(NotExistResponse), typeof(TeamConveneReplyReq), "答复集结号令")]
    class TeamConveneReplyReqCommand : Command
    {
    }

    /// <summary>
    /// The login activity codes are 13367, 13368 and 13370. 13369, between them, belongs to the
    /// titles and sends UnequipTitleReq.
    /// </summary>
    [Cmd(13367, typeof(LoginActivityResp), typeof(NotExistRequest), "返回登录活动奖励领取情况")]
    class LoginActivityRespCommand : Command
    {
    }

    [Cmd(13368, typeof(LoginActivityChangedResp), typeof(NotExistRequest), "返回登录活动变化")]
    class LoginActivityChangedRespCommand : Command
    {
    }

    [Cmd(13369, typeof(NotExistResponse), typeof(UnequipTitleReq), "卸下称号")]
    class UnequipTitleReqCommand : Command
    {
    }

    [Cmd(13370, typeof(NotExistResponse), typeof(LoginActivityRewardReq), "领取登录活动奖励信息")]
    class LoginActivityRewardReqCommand : Command
    {
    }

    /// <summary>
    /// 13380, 13381 and 13384 only read. 13383 has no named types and is a Code class. 13382, which
    /// sends StartFindTreasureReq, sits after the 32xxx entries, and 13385 sends
    /// SetLongitudeLatitudeReq.
    /// </summary>
    [Cmd(13380, typeof(PkHonorKillResp), typeof(NotExistRequest), "返回战魂击杀相关")]
    class PkHonorKillRespCommand : Command
    {
    }

    [Cmd(13381, typeof(FindTreasureResp), typeof(NotExistRequest), "返回寻宝数据相关")]
    class FindTreasureRespCommand : Command
    {
    }

    [Cmd(13383, typeof(NotExistResponse), typeof(EmptyRequest), "完成寻宝")]
    class Code13383Command : Command
    {
    }

    [Cmd(13384, typeof(FindTreasureRewardResp), typeof(NotExistRequest), "寻宝奖励")]
    class FindTreasureRewardRespCommand : Command
    {
    }

    [Cmd(13385, typeof(NotExistResponse), typeof(SetLongitudeLatitudeReq), "开启寻宝")]
    class SetLongitudeLatitudeReqCommand : Command
    {
    }

    /// <summary>
    /// 13386 and 13389 only read, while 13387 and 13388 only send their own request types.
    /// </summary>
    [Cmd(13386, typeof(SynVipDailyRewardResp), typeof(NotExistRequest), "返回每日特权数据")]
    class SynVipDailyRewardRespCommand : Command
    {
    }

    [Cmd(13387, typeof(NotExistResponse), typeof(DailyVipRewardReq), "每日增补：领取每日特权")]
    class DailyVipRewardReqCommand : Command
    {
    }

    [Cmd(13388, typeof(NotExistResponse), typeof(IsShowLocationReq), "每日增补：设置是否显示位置")]
    class IsShowLocationReqCommand : Command
    {
    }

    [Cmd(13389, typeof(FightBackPlayersResp), typeof(NotExistRequest), "每日增补：玩家反击列表")]
    class FightBackPlayersRespCommand : Command
    {
    }

    /// <summary>
    /// 13390 only reads FakeDropsResp, and 13391 only sends FakeDropPickReq.
    /// </summary>
    [Cmd(13390, typeof(FakeDropsResp), typeof(NotExistRequest), "返回本地掉落")]
    class FakeDropsRespCommand : Command
    {
    }

    [Cmd(13391, typeof(NotExistResponse), typeof(FakeDropPickReq), "拾取本地假掉落物")]
    class FakeDropPickReqCommand : Command
    {
    }

    /// <summary>
    /// 13400 and 13402 send and read. 13401, 13403, 13404 and 13405 only send. The 13406 and 13407
    /// pair that follows reads LoginSevenResp and sends LoginSevenRewardReq.
    /// </summary>
    [Cmd(13400, typeof(DungeonTeamInfoResp), typeof(DungeonTeamInfoReq), "多人副本组队 详细信息请求")]
    class DungeonTeamInfoRespCommand : Command
    {
    }

    [Cmd(13401, typeof(NotExistResponse), typeof(DungeonTeamInviteReq), "邀请玩家加入多人副本组队")]
    class DungeonTeamInviteReqCommand : Command
    {
    }

    [Cmd(13402, typeof(NearbyPlayerResp), typeof(NearbyPlayerReq), "附近玩家请求")]
    class NearbyPlayerRespCommand : Command
    {
    }

    [Cmd(13403, typeof(NotExistResponse), typeof(DungeonTeamStartReq), "组队副本 队长开始副本")]
    class DungeonTeamStartReqCommand : Command
    {
    }

    [Cmd(13404, typeof(NotExistResponse), typeof(DungeonTeamRequestStartReq), "申请开始副本")]
    class DungeonTeamRequestStartReqCommand : Command
    {
    }

    [Cmd(13405, typeof(NotExistResponse), typeof(DungeonTeamChangeDungeonReq), "队长设置关卡")]
    class DungeonTeamChangeDungeonReqCommand : Command
    {
    }

    [Cmd(13406, typeof(LoginSevenResp), typeof(NotExistRequest), "7天登录数据")]
    class LoginSevenRespCommand : Command
    {
    }

    [Cmd(13407, typeof(NotExistResponse), typeof(LoginSevenRewardReq), "7天登录奖励领取")]
    class LoginSevenRewardReqCommand : Command
    {
    }

    /// <summary>
    /// 13430 and 13431 send and read, and 13432 only reads PlayerInnerInfoResp.
    /// </summary>
    [Cmd(13430, typeof(PlayerInnerExchangeResp), typeof(PlayerInnerExchangeReq), "造化兑换灵兽")]
    class PlayerInnerExchangeRespCommand : Command
    {
    }

    [Cmd(13431, typeof(PlayerInnerUplvResp), typeof(PlayerInnerUplvReq), "造化升灵兽")]
    class PlayerInnerUplvRespCommand : Command
    {
    }

    [Cmd(13432, typeof(PlayerInnerInfoResp), typeof(NotExistRequest), "造化信息下发")]
    class PlayerInnerInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 14000 reads GetSkillListResp with EmptyRequest, and 14001 pairs UseSkillReq with
    /// UseSkillResp. 14002 and 14008 only read. 14003, 14004, 14009, 14010 and 14012 only send.
    /// </summary>
    [Cmd(14000, typeof(GetSkillListResp), typeof(EmptyRequest), "获取技能列表")]
    class GetSkillListRespCommand : Command
    {
    }

    [Cmd(14001, typeof(UseSkillResp), typeof(UseSkillReq), "使用技能")]
    class UseSkillRespCommand : Command
    {
    }

    [Cmd(14002, typeof(SkillRefreshResp), typeof(NotExistRequest), "使用技能刷新通知")]
    class SkillRefreshRespCommand : Command
    {
    }

    [Cmd(14003, typeof(NotExistResponse), typeof(UplvSkillReq), "升级技能")]
    class UplvSkillReqCommand : Command
    {
    }

    [Cmd(14004, typeof(NotExistResponse), typeof(LoadUnloadSkillReq), "技能的上下架")]
    class LoadUnloadSkillReqCommand : Command
    {
    }

    [Cmd(14008, typeof(GetFuwenInfoResp), typeof(NotExistRequest), "获取附文列表")]
    class GetFuwenInfoRespCommand : Command
    {
    }

    [Cmd(14009, typeof(NotExistResponse), typeof(FuwenUpLevelReq), "附文升级")]
    class FuwenUpLevelReqCommand : Command
    {
    }

    [Cmd(14010, typeof(NotExistResponse), typeof(WearFuwenReq), "穿戴附文")]
    class WearFuwenReqCommand : Command
    {
    }

    [Cmd(14012, typeof(NotExistResponse), typeof(UnwearFuwenReq), "卸下附文")]
    class UnwearFuwenReqCommand : Command
    {
    }

    /// <summary>
    /// 15142 reads GoodsStoneOpenCellResp with EmptyRequest. 15151 and 15152 only send the bag and
    /// store move requests.
    /// </summary>
    [Cmd(15142, typeof(GoodsStoneOpenCellResp), typeof(EmptyRequest), "开启格子成功")]
    class GoodsStoneOpenCellRespCommand : Command
    {
    }

    [Cmd(15151, typeof(NotExistResponse), typeof(GoodsMoveBagToStoreReq), "将物品从背包移到仓库")]
    class GoodsMoveBagToStoreReqCommand : Command
    {
    }

    [Cmd(15152, typeof(NotExistResponse), typeof(GoodsMoveStoreToBagReq), "将物品从仓库移到背包")]
    class GoodsMoveStoreToBagReqCommand : Command
    {
    }

    /// <summary>
    /// 15200, 15510, 15511 and 15521 each pair a request type with a reply type of the same stem.
    /// </summary>
    [Cmd(15200, typeof(GoodsBuyCellResp), typeof(GoodsBuyCellReq), "物品格子的购买")]
    class GoodsBuyCellRespCommand : Command
    {
    }

    [Cmd(15510, typeof(GoodsPlayerGoodsResp), typeof(GoodsPlayerGoodsReq), "玩家物品请求")]
    class GoodsPlayerGoodsRespCommand : Command
    {
    }

    [Cmd(15511, typeof(GoodsOtherPlayerGoodsResp), typeof(GoodsOtherPlayerGoodsReq), "其他玩家物品请求")]
    class GoodsOtherPlayerGoodsRespCommand : Command
    {
    }

    [Cmd(15521, typeof(GoodsSellGoodsResp), typeof(GoodsSellGoodsReq), "物品的出售")]
    class GoodsSellGoodsRespCommand : Command
    {
    }

    /// <summary>
    /// 15530 and 15531 share one description string but use separate GoodsLoadEquip and
    /// GoodsUnloadEquip types. 15532 only sends GoodsSortReq.
    /// </summary>
    [Cmd(15530, typeof(GoodsLoadEquipResp), typeof(GoodsLoadEquipReq), "装备的上下架")]
    class GoodsLoadEquipRespCommand : Command
    {
    }

    [Cmd(15531, typeof(GoodsUnloadEquipResp), typeof(GoodsUnloadEquipReq), "装备的上下架")]
    class GoodsUnloadEquipRespCommand : Command
    {
    }

    [Cmd(15532, typeof(NotExistResponse), typeof(GoodsSortReq), "装备背包的整理")]
    class GoodsSortReqCommand : Command
    {
    }

    /// <summary>
    /// 15550 sends and reads GoodsUseGoods types, while 15551 only sends GoodsDestoryGoodsReq.
    /// </summary>
    [Cmd(15550, typeof(GoodsUseGoodsResp), typeof(GoodsUseGoodsReq), "物品使用")]
    class GoodsUseGoodsRespCommand : Command
    {
    }

    [Cmd(15551, typeof(NotExistResponse), typeof(GoodsDestoryGoodsReq), "物品丢弃")]
    class GoodsDestoryGoodsReqCommand : Command
    {
    }

    /// <summary>
    /// 15554, 15555, 15558 and 15561 send and read. 15559 and 15560 only send their stone requests.
    /// </summary>
    [Cmd(15554, typeof(GoodsStrengthenEquipResp), typeof(GoodsStrengthenEquipReq), "装备强化")]
    class GoodsStrengthenEquipRespCommand : Command
    {
    }

    [Cmd(15555, typeof(GoodsBuyStrengthenNumResp), typeof(GoodsBuyStrengthenNumReq), "购买强化次数")]
    class GoodsBuyStrengthenNumRespCommand : Command
    {
    }

    [Cmd(15558, typeof(GoodsComposeGoodsResp), typeof(GoodsComposeGoodsReq), "物品合成")]
    class GoodsComposeGoodsRespCommand : Command
    {
    }

    [Cmd(15559, typeof(NotExistResponse), typeof(GoodsEatStoneReq), "吞噬魔法石")]
    class GoodsEatStoneReqCommand : Command
    {
    }

    [Cmd(15560, typeof(NotExistResponse), typeof(GoodsStoneLockOperationReq), "魔法石锁定开启")]
    class GoodsStoneLockOperationReqCommand : Command
    {
    }

    [Cmd(15561, typeof(GoodsActivityComposeGoodsResp), typeof(GoodsActivityComposeGoodsReq), "活动物品合成")]
    class GoodsActivityComposeGoodsRespCommand : Command
    {
    }

    /// <summary>
    /// 15562 and 15563 share a description string. 15562 sends GodArmorReq and reads GodArmorResp,
    /// while 15563 only sends GodArmorUpLevelReq.
    /// </summary>
    [Cmd(15562, typeof(GodArmorResp), typeof(GodArmorReq), "神佑装备")]
    class GodArmorRespCommand : Command
    {
    }

    [Cmd(15563, typeof(NotExistResponse), typeof(GodArmorUpLevelReq), "神佑装备")]
    class GodArmorUpLevelReqCommand : Command
    {
    }

    /// <summary>
    /// 15564 and 15569 send and read, while 15565 to 15568 only send their GodWeapon requests.
    /// </summary>
    [Cmd(15564, typeof(GodWeaponInfoResp), typeof(GodWeaponInfoReq), "神威请求")]
    class GodWeaponInfoRespCommand : Command
    {
    }

    [Cmd(15565, typeof(NotExistResponse), typeof(GodWeaponActReq), "请求激活或升级神威")]
    class GodWeaponActReqCommand : Command
    {
    }

    [Cmd(15566, typeof(NotExistResponse), typeof(GodWeaponUpReq), "请求升级神威")]
    class GodWeaponUpReqCommand : Command
    {
    }

    [Cmd(15567, typeof(NotExistResponse), typeof(GodWeaponPracReq), "请求神威修炼")]
    class GodWeaponPracReqCommand : Command
    {
    }

    [Cmd(15568, typeof(NotExistResponse), typeof(GodWeaponSaveReq), "请求保存神威修炼在附身")]
    class GodWeaponSaveReqCommand : Command
    {
    }

    [Cmd(15569, typeof(GodWeaponPracInfoResp), typeof(GodWeaponPracInfoReq), "请求神威練_玩家")]
    class GodWeaponPracInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 15570, 15573 and 15575 send and read. 15574 only reads EquipReplaceRenewResp, and 15576 only
    /// sends EquipSpecialEffectRandomReq.
    /// </summary>
    [Cmd(15570, typeof(EquipStrengthenExtendResp), typeof(EquipStrengthenExtendReq), "继承强化信息")]
    class EquipStrengthenExtendRespCommand : Command
    {
    }

    [Cmd(15573, typeof(EquipReplaceResp), typeof(EquipReplaceReq), "换装")]
    class EquipReplaceRespCommand : Command
    {
    }

    [Cmd(15574, typeof(EquipReplaceRenewResp), typeof(NotExistRequest), "换装续费")]
    class EquipReplaceRenewRespCommand : Command
    {
    }

    [Cmd(15575, typeof(EquipAttrExtendResp), typeof(EquipAttrExtendReq), "继承词条")]
    class EquipAttrExtendRespCommand : Command
    {
    }

    [Cmd(15576, typeof(NotExistResponse), typeof(EquipSpecialEffectRandomReq), "请求特效重铸")]
    class EquipSpecialEffectRandomReqCommand : Command
    {
    }

    /// <summary>
    /// 15600 only sends BuyGoodsReq. 15700 reads GoodsGetGuildMedalResp with EmptyRequest, and
    /// 15701 pairs the medal upgrade types.
    /// </summary>
    [Cmd(15600, typeof(NotExistResponse), typeof(BuyGoodsReq), "物品购买请求")]
    class BuyGoodsReqCommand : Command
    {
    }

    [Cmd(15700, typeof(GoodsGetGuildMedalResp), typeof(EmptyRequest), "获取公会勋章")]
    class GoodsGetGuildMedalRespCommand : Command
    {
    }

    [Cmd(15701, typeof(GoodsMedalUpgradeResp), typeof(GoodsMedalUpgradeReq), "公会勋章的升级")]
    class GoodsMedalUpgradeRespCommand : Command
    {
    }

    /// <summary>
    /// 15800 only sends GoodsDecomposeReq. 15805 gives both GoodsGradualeGoodsResp and
    /// GoodsGradualeGoodsReq, and its class takes the request's name.
    /// </summary>
    [Cmd(15800, typeof(NotExistResponse), typeof(GoodsDecomposeReq), "物品分解请求")]
    class GoodsDecomposeReqCommand : Command
    {
    }

    [Cmd(15805, typeof(GoodsGradualeGoodsResp), typeof(GoodsGradualeGoodsReq), "装备续炼")]
    class GoodsGradualeGoodsReqCommand : Command
    {
    }

    /// <summary>
    /// The gemstone codes 15808, 15809 and 15812 only send. 15811 only reads GemstoneInfoResp.
    /// </summary>
    [Cmd(15808, typeof(NotExistResponse), typeof(MosaicGemstoneReq), "镶嵌宝石")]
    class MosaicGemstoneReqCommand : Command
    {
    }

    [Cmd(15809, typeof(NotExistResponse), typeof(TearDownGemstoneReq), "拆卸宝石")]
    class TearDownGemstoneReqCommand : Command
    {
    }

    [Cmd(15811, typeof(GemstoneInfoResp), typeof(NotExistRequest), "宝石信息")]
    class GemstoneInfoRespCommand : Command
    {
    }

    [Cmd(15812, typeof(NotExistResponse), typeof(LevelUpGemstoneReq), "宝石升级")]
    class LevelUpGemstoneReqCommand : Command
    {
    }

    /// <summary>
    /// 15900 only sends GoodsAddTestReq, and no reply type is registered under it.
    /// </summary>
    [Cmd(15900, typeof(NotExistResponse), typeof(GoodsAddTestReq), "添加测试数据")]
    class GoodsAddTestReqCommand : Command
    {
    }

    /// <summary>
    /// 20001 to 20031 all only read: each gives an activity reply type with NotExistRequest.
    /// </summary>
    [Cmd(20001, typeof(ActiveOpenServerDataUpdateResp), typeof(NotExistRequest), "开服活动完成度的数据更新")]
    class ActiveOpenServerDataUpdateRespCommand : Command
    {
    }

    [Cmd(20009, typeof(GetCardInfoResp), typeof(NotExistRequest), "返回抽卡情况")]
    class GetCardInfoRespCommand : Command
    {
    }

    [Cmd(20013, typeof(GetContinueRechargeResp), typeof(NotExistRequest), "领取连充免费奖励")]
    class GetContinueRechargeRespCommand : Command
    {
    }

    [Cmd(20014, typeof(GrowGiftInfoResp), typeof(NotExistRequest), "返回成长礼包信息")]
    class GrowGiftInfoRespCommand : Command
    {
    }

    [Cmd(20016, typeof(AccumulationActivityResp), typeof(NotExistRequest), "响应征途活动")]
    class AccumulationActivityRespCommand : Command
    {
    }

    [Cmd(20024, typeof(CumulativeRechargeConsumeInfoResp), typeof(NotExistRequest), "累计充值消耗活动返回")]
    class CumulativeRechargeConsumeInfoRespCommand : Command
    {
    }

    [Cmd(20025, typeof(ContinueRechargeInfoResp), typeof(NotExistRequest), "连充活动返回")]
    class ContinueRechargeInfoRespCommand : Command
    {
    }

    [Cmd(20030, typeof(SingleChargeActivityInfoResp), typeof(NotExistRequest), "返回单笔充值活动数据")]
    class SingleChargeActivityInfoRespCommand : Command
    {
    }

    [Cmd(20031, typeof(DayChargeActivityInfoResp), typeof(NotExistRequest), "返回每日充值活动数据")]
    class DayChargeActivityInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 20037 to 20040 only read. 20037 and 20038 read different types,
    /// OpenServerInvestGlobalStateResp and OpenServerInvestStateResp.
    /// </summary>
    [Cmd(20037, typeof(OpenServerInvestGlobalStateResp), typeof(NotExistRequest), "返回全局投资状态")]
    class OpenServerInvestGlobalStateRespCommand : Command
    {
    }

    [Cmd(20038, typeof(OpenServerInvestStateResp), typeof(NotExistRequest), "返回全局状态")]
    class OpenServerInvestStateRespCommand : Command
    {
    }

    [Cmd(20039, typeof(OpenServerInvestRankResp), typeof(NotExistRequest), "返回排行榜信息")]
    class OpenServerInvestRankRespCommand : Command
    {
    }

    [Cmd(20040, typeof(GuildPkActivityInfoResp), typeof(NotExistRequest), "返回公会某项活动状态")]
    class GuildPkActivityInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 20042 only sends TeamworkRewardReq. 20043 and 20045 read guild rank replies with
    /// EmptyRequest.
    /// </summary>
    [Cmd(20042, typeof(NotExistResponse), typeof(TeamworkRewardReq), "组队活动奖励")]
    class TeamworkRewardReqCommand : Command
    {
    }

    [Cmd(20043, typeof(TimeActivityGuildRankInfoResp), typeof(EmptyRequest), "限时活动公会排名信息")]
    class TimeActivityGuildRankInfoRespCommand : Command
    {
    }

    [Cmd(20045, typeof(TimeActivityGuildPowerRankInfoResp), typeof(EmptyRequest), "限时活动公会战力排名信息")]
    class TimeActivityGuildPowerRankInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 20046 only reads MergeExpStateResp.
    /// </summary>
    [Cmd(20046, typeof(MergeExpStateResp), typeof(NotExistRequest), "发送合服效果状态")]
    class MergeExpStateRespCommand : Command
    {
    }

    /// <summary>
    /// 20047 to 20049 share one description string. 20047 sends RedEnvelopeReq, while 20048 and
    /// 20049 read RedEnvelopeInfoResp and RedEnvelopeResultResp.
    /// </summary>
    [Cmd(20047, typeof(NotExistResponse), typeof(RedEnvelopeReq), "领取红包")]
    class RedEnvelopeReqCommand : Command
    {
    }

    [Cmd(20048, typeof(RedEnvelopeInfoResp), typeof(NotExistRequest), "领取红包")]
    class RedEnvelopeInfoRespCommand : Command
    {
    }

    [Cmd(20049, typeof(RedEnvelopeResultResp), typeof(NotExistRequest), "领取红包")]
    class RedEnvelopeResultRespCommand : Command
    {
    }

    /// <summary>
    /// 20050 only reads BreakEggTimesResp. 20051 and 20052 pair their request and reply types.
    /// </summary>
    [Cmd(20050, typeof(BreakEggTimesResp), typeof(NotExistRequest), "砸金蛋剩余次数")]
    class BreakEggTimesRespCommand : Command
    {
    }

    [Cmd(20051, typeof(BreakEggResp), typeof(BreakEggReq), "金蛋砸")]
    class BreakEggRespCommand : Command
    {
    }

    [Cmd(20052, typeof(GetRankInfoResp), typeof(GetRankInfoReq), "排行榜信息")]
    class GetRankInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 20053 and 20054 only send their People requests, and 20055 only reads PeopleBuyInfoResp.
    /// </summary>
    [Cmd(20053, typeof(NotExistResponse), typeof(PeopleBuyReq), "人气兑换")]
    class PeopleBuyReqCommand : Command
    {
    }

    [Cmd(20054, typeof(NotExistResponse), typeof(PeopleExchangeReq), "人气值兑换道具")]
    class PeopleExchangeReqCommand : Command
    {
    }

    [Cmd(20055, typeof(PeopleBuyInfoResp), typeof(NotExistRequest), "抽取人气值")]
    class PeopleBuyInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 20056 has no named types and is a Code class. 20057 only sends OneArmBanditRewardReq, while
    /// 20058 and 20059 only read.
    /// </summary>
    [Cmd(20056, typeof(NotExistResponse), typeof(EmptyRequest), "摇一摇转动摇杆")]
    class Code20056Command : Command
    {
    }

    [Cmd(20057, typeof(NotExistResponse), typeof(OneArmBanditRewardReq), "摇一摇中奖领奖")]
    class OneArmBanditRewardReqCommand : Command
    {
    }

    [Cmd(20058, typeof(OneArmBanditStateResp), typeof(NotExistRequest), "一元夺宝状态")]
    class OneArmBanditStateRespCommand : Command
    {
    }

    [Cmd(20059, typeof(OneArmBanditHistoryResp), typeof(NotExistRequest), "一元夺宝中奖名单")]
    class OneArmBanditHistoryRespCommand : Command
    {
    }

    /// <summary>
    /// 20060, 20062 and 20064 only send, while 20061 and 20063 only read.
    /// </summary>
    [Cmd(20060, typeof(NotExistResponse), typeof(ActiveActivityReq), "激活活动")]
    class ActiveActivityReqCommand : Command
    {
    }

    [Cmd(20061, typeof(FundDayRechargeResp), typeof(NotExistRequest), "基金投资充值天数返回")]
    class FundDayRechargeRespCommand : Command
    {
    }

    [Cmd(20062, typeof(NotExistResponse), typeof(OneArmBanditMountFashionRideReq), "临时坐骑外观")]
    class OneArmBanditMountFashionRideReqCommand : Command
    {
    }

    [Cmd(20063, typeof(OneArmBanditExchangeInfoResp), typeof(NotExistRequest), "临时物品兑换玩家已兑换的数量")]
    class OneArmBanditExchangeInfoRespCommand : Command
    {
    }

    [Cmd(20064, typeof(NotExistResponse), typeof(OneArmBanditExchangeReq), "临时物品兑换")]
    class OneArmBanditExchangeReqCommand : Command
    {
    }

    /// <summary>
    /// 20065 and 20068 only send, and 20066 and 20067 only read. 20069 and 20070 both only read,
    /// even though 20069's reply type is LvBuyResp.
    /// </summary>
    [Cmd(20065, typeof(NotExistResponse), typeof(LuckDrawActivityReq), "抽奖请求")]
    class LuckDrawActivityReqCommand : Command
    {
    }

    [Cmd(20066, typeof(LuckDrawActivityInfoResp), typeof(NotExistRequest), "返回抽奖活动次数")]
    class LuckDrawActivityInfoRespCommand : Command
    {
    }

    [Cmd(20067, typeof(FirstRechargeGiftStateResp), typeof(NotExistRequest), "首充礼包领取状态返回")]
    class FirstRechargeGiftStateRespCommand : Command
    {
    }

    [Cmd(20068, typeof(NotExistResponse), typeof(GetFirstRechargeGiftReq), "领取首充礼包")]
    class GetFirstRechargeGiftReqCommand : Command
    {
    }

    [Cmd(20069, typeof(LvBuyResp), typeof(NotExistRequest), "等级购买福利请求")]
    class LvBuyRespCommand : Command
    {
    }

    [Cmd(20070, typeof(LvBuyInfoResp), typeof(NotExistRequest), "等级购买信息")]
    class LvBuyInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 20071 and 20074 share a description string, as do 20072 with 20075, and 20073 with 20076 and
    /// 20077. The WheelGoldRecharge and WheelGoldBuy type names are what separate them. 20071 and
    /// 20074 only read, and the rest send and read.
    /// </summary>
    [Cmd(20071, typeof(WheelGoldRechargeInfoResp), typeof(NotExistRequest), "充值转盘")]
    class WheelGoldRechargeInfoRespCommand : Command
    {
    }

    [Cmd(20072, typeof(WheelGoldRechargePlayResp), typeof(WheelGoldRechargePlayReq), "摇动大转盘请求")]
    class WheelGoldRechargePlayRespCommand : Command
    {
    }

    [Cmd(20073, typeof(WheelGoldRechargeRewardResp), typeof(WheelGoldRechargeRewardReq), "领取大转盘奖励")]
    class WheelGoldRechargeRewardRespCommand : Command
    {
    }

    [Cmd(20074, typeof(WheelGoldBuyInfoResp), typeof(NotExistRequest), "充值转盘")]
    class WheelGoldBuyInfoRespCommand : Command
    {
    }

    [Cmd(20075, typeof(WheelGoldBuyPlayResp), typeof(WheelGoldBuyPlayReq), "摇动大转盘请求")]
    class WheelGoldBuyPlayRespCommand : Command
    {
    }

    [Cmd(20076, typeof(WheelGoldBuyRewardResp), typeof(WheelGoldBuyRewardReq), "领取大转盘奖励")]
    class WheelGoldBuyRewardRespCommand : Command
    {
    }

    [Cmd(20077, typeof(WheelGoldRechargeBestResp), typeof(WheelGoldRechargeBestReq), "领取大转盘奖励")]
    class WheelGoldRechargeBestRespCommand : Command
    {
    }

    /// <summary>
    /// 20078's reply type CumulativeDayRechargeResp and request type
    /// GetDailyCumulativeRechargeRewardReq do not share a stem, so search by either name when
    /// tracing this code.
    /// </summary>
    [Cmd(20078, typeof(CumulativeDayRechargeResp), typeof(GetDailyCumulativeRechargeRewardReq), "领取每日累充奖励")]
    class CumulativeDayRechargeRespCommand : Command
    {
    }

    /// <summary>
    /// Of the 21000 to 21006 group, 21000, 21001, 21004 and 21005 only send. 21002 and 21003 only
    /// read, and 21006 sends and reads.
    /// </summary>
    [Cmd(21000, typeof(NotExistResponse), typeof(StartEscortReq), "开始马车护送")]
    class StartEscortReqCommand : Command
    {
    }

    [Cmd(21001, typeof(NotExistResponse), typeof(CommitEscortReq), "提交马车护送")]
    class CommitEscortReqCommand : Command
    {
    }

    [Cmd(21002, typeof(PlayerCargosResp), typeof(NotExistRequest), "玩家马车数量")]
    class PlayerCargosRespCommand : Command
    {
    }

    [Cmd(21003, typeof(PlayerDailyEscortsResp), typeof(NotExistRequest), "玩家每日押镖")]
    class PlayerDailyEscortsRespCommand : Command
    {
    }

    [Cmd(21004, typeof(NotExistResponse), typeof(OpenDailyEscortReq), "开始押镖")]
    class OpenDailyEscortReqCommand : Command
    {
    }

    [Cmd(21005, typeof(NotExistResponse), typeof(StartDailyEscortReq), "提交押镖")]
    class StartDailyEscortReqCommand : Command
    {
    }

    [Cmd(21006, typeof(RefreshDailyEscortResp), typeof(RefreshDailyEscortReq), "刷新押镖")]
    class RefreshDailyEscortRespCommand : Command
    {
    }

    /// <summary>
    /// FashionProxy sends FashionActiveReq, FashionInfoReq, DressFashionReq and FashionHiddenReq
    /// bodies, which register here under 23001 to 23004. Only 23002 and 23004 give a reply type,
    /// matching the two replies FashionMediator handles.
    /// </summary>
    [Cmd(23001, typeof(NotExistResponse), typeof(FashionActiveReq), "时装激活")]
    class FashionActiveReqCommand : Command
    {
    }

    [Cmd(23002, typeof(FashionInfoResp), typeof(FashionInfoReq), "时装信息")]
    class FashionInfoRespCommand : Command
    {
    }

    [Cmd(23003, typeof(NotExistResponse), typeof(DressFashionReq), "时装穿戴")]
    class DressFashionReqCommand : Command
    {
    }

    [Cmd(23004, typeof(FashionHiddenResp), typeof(FashionHiddenReq), "请求隐藏时装")]
    class FashionHiddenRespCommand : Command
    {
    }

    /// <summary>
    /// 25001 only reads. 25002 pairs RaiseStarReq with RaiseStarResp. 25003 reads
    /// ActiveCombinationResp with NotExistRequest, so ActiveCombinationReq is not named here. 25004
    /// only sends GoodsChangeReq.
    /// </summary>
    [Cmd(25001, typeof(GetAllPlayerCardInfoResp), typeof(NotExistRequest), "请求获取所有玩家卡牌信息")]
    class GetAllPlayerCardInfoRespCommand : Command
    {
    }

    [Cmd(25002, typeof(RaiseStarResp), typeof(RaiseStarReq), "请求提升卡牌星级")]
    class RaiseStarRespCommand : Command
    {
    }

    [Cmd(25003, typeof(ActiveCombinationResp), typeof(NotExistRequest), "请求激活卡牌组合")]
    class ActiveCombinationRespCommand : Command
    {
    }

    [Cmd(25004, typeof(NotExistResponse), typeof(GoodsChangeReq), "请求有卡牌物品变化")]
    class GoodsChangeReqCommand : Command
    {
    }

    /// <summary>
    /// 26000 and 26010 send and read. 26002 sends MountUpDownWillingReq and reads MountUpDownResp,
    /// while 26003 and 26004 only send. 26006 sends MountSkillPracticeReq, reads
    /// QueryMountSkillResp, and takes the request's name for its class.
    /// </summary>
    [Cmd(26000, typeof(MountGetResp), typeof(MountGetReq), "请求获取坐骑信息")]
    class MountGetRespCommand : Command
    {
    }

    [Cmd(26002, typeof(MountUpDownResp), typeof(MountUpDownWillingReq), "请求上下坐骑虚拟坐骑")]
    class MountUpDownRespCommand : Command
    {
    }

    [Cmd(26003, typeof(NotExistResponse), typeof(MountUpDownRealReq), "请求上下坐骑真实坐骑")]
    class MountUpDownRealReqCommand : Command
    {
    }

    [Cmd(26004, typeof(NotExistResponse), typeof(MountPracticeReq), "请求坐骑修炼")]
    class MountPracticeReqCommand : Command
    {
    }

    [Cmd(26006, typeof(QueryMountSkillResp), typeof(MountSkillPracticeReq), "请求坐骑技能修炼")]
    class MountSkillPracticeReqCommand : Command
    {
    }

    [Cmd(26010, typeof(MountSoulPracticeResp), typeof(MountSoulPracticeReq), "请求坐骑器灵获得")]
    class MountSoulPracticeRespCommand : Command
    {
    }

    // The mount equipment's put-on and take-off that NewMountEquipProxy sends have no code of their own in the source: 26011
    // and 26012, free codes between the soul's 26010 and the activity's 26013, are the stand-in's; the change comes back as 15145.
    [Cmd(26011, typeof(NotExistResponse), typeof(MountPutOnEquipReq), "坐骑装备穿戴")]
    class MountPutOnEquipReqCommand : Command
    {
    }

    [Cmd(26012, typeof(NotExistResponse), typeof(MountTakeOffEquipReq), "坐骑装备卸下")]
    class MountTakeOffEquipReqCommand : Command
    {
    }

    /// <summary>
    /// 26013 and 26016 send reward requests, and 26014 and 26015 read activity info replies. 26016
    /// is declared before 26014 and 26015, so the file order is not numeric here.
    /// </summary>
    [Cmd(26013, typeof(NotExistResponse), typeof(MountActivityRewardReq), "请求领取奇骑活动奖励")]
    class MountActivityRewardReqCommand : Command
    {
    }

    [Cmd(26016, typeof(NotExistResponse), typeof(GemstoneActivityRewardReq), "请求领取宝石活动奖励")]
    class GemstoneActivityRewardReqCommand : Command
    {
    }

    [Cmd(26014, typeof(MountActivityInfoResp), typeof(NotExistRequest), "请求奇骑炎污活动信息返回")]
    class MountActivityInfoRespCommand : Command
    {
    }

    [Cmd(26015, typeof(GemstoneActivityInfoResp), typeof(NotExistRequest), "请求宝石活动信息")]
    class GemstoneActivityInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 26017, 26020 and 26021 only read their activity info replies.
    /// </summary>
    [Cmd(26017, typeof(KillBossActivityInfoResp), typeof(NotExistRequest), "下发击杀boss活动信息")]
    class KillBossActivityInfoRespCommand : Command
    {
    }

    [Cmd(26020, typeof(WingActInfoResp), typeof(NotExistRequest), "请求器灵活动信息")]
    class WingActInfoRespCommand : Command
    {
    }

    [Cmd(26021, typeof(KillSpecialBossActivityInfoResp), typeof(NotExistRequest), "请求特殊boss活动奖励")]
    class KillSpecialBossActivityInfoRespCommand : Command
    {
    }

    /// <summary>
    /// 26022 to 26025 only send. 26024 and 26025 carry the same description string as 26023 while
    /// sending MountUpstageReq and MountFashionUplvReq.
    /// </summary>
    [Cmd(26022, typeof(NotExistResponse), typeof(MountChangeFashionReq), "请求变更坐骑时装")]
    class MountChangeFashionReqCommand : Command
    {
    }

    [Cmd(26023, typeof(NotExistResponse), typeof(MountActiveFashionReq), "激活坐骑时装")]
    class MountActiveFashionReqCommand : Command
    {
    }

    [Cmd(26024, typeof(NotExistResponse), typeof(MountUpstageReq), "激活坐骑时装")]
    class MountUpstageReqCommand : Command
    {
    }

    [Cmd(26025, typeof(NotExistResponse), typeof(MountFashionUplvReq), "激活坐骑时装")]
    class MountFashionUplvReqCommand : Command
    {
    }

    /// <summary>
    /// 27001 to 27004 only send. 27005 sends WingFashionUplvReq, reads WingFashionUplvResp, and
    /// takes the request's name for its class. 27000 sits at the end of the namespace.
    /// </summary>
    [Cmd(27001, typeof(NotExistResponse), typeof(WingPracticeReq), "翅膀修炼")]
    class WingPracticeReqCommand : Command
    {
    }

    [Cmd(27002, typeof(NotExistResponse), typeof(WingChangeFashionReq), "请求变更翅膀时装")]
    class WingChangeFashionReqCommand : Command
    {
    }

    [Cmd(27003, typeof(NotExistResponse), typeof(WingActiveFashionReq), "请求激活翅膀时装")]
    class WingActiveFashionReqCommand : Command
    {
    }

    [Cmd(27004, typeof(NotExistResponse), typeof(WingUpstageReq), "请求翅膀升阶")]
    class WingUpstageReqCommand : Command
    {
    }

    [Cmd(27005, typeof(WingFashionUplvResp), typeof(WingFashionUplvReq), "请求翅膀时装升阶")]
    class WingFashionUplvReqCommand : Command
    {
    }

    /// <summary>
    /// 31001 only reads PanelOpenResp, and 31002 only sends PanelButtonPushReq.
    /// </summary>
    [Cmd(31001, typeof(PanelOpenResp), typeof(NotExistRequest), "面板上传开-true 关-false")]
    class PanelOpenRespCommand : Command
    {
    }

    [Cmd(31002, typeof(NotExistResponse), typeof(PanelButtonPushReq), "专用面板点击之后服务端记录事件")]
    class PanelButtonPushReqCommand : Command
    {
    }

    /// <summary>
    /// 32001 pairs the dungeon enter types. 32002, 32004 and 32011 read their replies with
    /// EmptyRequest. 32003 only sends EnterNextChonglouReq, 32012 has no named types and is a Code
    /// class, and 32015 sends and reads.
    /// </summary>
    [Cmd(32001, typeof(DungeonEnterResp), typeof(DungeonEnterReq), "进入副本")]
    class DungeonEnterRespCommand : Command
    {
    }

    [Cmd(32002, typeof(DungeonLeaveResp), typeof(EmptyRequest), "退出副本")]
    class DungeonLeaveRespCommand : Command
    {
    }

    [Cmd(32003, typeof(NotExistResponse), typeof(EnterNextChonglouReq), "进入下一层")]
    class EnterNextChonglouReqCommand : Command
    {
    }

    [Cmd(32004, typeof(DungeonInfoResp), typeof(EmptyRequest), "副本信息")]
    class DungeonInfoRespCommand : Command
    {
    }

    [Cmd(32011, typeof(DungeonChonglouStateResp), typeof(EmptyRequest), "重楼重置")]
    class DungeonChonglouStateRespCommand : Command
    {
    }

    [Cmd(32012, typeof(NotExistResponse), typeof(EmptyRequest), "重楼一键通关")]
    class Code32012Command : Command
    {
    }

    [Cmd(32015, typeof(DungeonMainLineOneKeyResp), typeof(DungeonMainLineOneKeyReq), "主线副本一键挂机")]
    class DungeonMainLineOneKeyRespCommand : Command
    {
    }

    // The chapter's outdoor line change that DungeonsProxy.DungonTrans sends has no code of its own in the source: 32019, the
    // free code before the boss transfer's 32020, is the stand-in's.
    [Cmd(32019, typeof(NotExistResponse), typeof(DungeonMainLineTransferReq), "章节传送")]
    class DungeonMainLineTransferReqCommand : Command
    {
    }

    /// <summary>
    /// 32020 sends DungeonMainLineTransferBossReq, reads OutdoorLineInfoResp, and takes the reply's
    /// name for its class. 32021 has no named types, and 32025 sends and reads the
    /// DungeonMainLineLayer types.
    /// </summary>
    [Cmd(32020, typeof(OutdoorLineInfoResp), typeof(DungeonMainLineTransferBossReq), "挑战boss")]
    class OutdoorLineInfoRespCommand : Command
    {
    }

    [Cmd(32021, typeof(NotExistResponse), typeof(EmptyRequest), "挑战退出")]
    class Code32021Command : Command
    {
    }

    [Cmd(32025, typeof(DungeonMainLineLayerResp), typeof(DungeonMainLineLayerReq), "挑战指定层数")]
    class DungeonMainLineLayerRespCommand : Command
    {
    }

    /// <summary>
    /// 13106, 13107, 13340, 13382 and 27000 sit after the 32xxx entries, outside numeric order, and
    /// their numbers appear nowhere else in the file. 13106 and 13107 only read title replies.
    /// </summary>
    [Cmd(13106, typeof(TitleInfoResp), typeof(NotExistRequest), "称号信息下发")]
    class TitleInfoRespCommand : Command
    {
    }

    [Cmd(13107, typeof(TitleProcessResp), typeof(NotExistRequest), "称号进度下发")]
    class TitleProcessRespCommand : Command
    {
    }

    /// <summary>
    /// 13340 and 13382 only send, while 27000 below pairs WingGetReq with WingGetResp.
    /// </summary>
    [Cmd(13340, typeof(NotExistResponse), typeof(GetAchievementRewardReq), "领取成就勋章")]
    class GetAchievementRewardReqCommand : Command
    {
    }

    [Cmd(13382, typeof(NotExistResponse), typeof(StartFindTreasureReq), "开始寻宝")]
    class StartFindTreasureReqCommand : Command
    {
    }

    [Cmd(27000, typeof(WingGetResp), typeof(WingGetReq), "请求获取翅膀信息")]
    class WingGetRespCommand : Command
    {
    }
}
