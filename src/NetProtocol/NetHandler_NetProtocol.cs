using UnityEngine;
using PrireLin.Net.Protocol;

namespace NetProtocol
{
    // 平台注册
    [Cmd(10012, typeof(CenterAccountRegisterResp), typeof(CenterAccountRegisterReq), "平台注册")]
    class CenterAccountRegisterRespCommand : Command
    {
    }

    // 平台公告
    [Cmd(10013, typeof(PlatformGreetingResp), typeof(PlatformGreetingReq), "平台公告")]
    class PlatformGreetingRespCommand : Command
    {
    }

    // 服务器列表
    [Cmd(10030, typeof(ServerListResp), typeof(ServerListReq), "服务器列表")]
    class ServerListRespCommand : Command
    {
    }

    // 服务器列表
    [Cmd(10031, typeof(PageServerListResp), typeof(PageServerListReq), "服务器列表")]
    class PageServerListRespCommand : Command
    {
    }

    // 全部服务器列表
    [Cmd(10032, typeof(AreaServerListResp), typeof(AreaServerListReq), "全部服务器列表")]
    class AreaServerListRespCommand : Command
    {
    }

    // 账号下线
    [Cmd(10020, typeof(AccountLogoutResp), typeof(NotExistRequest), "账号下线")]
    class AccountLogoutRespCommand : Command
    {
    }

    // 账号服超时
    [Cmd(10021, typeof(ServerTimeoutResp), typeof(NotExistRequest), "账号服超时")]
    class ServerTimeoutRespCommand : Command
    {
    }

    // 跨服战报名
    [Cmd(11002, typeof(CrossFightRegisterResp), typeof(CrossFightRegisterReq), "跨服战报名")]
    class CrossFightRegisterRespCommand : Command
    {
    }

    // 进入跨服战
    [Cmd(11003, typeof(NotExistResponse), typeof(EmptyRequest), "进入跨服战")]
    class CrossFightEnterReqCommand : Command
    {
    }

    // 退出跨服战
    [Cmd(11004, typeof(NotExistResponse), typeof(EmptyRequest), "退出跨服战")]
    class CrossFightQuitReqCommand : Command
    {
    }

    // 交矿
    [Cmd(11008, typeof(NotExistResponse), typeof(EmptyRequest), "交矿")]
    class CrossFightMineHandReqCommand : Command
    {
    }

    // 跨服战状态
    [Cmd(11000, typeof(CrossFightStateResp), typeof(NotExistRequest), "跨服战状态")]
    class CrossFightStateRespCommand : Command
    {
    }

    // 跨服战报名CD
    [Cmd(11001, typeof(CorssFightRegisterCdResp), typeof(NotExistRequest), "跨服战报名CD")]
    class CorssFightRegisterCdRespCommand : Command
    {
    }

    // 战场状态
    [Cmd(11005, typeof(CrossFightSceneStateResp), typeof(NotExistRequest), "战场状态")]
    class CrossFightSceneStateRespCommand : Command
    {
    }

    // 双方总荣誉值
    [Cmd(11006, typeof(CrossFightSceneHonorResp), typeof(NotExistRequest), "双方总荣誉值")]
    class CrossFightSceneHonorRespCommand : Command
    {
    }

    // 我的战场信息
    [Cmd(11007, typeof(CrossFightMyInfoResp), typeof(NotExistRequest), "我的战场信息")]
    class CrossFightMyInfoRespCommand : Command
    {
    }

    // 战场结算
    [Cmd(11009, typeof(CrossFightResultResp), typeof(NotExistRequest), "战场结算")]
    class CrossFightResultRespCommand : Command
    {
    }

    // 场景周围信息响应
    [Cmd(12000, typeof(MapViewResp), typeof(EmptyRequest), "场景周围信息响应")]
    class MapViewRespCommand : Command
    {
    }

    // 进入场景
    [Cmd(12001, typeof(MapEnterResp), typeof(MapEnterReq), "进入场景")]
    class MapEnterRespCommand : Command
    {
    }

    // 响应人物移动同步
    [Cmd(12002, typeof(MapPlayerMoveResp), typeof(MapPlayerMoveReq), "响应人物移动同步")]
    class MapPlayerMoveRespCommand : Command
    {
    }

    // 进入黄金矿工
    [Cmd(12006, typeof(NotExistResponse), typeof(EmptyRequest), "进入黄金矿工")]
    class GoldenMineEnterReqCommand : Command
    {
    }

    // 进入PK之王
    [Cmd(12007, typeof(NotExistResponse), typeof(EmptyRequest), "进入PK之王")]
    class PkMapEnterReqCommand : Command
    {
    }

    // 阵营/帮派援助
    [Cmd(12014, typeof(NotExistResponse), typeof(SupportAllyReq), "阵营/帮派援助")]
    class SupportAllyReqCommand : Command
    {
    }

    // 组队掉落随机
    [Cmd(12016, typeof(NotExistResponse), typeof(TeamDropRandomReq), "组队掉落随机")]
    class TeamDropRandomReqCommand : Command
    {
    }

    // 宠物移动
    [Cmd(12303, typeof(MapPetWalkResp), typeof(MapPetWalkReq), "宠物移动")]
    class MapPetWalkRespCommand : Command
    {
    }

    // 拾取场景物品
    [Cmd(12105, typeof(MapPickupGoodsResp), typeof(MapPickupGoodsReq), "拾取场景物品")]
    class MapPickupGoodsRespCommand : Command
    {
    }

    // NPC信息同步
    [Cmd(12501, typeof(MapNpcSynResp), typeof(MapNpcTransferReq), "NPC信息同步")]
    class MapNpcSynRespCommand : Command
    {
    }

    // 进入怪物攻城
    [Cmd(12510, typeof(NotExistResponse), typeof(EmptyRequest), "进入怪物攻城")]
    class GotoAttackOnMonReqCommand : Command
    {
    }

    //精英BOSS统计
    [Cmd(12602, typeof(MapBossCountResp), typeof(MapBossCountReq), "精英BOSS计数")]
    class MapBossCountRespCommand : Command
    {
    }

    //野外BOSS计算
    [Cmd(12607, typeof(OutdoorMapBossCountResp), typeof(EmptyRequest), "野外BOSS计数")]
    class OutdoorMapBossCountRespCommand : Command
    {
    }

    // 争抢天降宝箱
    [Cmd(12701, typeof(MapContendChestResp), typeof(MapContendChestReq), "争抢天降宝箱")]
    class MapContendChestRespCommand : Command
    {
    }

    // 取消争抢天降宝箱
    [Cmd(12702, typeof(MapContendChestCancelResp), typeof(MapContendChestCancelReq), "取消争抢天降宝箱")]
    class MapContendChestCancelRespCommand : Command
    {
    }

    // 玩家地图切换
    [Cmd(12802, typeof(ChangeSceneResp), typeof(ChangeSceneReq), "转换场景")]
    class ChangeSceneRespCommand : Command
    {
    }

    // 离开场景
    [Cmd(12803, typeof(NotExistResponse), typeof(EmptyRequest), "离开场景")]
    class LeaveSceneReqCommand : Command
    {
    }

    // 采集结果
    [Cmd(12901, typeof(MapCollectResp), typeof(MapCollectReq), "采集结果")]
    class MapCollectRespCommand : Command
    {
    }

    // 采集终止
    [Cmd(12902, typeof(MapCollectCancelResp), typeof(MapCollectCancelReq), "采集终止")]
    class MapCollectCancelRespCommand : Command
    {
    }

    // 世界BOSS伤害奖励
    [Cmd(12903, typeof(WorldBossDamaRewardResp), typeof(EmptyRequest), "世界BOSS伤害奖励")]
    class WorldBossDamaRewardRespCommand : Command
    {
    }

    // 世界BOSS伤害奖励领取
    [Cmd(12904, typeof(NotExistResponse), typeof(WorldBossDamaGetReq), "世界BOSS伤害奖励领取")]
    class WorldBossDamaGetReqCommand : Command
    {
    }

    // 准备转场
    [Cmd(12003, typeof(MapPlayerChangeSceneResp), typeof(NotExistRequest), "准备转场")]
    class MapPlayerChangeSceneRespCommand : Command
    {
    }

    // 场景对象恢复HP
    [Cmd(12004, typeof(MapObjRegainHpResp), typeof(NotExistRequest), "场景对象恢复HP")]
    class MapObjRegainHpRespCommand : Command
    {
    }

    // 玩家死亡提示
    [Cmd(12005, typeof(MapPlayerDieTipsResp), typeof(NotExistRequest), "玩家死亡提示")]
    class MapPlayerDieTipsRespCommand : Command
    {
    }

    // PK之王状态信息
    [Cmd(12008, typeof(PkSceneStageResp), typeof(NotExistRequest), "PK之王状态信息")]
    class PkSceneStageRespCommand : Command
    {
    }

    // PK之王结算
    [Cmd(12009, typeof(PkSceneRewardResp), typeof(NotExistRequest), "PK之王结算")]
    class PkSceneRewardRespCommand : Command
    {
    }

    // PK之王信息
    [Cmd(12010, typeof(PkScenePlayerResp), typeof(NotExistRequest), "PK之王信息")]
    class PkScenePlayerRespCommand : Command
    {
    }

    // boss之家状态
    [Cmd(12011, typeof(BossHomeStateResp), typeof(NotExistRequest), "boss之家状态")]
    class BossHomeStateRespCommand : Command
    {
    }

    // 阵营/帮派援助
    [Cmd(12013, typeof(AllyBeUnderAttackResp), typeof(NotExistRequest), "阵营/帮派援助")]
    class AllyBeUnderAttackRespCommand : Command
    {
    }

    // 组队掉落
    [Cmd(12015, typeof(TeamDropsResp), typeof(NotExistRequest), "组队掉落")]
    class TeamDropsRespCommand : Command
    {
    }

    // PK之王踢出
    [Cmd(12017, typeof(PkMapKickResp), typeof(NotExistRequest), "PK之王踢出")]
    class PkMapKickRespCommand : Command
    {
    }

    // PK之王个人排行
    [Cmd(12018, typeof(PkSceneMyRewardResp), typeof(NotExistRequest), "PK之王个人排行")]
    class PkSceneMyRewardRespCommand : Command
    {
    }

    // 上次矿刷新位置
    [Cmd(12019, typeof(MineLastRefreshResp), typeof(NotExistRequest), "上次矿刷新位置")]
    class MineLastRefreshRespCommand : Command
    {
    }

    // pk之王排行
    [Cmd(12020, typeof(PkMapRankResp), typeof(NotExistRequest), "pk之王排行")]
    class PkMapRankRespCommand : Command
    {
    }

    // 跨服战排行
    [Cmd(12021, typeof(CrossFightRankResp), typeof(NotExistRequest), "跨服战排行")]
    class CrossFightRankRespCommand : Command
    {
    }

    // 玩家同步
    [Cmd(12101, typeof(MapPlayerSynResp), typeof(NotExistRequest), "玩家同步")]
    class MapPlayerSynRespCommand : Command
    {
    }

    // 怪物同步
    [Cmd(12102, typeof(MapMonsterSynResp), typeof(NotExistRequest), "怪物同步")]
    class MapMonsterSynRespCommand : Command
    {
    }

    // 地表buffer
    [Cmd(12103, typeof(MapSurfaceBufferResp), typeof(NotExistRequest), "地表buffer")]
    class MapSurfaceBufferRespCommand : Command
    {
    }

    // 地表的物品同步
    [Cmd(12104, typeof(MapGoodSynResp), typeof(NotExistRequest), "地表的物品同步")]
    class MapGoodSynRespCommand : Command
    {
    }

    // 影响人物外观的属性改变
    [Cmd(12106, typeof(MapOutlookChangeResp), typeof(NotExistRequest), "影响人物外观的属性改变")]
    class MapOutlookChangeRespCommand : Command
    {
    }

    // 地表buff消失
    [Cmd(12203, typeof(MapSurfaceBuffMissResp), typeof(NotExistRequest), "地表buff消失")]
    class MapSurfaceBuffMissRespCommand : Command
    {
    }

    // 玩家移动,看到其它玩家移动
    [Cmd(12301, typeof(MapPlayerWalkResp), typeof(NotExistRequest), "玩家移动,看到其它玩家移动")]
    class MapPlayerWalkRespCommand : Command
    {
    }

    // 怪物移动
    [Cmd(12302, typeof(MapMonsterWalkResp), typeof(NotExistRequest), "怪物移动")]
    class MapMonsterWalkRespCommand : Command
    {
    }

    // 广播伤害数值
    [Cmd(12401, typeof(MapBroadcastHurtValueResp), typeof(NotExistRequest), "广播伤害数值")]
    class MapBroadcastHurtValueRespCommand : Command
    {
    }

    // 广播谁使用技能,谁受到伤害
    [Cmd(12402, typeof(MapBroadcastUseSkillResp), typeof(NotExistRequest), "广播谁使用技能,谁受到伤害")]
    class MapBroadcastUseSkillRespCommand : Command
    {
    }

    // 技能产生伤害
    [Cmd(12403, typeof(MapSkillHurtResp), typeof(NotExistRequest), "技能产生伤害")]
    class MapSkillHurtRespCommand : Command
    {
    }

    // 更新场景对象状态
    [Cmd(12404, typeof(MapRefreshObjResp), typeof(NotExistRequest), "更新场景对象状态")]
    class MapRefreshObjRespCommand : Command
    {
    }

    // 是目标后退一定的步数
    [Cmd(12406, typeof(MapSkillEffect12Resp), typeof(NotExistRequest), "是目标后退一定的步数")]
    class MapSkillEffect12RespCommand : Command
    {
    }

    // 瞬移
    [Cmd(12407, typeof(MapSkillEffect13Resp), typeof(NotExistRequest), "瞬移")]
    class MapSkillEffect13RespCommand : Command
    {
    }

    // 破除魔法盾
    [Cmd(12408, typeof(MapSkillEffect15Resp), typeof(NotExistRequest), "破除魔法盾")]
    class MapSkillEffect15RespCommand : Command
    {
    }

    // 麻痹
    [Cmd(12409, typeof(MapSkillEffect16Resp), typeof(NotExistRequest), "麻痹")]
    class MapSkillEffect16RespCommand : Command
    {
    }

    // 隐身
    [Cmd(12410, typeof(MapSkillEffect17Resp), typeof(NotExistRequest), "隐身")]
    class MapSkillEffect17RespCommand : Command
    {
    }

    // 技能产生治疗
    [Cmd(12411, typeof(MapSkillTreatResp), typeof(NotExistRequest), "技能产生治疗")]
    class MapSkillTreatRespCommand : Command
    {
    }

    // 恢复目标当前魔法值
    [Cmd(12412, typeof(MapSkillEffect3Resp), typeof(NotExistRequest), "恢复目标当前魔法值")]
    class MapSkillEffect3RespCommand : Command
    {
    }

    // 召唤
    [Cmd(12413, typeof(MapSkillEffectConjureResp), typeof(NotExistRequest), "召唤")]
    class MapSkillEffectConjureRespCommand : Command
    {
    }

    // 抗拒火环
    [Cmd(12414, typeof(MapSkillEffect19Resp), typeof(NotExistRequest), "抗拒火环")]
    class MapSkillEffect19RespCommand : Command
    {
    }

    // 场景对象加效果
    [Cmd(12420, typeof(MapObjAddEffectResp), typeof(NotExistRequest), "场景对象加效果")]
    class MapObjAddEffectRespCommand : Command
    {
    }

    // 场景对象删效果
    [Cmd(12421, typeof(MapObjDelEffectResp), typeof(NotExistRequest), "场景对象删效果")]
    class MapObjDelEffectRespCommand : Command
    {
    }

    // NPC信息改变
    [Cmd(12500, typeof(MapNpcUpdateResp), typeof(NotExistRequest), "NPC信息改变")]
    class MapNpcUpdateRespCommand : Command
    {
    }

    // 宠物信息同步
    [Cmd(12502, typeof(MapPetSynResp), typeof(NotExistRequest), "宠物信息同步")]
    class MapPetSynRespCommand : Command
    {
    }

    // 旗子的信息同步
    [Cmd(12503, typeof(MapFlagSynResp), typeof(NotExistRequest), "旗子的信息同步")]
    class MapFlagSynRespCommand : Command
    {
    }

    // 旗子的信息改变
    [Cmd(12504, typeof(MapFlagUpdateResp), typeof(NotExistRequest), "旗子的信息改变")]
    class MapFlagUpdateRespCommand : Command
    {
    }

    // 宝箱信息同步
    [Cmd(12505, typeof(MapChestBoxSynResp), typeof(NotExistRequest), "宝箱信息同步")]
    class MapChestBoxSynRespCommand : Command
    {
    }

    // 场景玩家石头数量更新
    [Cmd(12506, typeof(MapPlayerStoneChangeResp), typeof(NotExistRequest), "场景玩家石头数量更新")]
    class MapPlayerStoneChangeRespCommand : Command
    {
    }

    // 场景玩家荣誉数量更新
    [Cmd(12507, typeof(MapPlayerPkHonorChangeResp), typeof(NotExistRequest), "场景玩家荣誉数量更新")]
    class MapPlayerPkHonorChangeRespCommand : Command
    {
    }

    // 场景对象属性改变
    [Cmd(12600, typeof(MapObjAttrChangeInt64Resp), typeof(NotExistRequest), "场景对象属性改变")]
    class MapObjAttrChangeInt64RespCommand : Command
    {
    }

    // 场景对象属性改变
    [Cmd(12601, typeof(MapObjAttrChangeStringResp), typeof(NotExistRequest), "场景对象属性改变")]
    class MapObjAttrChangeStringRespCommand : Command
    {
    }

    // 获得场景上的勋章
    [Cmd(12603, typeof(MapGetHonorResp), typeof(NotExistRequest), "获得场景上的勋章")]
    class MapGetHonorRespCommand : Command
    {
    }

    // boss副本状态
    [Cmd(12604, typeof(BossMapStateResp), typeof(NotExistRequest), "boss副本状态")]
    class BossMapStateRespCommand : Command
    {
    }

    // 怪物攻城状态
    [Cmd(12605, typeof(CampBossStateResp), typeof(NotExistRequest), "怪物攻城状态")]
    class CampBossStateRespCommand : Command
    {
    }

    // 帮会副本开启状态
    [Cmd(12606, typeof(GuildDungeonStateResp), typeof(NotExistRequest), "帮会副本开启状态")]
    class GuildDungeonStateRespCommand : Command
    {
    }

    // 天降宝箱信息
    [Cmd(12700, typeof(MapContendChestInfoResp), typeof(NotExistRequest), "天降宝箱信息")]
    class MapContendChestInfoRespCommand : Command
    {
    }

    // 宝箱消失
    [Cmd(12703, typeof(MapContendChestMissResp), typeof(NotExistRequest), "宝箱消失")]
    class MapContendChestMissRespCommand : Command
    {
    }

    // 宝箱消失
    [Cmd(12704, typeof(MapContendChestGoodsResp), typeof(NotExistRequest), "宝箱消失")]
    class MapContendChestGoodsRespCommand : Command
    {
    }

    // 世界boss开启状态
    [Cmd(12801, typeof(WorldBossOpenStateResp), typeof(NotExistRequest), "世界boss开启状态")]
    class WorldBossOpenStateRespCommand : Command
    {
    }

    // 返回玩家信息
    [Cmd(13001, typeof(PlayerResponsePlayerInfoResp), typeof(EmptyRequest), "返回玩家信息")]
    class PlayerResponsePlayerInfoRespCommand : Command
    {
    }

    // 玩家离线消息
    [Cmd(13002, typeof(PlayerMessageResp), typeof(EmptyRequest), "玩家离线消息")]
    class PlayerMessageRespCommand : Command
    {
    }

    // 人物形象
    [Cmd(13003, typeof(PlayerImageQueryResp), typeof(PlayerImageQueryReq), "人物形象")]
    class PlayerImageQueryRespCommand : Command
    {
    }

    // 获取其它玩家的信息
    [Cmd(13004, typeof(PlayerGetOtherPlayerInfoResp), typeof(PlayerGetOtherPlayerInfoReq), "获取其它玩家的信息")]
    class PlayerGetOtherPlayerInfoRespCommand : Command
    {
    }

    // 模式列表
    [Cmd(13011, typeof(PlayerModeListResp), typeof(EmptyRequest), "模式列表")]
    class PlayerModeListRespCommand : Command
    {
    }

    // 修改 Pk模式
    [Cmd(13012, typeof(PlayerChangeModeResp), typeof(PlayerChangeModeReq), "修改 Pk模式")]
    class PlayerChangeModeRespCommand : Command
    {
    }

    // 玩家队伍信息
    [Cmd(13020, typeof(PlayerTeamInfoResp), typeof(EmptyRequest), "玩家队伍信息")]
    class PlayerTeamInfoRespCommand : Command
    {
    }

    // 随机加入队伍
    [Cmd(13023, typeof(PlayerRandomJoinResp), typeof(EmptyRequest), "随机加入队伍")]
    class PlayerRandomJoinRespCommand : Command
    {
    }

    // 请求创建队伍
    [Cmd(13024, typeof(PlayerCreateTeamResp), typeof(PlayerCreateTeamReq), "请求创建队伍")]
    class PlayerCreateTeamRespCommand : Command
    {
    }

    // 邀请加入队伍
    [Cmd(13025, typeof(PlayerInviteResp), typeof(PlayerInviteReq), "邀请加入队伍")]
    class PlayerInviteRespCommand : Command
    {
    }

    // 回应邀请
    [Cmd(13026, typeof(NotExistResponse), typeof(PlayerRespondInviteReq), "回应邀请")]
    class PlayerRespondInviteReqCommand : Command
    {
    }
}
