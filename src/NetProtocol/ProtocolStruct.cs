/*
 * Declares the data-holder classes of a network message protocol. Each class has only public
 * fields and no methods, so each instance is a mutable set of values that other code fills, reads
 * or copies. Larger records nest smaller ones through fields and arrays: for example,
 * MapPlayerSynResp holds PlayerInfo entries, which in turn hold OutlookPopertyList and EffectInfo
 * arrays. No field has an initializer, so numbers start at zero and strings, arrays and nested
 * objects start as null until something assigns them. PackageType gathers integer constants, and
 * the enums nested in a few classes name values that are stored in byte fields.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using JsonFx.Json;

namespace NetProtocol
{
/// <summary>
/// Both fields are short, so they top out at 32767. Storing a larger count such as 40000 needs a
/// cast, and in an unchecked context that cast wraps it to -25536.
/// </summary>
public class BossHomeTimes{
    public short id;
    public short times;
}
public class BossRelive{
    public int boss;
    public int die;
    public int relive;
}
public class BossTypeNum{
    public int type;
    public short num;
}
/// <summary>
/// The long id has the same type as chest_id in the chest request and response classes below, so a
/// value can be copied between them without a cast.
/// </summary>
public class ChestInfo{
    public long id;
    public short x;
    public short y;
    public long cid;
}
/// <summary>
/// Used as array elements by MonInfo, PetInfo, PlayerInfo and ObjEffectInfo. Its long effect_id
/// matches the long entries of MapObjDelEffectResp.effect_ids.
/// </summary>
public class EffectInfo{
    public long effect_id;
    public long effect_cid;
}
public class EquipInfo{
    public long id;
    public long goods_id;
    public short cell;
}
/// <summary>
/// Keeps a source and a target coordinate pair as shorts for one object. MapSkillEffect19Resp holds
/// a list of these.
/// </summary>
public class ExcludeEffectObj{
    public long obj_id;
    public byte obj_type;
    public short obj_srcx;
    public short obj_srcy;
    public short obj_tarx;
    public short obj_tary;
}
/// <summary>
/// owner_id is an array, so a flag can list zero, one or many owners. It is null until assigned,
/// which is different from an empty array.
/// </summary>
public class FlagInfo{
    public long flag_id;
    public int flag_cfg_id;
    public short pos_x;
    public short pos_y;
    public byte owner_type;
    public long[] owner_id;
}
/// <summary>
/// Holds befor_hp and hurt_value but no field for the result. With befor_hp 500 and hurt_value 120,
/// a reader works out 380 itself, and int subtraction goes below zero when hurt_value exceeds
/// befor_hp.
/// </summary>
public class HurtList12403{
    public byte attack_type;
    public long attack_id;
    public byte type;
    public long hurted_id;
    public byte hurted_type;
    public long skill_id;
    public int hurt_value;
    public int befor_hp;
    public int max_hp;
    public long owner_id;
    public string owner_name;
}
/// <summary>
/// Groups one time value with any number of ids. ResourceGood.owner_id holds an array of these, so
/// each entry there carries its own time.
/// </summary>
public class IdsTime{
    public int time;
    public long[] ids;
}
/// <summary>
/// pos_list reuses MapBuffPos, the same coordinate type that MineLastRefreshResp.pos holds.
/// </summary>
public class MapBuff{
    public int index;
    public int effectid;
    public MapBuffPos[] pos_list;
}
public class MapBuffPos{
    public short pos_x;
    public short pos_y;
}
/// <summary>
/// cur_hp and max_hp are independent ints. The class has no logic, so nothing keeps cur_hp at or
/// below max_hp.
/// </summary>
public class MonInfo{
    public long id;
    public long monster_id;
    public short speed;
    public short dir;
    public short pos_x;
    public short pos_y;
    public int cur_hp;
    public int max_hp;
    public EffectInfo[] effects;
}
public class MountList{
    public long mount_id;
    public long cfg_mount_id;
    public byte status;
    public long fashion_id;
}
public class NpcExtra{
    public long guild_id;
    public string guild_name;
}
/// <summary>
/// extra is an array even though NpcExtra has only one guild id and name. Nothing in the class
/// limits it to a single entry, and it may also be null.
/// </summary>
public class NpcInfo{
    public long npc_id;
    public int npc_doc_id;
    public short pos_x;
    public short pos_y;
    public string name;
    public NpcExtra[] extra;
}
/// <summary>
/// obj_type is a long here, while every other obj_type field in this namespace is a byte. Copying
/// this one into them needs an explicit cast that keeps only the low eight bits.
/// </summary>
public class ObjEffectInfo{
    public long obj_type;
    public long obj_id;
    public EffectInfo[] effect_infos;
}
/// <summary>
/// property_id is a byte (0 to 255). extra_data is an open-ended int array with no fixed length.
/// </summary>
public class OutlookPopertyList{
    public byte property_id;
    public long cfg_id;
    public long fashion_id;
    public int[] extra_data;
}
public class PetInfo{
    public long pet_id;
    public int pet_doc_id;
    public short lv;
    public short speed;
    public short dir;
    public short pos_x;
    public short pos_y;
    public int cur_hp;
    public int max_hp;
    public long owner_id;
    public string owner_name;
    public EffectInfo[] effects;
}
/// <summary>
/// PkKingSimpleRank below holds a subset of these fields with the same types (rank, id, point,
/// name), so it can be filled by copying those four fields.
/// </summary>
public class PkKingRank{
    public short rank;
    public long id;
    public byte sex;
    public short level;
    public int point;
    public int reward;
    public short vip;
    public short card;
    public string name;
}
public class PkKingSimpleRank{
    public short rank;
    public long id;
    public int point;
    public string name;
}
/// <summary>
/// hp/hp_lim and mp/mp_lim are plain int pairs with no enforced ordering. sex is a short here but a
/// byte in PkKingRank and PlayerAllInfo, so copying it from here into those needs a cast.
/// </summary>
public class PlayerInfo{
    public long id;
    public byte type;
    public short pos_x;
    public short pos_y;
    public short dir;
    public short level;
    public short sex;
    public short career;
    public short force;
    public short speed;
    public int team_id;
    public int hp;
    public int hp_lim;
    public int mp;
    public int mp_lim;
    public byte pk_color;
    public byte vip;
    public long guild_id;
    public int server_no;
    public short mine;
    public short pk_honor;
    public string guild_name;
    public string name;
    public OutlookPopertyList[] outlook_property;
    public EffectInfo[] effects;
}
/// <summary>
/// owner_id is an array of IdsTime rather than of bare ids, so each owner group carries its own
/// time value.
/// </summary>
public class ResourceGood{
    public long id;
    public long goods_id;
    public short x;
    public short y;
    public int valid_time;
    public byte owner_type;
    public IdsTime[] owner_id;
}
/// <summary>
/// boss_relive and boss are separate arrays, and nothing ties their lengths or order to each other.
/// </summary>
public class SceneLineBossTypeNum{
    public int scene_id;
    public short line;
    public BossRelive[] boss_relive;
    public BossTypeNum[] boss;
}
/// <summary>
/// MapBroadcastUseSkillResp pairs one User12402 with an array of these targets, so one skill use
/// can list many target positions and ids.
/// </summary>
public class TargetsList12402{
    public short pos_x;
    public short pos_y;
    public byte target_type;
    public long target_id;
}
/// <summary>
/// id is an int, the same type as TeamDropRandomReq.id, so a value can be passed between them
/// without conversion.
/// </summary>
public class TeamDropInfo{
    public int id;
    public int goods_id;
    public int time;
}
public class TreatList12411{
    public byte use_type;
    public long use_id;
    public byte obj_type;
    public long obj_id;
    public long skill_id;
    public int cur_hp;
    public int max_hp;
    public byte treat_type;
    public int treat_value;
}
public class User12402{
    public byte user_type;
    public long user_id;
    public short pos_x;
    public short pos_y;
    public long skill_id;
    public byte obj_type;
    public long obj_id;
}
/// <summary>
/// Same three fields and types as WorldBossDamRewardResp. WorldBossDamaRewardResp holds an array of
/// these.
/// </summary>
public class WbDmaType{
    public byte status;
    public int cfg_dam;
    public int dam;
}
/// <summary>
/// scene_id is an int here but a long in MapEnterResp and MapPlayerChangeSceneResp. An explicit
/// long-to-int cast keeps only the low 32 bits in an unchecked context, so 4294967297 becomes 1.
/// </summary>
public class ChangeSceneReq{
    public int scene_id;
    public short x;
    public short y;
}
/// <summary>
/// Has no fields, so an instance carries no values and only its type sets it apart; the same holds
/// for the other empty classes below.
/// </summary>
public class GoldenMineEnterReq{
}
public class GotoAttackOnMonReq{
}
public class LeaveSceneReq{
}
public class MapBossCountReq{
    public int scene_id;
}
public class MapCollectCancelReq{
    public long collect_id;
}
public class MapCollectReq{
    public long collect_id;
}
public class MapContendChestCancelReq{
    public long chest_id;
}
public class MapContendChestReq{
    public long chest_id;
}
public class MapEnterReq{
    public string device;
}
/// <summary>
/// TransferType is int-backed while transfer_type is a byte. Storing needs
/// (byte)TransferType.TELEPACE, which gives 1. Casting back with (TransferType)transfer_type turns
/// 0 or 2 into unnamed enum values without any error.
/// </summary>
public class MapNpcTransferReq{
    public enum TransferType { TELEPACE = 1 }
    public short transfer_id;
    public byte transfer_type;
    public int param;
}
public class MapPetWalkReq{
    public short dir;
    public byte mode;
    public short pos_x;
    public short pos_y;
}
/// <summary>
/// auto_ids can list several ids at once. MapPickupGoodsResp answers with a status and a long[] of
/// ids of the same element type.
/// </summary>
public class MapPickupGoodsReq{
    public long[] auto_ids;
}
/// <summary>
/// Field names and types match MapPlayerMoveResp exactly. direction is a byte here, whereas
/// MapEnterResp.direction is a short.
/// </summary>
public class MapPlayerMoveReq{
    public byte direction;
    public short pos_x;
    public short pos_y;
    public byte mode;
}
public class MapViewReq{
}
public class OutdoorMapBossCountReq{
}
public class PkMapEnterReq{
}
public class SupportAllyReq{
    public long id;
    public int scene_id;
}
public class TeamDropRandomReq{
    public int id;
}
public class WorldBossDamRewardReq{
}
public class WorldBossDamaGetReq{
    public int cfg;
}
public class WorldBossDamaRewardReq{
}
/// <summary>
/// Same field names and types as SupportAllyResp. id and scene_id also match SupportAllyReq, so
/// they can be passed along without casts.
/// </summary>
public class AllyBeUnderAttackResp{
    public byte type;
    public long id;
    public int scene_id;
    public string name;
}
public class BossHomeStateResp{
    public int time;
    public BossHomeTimes[] times;
}
public class BossMapStateResp{
    public byte state;
}
public class CampBossStateResp{
    public byte state;
}
public class ChangeSceneResp{
    public short x;
    public short y;
}
public class CrossFightRankResp{
    public PkKingSimpleRank[] rank;
}
public class GuildDungeonStateResp{
    public byte state;
}
public class MapBossCountResp{
    public BossTypeNum[] boss;
}
public class MapBroadcastHurtValueResp{
    public long id;
    public int hurt_value;
    public int cur_hp;
    public int max_hp;
}
public class MapBroadcastUseSkillResp{
    public User12402 user;
    public TargetsList12402[] targets;
}
/// <summary>
/// Pairs full records for additions with bare long ids for removals. The flag, goods, monster, npc,
/// pet and player sync classes below share this shape, and either array may be null.
/// </summary>
public class MapChestBoxSynResp{
    public ChestInfo[] chest_box_enter_infos;
    public long[] del_chest_box_ids;
}
public class MapCollectCancelResp{
    public long collect_id;
    public byte reason;
}
public class MapCollectResp{
    public long collect_id;
    public int time;
}
public class MapContendChestCancelResp{
    public long chest_id;
    public byte reason;
}
/// <summary>
/// gnb uses the Gnb class declared further down; C# lets types in one namespace refer to each other
/// in any order.
/// </summary>
public class MapContendChestGoodsResp{
    public long chest_id;
    public Gnb[] gnb;
}
/// <summary>
/// begin_time and end_time are ints with no check that begin precedes end. parm1 and parm2 are
/// untyped int slots.
/// </summary>
public class MapContendChestInfoResp{
    public byte status;
    public int begin_time;
    public int end_time;
    public int parm1;
    public int parm2;
}
public class MapContendChestMissResp{
    public long chest_id;
    public byte reason;
}
public class MapContendChestResp{
    public long chest_id;
    public int cd;
}
public class MapEnterResp{
    public long scene_id;
    public short line;
    public short direction;
    public short pos_x;
    public short pos_y;
}
public class MapFlagSynResp{
    public FlagInfo[] flag_enter_infos;
    public long[] del_flag_ids;
}
/// <summary>
/// Reuses FlagInfo for updates, so each entry in falg_update_infos carries the full set of flag
/// fields, including the owner array.
/// </summary>
public class MapFlagUpdateResp{
    public FlagInfo[] falg_update_infos;
}
public class MapGetHonorResp{
    public short x;
    public short y;
    public int honor;
}
public class MapGoodSynResp{
    public ResourceGood[] add_goods;
    public long[] del_good_ids;
}
public class MapMonsterSynResp{
    public MonInfo[] mon_enter_info;
    public long[] del_mon_ids;
}
/// <summary>
/// Same layout as MapPetWalkResp, with mode and dir as shorts. MapPlayerWalkResp stores mode and
/// dir as bytes, so copying from these needs a narrowing cast.
/// </summary>
public class MapMonsterWalkResp{
    public long monster_id;
    public short mode;
    public short dir;
    public short pos_x;
    public short pos_y;
}
public class MapNpcSynResp{
    public NpcInfo[] npc_enter_infos;
    public long[] del_npc_ids;
}
public class MapNpcUpdateResp{
    public NpcInfo[] npcinfo;
}
public class MapObjAddEffectResp{
    public ObjEffectInfo effects;
}
/// <summary>
/// Shares obj_type, obj_id and change_attr_index with MapObjAttrChangeStringResp. The two differ
/// only in the value field: a long here, a string there.
/// </summary>
public class MapObjAttrChangeInt64Resp{
    public byte obj_type;
    public long obj_id;
    public short change_attr_index;
    public long change_value;
}
public class MapObjAttrChangeStringResp{
    public byte obj_type;
    public long obj_id;
    public short change_attr_index;
    public string change_string;
}
public class MapObjDelEffectResp{
    public byte obj_type;
    public long obj_id;
    public long[] effect_ids;
}
/// <summary>
/// Holds both current and max hp after regain but not the amount regained, unlike
/// MapSkillEffect2Resp, which carries regain_hp.
/// </summary>
public class MapObjRegainHpResp{
    public byte obj_type;
    public long obj_id;
    public int obj_cur_hp;
    public int obj_max_hp;
    public byte from_type;
    public long from_id;
}
public class MapOutlookChangeResp{
    public long player_id;
    public OutlookPopertyList[] outlook_property;
}
public class MapPetSynResp{
    public PetInfo[] pet_enter_infos;
    public long[] del_pet_ids;
}
public class MapPetWalkResp{
    public long pet_id;
    public short mode;
    public short dir;
    public short pos_x;
    public short pos_y;
}
public class MapPickupGoodsResp{
    public byte status;
    public long[] goods_ids;
}
public class MapPlayerCargoChangeResp{
    public long player_id;
    public int[] cargos;
}
public class MapPlayerChangeSceneResp{
    public long scene_id;
    public short x;
    public short y;
    public byte dir;
}
public class MapPlayerDieTipsResp{
    public string killer_name;
}
public class MapPlayerMoveResp{
    public byte direction;
    public short pos_x;
    public short pos_y;
    public byte mode;
}
public class MapPlayerPkHonorChangeResp{
    public long player_id;
    public short number;
}
public class MapPlayerStoneChangeResp{
    public long player_id;
    public short number;
}
public class MapPlayerSynResp{
    public PlayerInfo[] player_enter_infos;
    public long[] del_player_ids;
}
public class MapPlayerWalkResp{
    public long player_id;
    public byte mode;
    public byte dir;
    public short pos_x;
    public short pos_y;
}
/// <summary>
/// behaviour is a byte defaulting to 0, which is not one of the named BEHAVIOURS values 1 to 4.
/// (BEHAVIOURS)behaviour still succeeds for 0, and Enum.IsDefined returns false for it.
/// </summary>
public class MapRefreshObjResp{
    public enum BEHAVIOURS { HOME = 1, SAFE = 2, REBORN_AT_ORIGIN_POSITION = 3, NEAREST_SAFE_POINT = 4 }
    public byte obj_type;
    public long obj_id;
    public short pos_x;
    public short pos_y;
    public int cur_hp;
    public int max_hp;
    public byte status;
    public byte behaviour;
}
/// <summary>
/// Keeps separate source and destination coordinate pairs for both the user and the object, so one
/// record can describe two moves.
/// </summary>
public class MapSkillEffect12Resp{
    public byte user_type;
    public long user_id;
    public short user_src_x;
    public short user_src_y;
    public short user_desc_x;
    public short user_desc_y;
    public byte obj_type;
    public long obj_id;
    public short obj_src_x;
    public short obj_src_y;
    public short obj_desc_x;
    public short obj_desc_y;
}
public class MapSkillEffect13Resp{
    public byte obj_type;
    public long obj_id;
    public short src_x;
    public short src_y;
    public short desc_x;
    public short desc_y;
}
public class MapSkillEffect15Resp{
    public byte obj_type;
    public long obj_id;
    public int effect_id;
}
/// <summary>
/// time is a long here but an int in MapSkillEffect17Resp, so code that treats both alike must
/// widen or cast.
/// </summary>
public class MapSkillEffect16Resp{
    public byte obj_type;
    public long obj_id;
    public long time;
}
public class MapSkillEffect17Resp{
    public byte obj_type;
    public long obj_id;
    public int time;
}
public class MapSkillEffect19Resp{
    public byte user_type;
    public long user_id;
    public ExcludeEffectObj[] exclude_effect_list;
}
/// <summary>
/// The hp counterpart of MapSkillEffect3Resp, which has the same layout with mp fields in place of
/// hp.
/// </summary>
public class MapSkillEffect2Resp{
    public byte use_type;
    public long use_id;
    public byte obj_type;
    public long obj_id;
    public long skill_id;
    public int cur_hp;
    public int max_hp;
    public int regain_hp;
}
public class MapSkillEffect3Resp{
    public byte use_type;
    public long use_id;
    public byte obj_type;
    public long obj_id;
    public long skill_id;
    public int cur_mp;
    public int max_mp;
    public int regain_mp;
}
public class MapSkillEffectConjureResp{
    public byte obj_type;
    public long obj_id;
    public byte conjure_type;
    public long conjure_id;
    public long conjure_config_id;
}
public class MapSkillHurtResp{
    public HurtList12403[] hurt_list;
}
public class MapSkillTreatResp{
    public TreatList12411[] treat_list;
}
public class MapSurfaceBuffMissResp{
    public MapBuff[] map_buff;
}
public class MapSurfaceBufferResp{
    public MapBuff[] map_buff;
}
public class MapViewResp{
    public PlayerInfo[] player_infos;
}
public class MineLastRefreshResp{
    public MapBuffPos[] pos;
}
public class MonsterOwnerResp{
    public long monster_id;
    public long owner_id;
    public string owner_name;
}
public class OutdoorMapBossCountResp{
    public SceneLineBossTypeNum[] boss;
}
public class PkMapKickResp{
}
public class PkMapRankResp{
    public PkKingSimpleRank[] rank;
}
public class PkSceneMyRewardResp{
    public PkKingRank rank;
}
public class PkScenePlayerCountResp{
    public short count;
}
/// <summary>
/// total_point, point and death are shorts, so each tops out at 32767 and wraps on an unchecked
/// overflowing cast.
/// </summary>
public class PkScenePlayerResp{
    public byte layer;
    public short total_point;
    public short point;
    public short death;
}
/// <summary>
/// rank reuses the full PkKingRank record, while PkMapRankResp and CrossFightRankResp use the
/// smaller PkKingSimpleRank.
/// </summary>
public class PkSceneRewardResp{
    public long winner;
    public int kick_time;
    public PkKingRank[] rank;
}
public class PkSceneStageResp{
    public byte stage;
    public int time;
}
public class SupportAllyResp{
    public byte type;
    public long id;
    public int scene_id;
    public string name;
}
public class TeamDropsResp{
    public byte op;
    public TeamDropInfo[] drops;
}
public class WorldBossDamRewardResp{
    public byte status;
    public int cfg_dam;
    public int dam;
}
public class WorldBossDamaRewardResp{
    public WbDmaType[] rewards;
}
public class WorldBossOpenStateResp{
    public byte state;
}
/// <summary>
/// These are const ints, so their values are compiled into referencing code; other assemblies that
/// use them must be rebuilt after a change. All eleven values differ, which a switch over them
/// requires.
/// </summary>
public class PackageType{
    public const int EXIT_ROOM = 12004;/*退出房间*/
    public const int FIGHT_GAMESTART = 4611;/*战场开始*/
    public const int SKILL_EFFECT_ADD_BUFF = 12414;/*技能添加buff*/
    public const int FIGHT_ATTACK = 20002;/*战斗中使用攻击技能*/
    public const int FIGHT_SELECTSKILL = 20003;/*战斗中使用技能*/
    public const int FIGHT_GAMEOVER = 20004;/*战斗结束*/
    public const int GET_BATTLE_INFO = 12900;/*获取战场信息*/
    public const int TRIGGER_FIGHT = 20021;/*触发战斗*/
    public const int INIT_FIGHT = 20001;/*初始化战斗*/
    public const int UPDATE_FIGHT = 20009;/*战场实时战报（每回合）*/
    public const int RESTORE_FIGHT = 20100;/*恢复战斗*/
}
public class AchievementEvent{
    public int key;
    public int subkey;
    public int value;
}
public class AchievementFinished{
    public int key;
    public int value;
}
public class CurTypeNum{
    public int type;
    public int num;
}
public class DungeonPracticeLog{
    public int time;
    public byte type;
    public long id;
    public int exp;
    public int item;
    public string name;
}
/// <summary>
/// x and y are bytes (0 to 255) here but shorts in FakeDropInfo. Converting a short of 300 into
/// these fields with a cast wraps to 44.
/// </summary>
public class FakeDrop{
    public short id;
    public byte x;
    public byte y;
    public TypeNumIsBind[] goods;
}
public class FakeDropInfo{
    public short id;
    public short x;
    public short y;
    public TypeNumIsBind[] goods;
}
public class FightBackPlayer{
    public long id;
    public int time;
}
/// <summary>
/// num is a long here, while TypeNumIsBind.num is a short, so moving a value from here into
/// TypeNumIsBind needs a cast that can wrap.
/// </summary>
public class FindBackTypeNumIsBind{
    public int type;
    public long num;
    public byte is_bind;
}
/// <summary>
/// Fields of long, int and byte. MapContendChestGoodsResp holds arrays of these.
/// </summary>
public class Gnb{
    public long g;
    public int n;
    public byte b;
}
public class GrowFundInfo{
    public short fund_id;
    public short[] reward;
}
public class IdNameIndex{
    public int time;
    public long id;
    public int index;
    public string name;
}
/// <summary>
/// The id is a byte, so it ranges 0 to 255. curs and goods are independent arrays that can each be
/// null or empty.
/// </summary>
public class IdReward{
    public byte id;
    public int times;
    public int coin;
    public int gold;
    public CurTypeNum[] curs;
    public FindBackTypeNumIsBind[] goods;
}
/// <summary>
/// Key32Value32 uses int for both key and value, while Key8Value64 uses a byte key with a long
/// value. Both live in arrays, so nothing prevents duplicate keys.
/// </summary>
public class Key32Value32{
    public int key;
    public int value;
}
public class Key8Value64{
    public byte key;
    public long value;
}
public class LoginActivityData{
    public int id;
    public int src;
    public byte status;
    public int end_time;
    public int reward_time;
}
public class LoginActivityList{
    public int id;
    public int src;
    public byte status;
}
public class LoginSevenType{
    public byte id;
    public byte is_receive;
}
public class LuckyItemTypeNum{
    public int type;
    public short num;
}
public class LuckyTimes{
    public byte id;
    public short times;
    public int cd;
}
public class NearbyPlayer{
    public long id;
    public short career;
    public short lv;
    public string name;
}
public class OnlineRewardInfo{
    public int id;
    public byte status;
    public int end_time;
}
/// <summary>
/// Collects most per-player numbers in one flat record. exp and max_exp are longs, while most
/// combat stats are ints, so sums of many stats can overflow an int unless widened first. The three
/// trailing arrays stay null until set.
/// </summary>
public class PlayerAllInfo{
    public long scene_id;
    public short line;
    public byte type;
    public short x;
    public short y;
    public long id;
    public int server_no;
    public byte sex;
    public int icon;
    public short lv;
    public short duke_lv;
    public short career;
    public long exp;
    public long max_exp;
    public int donate;
    public int bind_gold;
    public int gold;
    public int coin;
    public int pk_value;
    public byte pk_color;
    public long guild_id;
    public long spouse_id;
    public byte guild_pos;
    public int p_status;
    public int s_status;
    public int f_status;
    public byte vip;
    public int vip_exp;
    public int vip_value;
    public int current_title;
    public byte module;
    public int hp;
    public int hp_lim;
    public int mp;
    public int mp_lim;
    public int anger;
    public int anger_lim;
    public int wuqi_min_damage;
    public int wuqi_max_damage;
    public int min_damage;
    public int max_damage;
    public int attack;
    public int armor;
    public int magic_attack;
    public int magic_resist;
    public int light_attack;
    public int light_resist;
    public int ice_attack;
    public int ice_resist;
    public int fire_attack;
    public int fire_resist;
    public int thunder_attack;
    public int thunder_resist;
    public int deepen;
    public int remission;
    public int element_deepen;
    public int element_remission;
    public int critical;
    public int critical_resist;
    public int hit;
    public int dodge;
    public int walk_speed;
    public int run_speed;
    public long partner_id;
    public long vehicle_id;
    public int power;
    public int luckly_value;
    public int curse_value;
    public long pub_skill_cd;
    public long team_id;
    public long create_time;
    public int honor;
    public int cross_fight_point;
    public int pk_honor;
    public int god_armor;
    public int god_weapon;
    public short longitude;
    public int inner_value;
    public int inner_lv;
    public short latitude;
    public byte is_show_location;
    public string location_info;
    public string jpush_tag;
    public string nick_name;
    public string guild_name;
    public string icon_url;
    public OutlookPopertyList[] outlook_property;
    public PlayerBuffInfo[] buff_infos;
    public StrenInfo[] stren;
}
/// <summary>
/// key_value is an array of Key8Value64, so a buff can carry any number of byte-keyed long values,
/// including repeated keys.
/// </summary>
public class PlayerBuffInfo{
    public long buffid;
    public long buffcid;
    public long time;
    public Key8Value64[] key_value;
}
/// <summary>
/// PlayerChangeInt64 and PlayerChangeString share the byte index and differ only in whether data is
/// a long or a string.
/// </summary>
public class PlayerChangeInt64{
    public byte index;
    public long data;
}
public class PlayerChangeString{
    public byte index;
    public string data;
}
public class PlayerEquipInsureInfo{
    public byte type;
    public int times;
}
public class PlayerLivenessRewardInfo{
    public byte index;
    public byte status;
    public short no;
}
public class PlayerLivenessTaskInfo{
    public byte index;
    public int src;
    public int dest;
    public string name;
}
public class PlayerLoginRewardDataInfo{
    public short day;
    public byte status;
    public byte spree;
}
public class PlayerModes{
    public byte no;
    public byte state;
}
/// <summary>
/// argv is a string array of any length, null until assigned.
/// </summary>
public class PlayerMsg{
    public long msg_id;
    public int time;
    public string[] argv;
}
public class PlayerNewRecord{
    public byte flag;
    public string indexString;
}
/// <summary>
/// lucky, strength and effective_days are bytes, so each is limited to 0 to 255.
/// </summary>
public class PlayerRepurchaseEquipInfo{
    public int id;
    public int goodsid;
    public byte lucky;
    public byte strength;
    public byte effective_days;
    public GoodsInfoList info;
}
/// <summary>
/// x and y are bytes here, unlike the short coordinates used elsewhere, so they cannot hold values
/// above 255.
/// </summary>
public class PlayerScenePositionInfo{
    public byte x;
    public byte y;
    public string scene_line;
}
public class PlayerTeam2MemberInfo{
    public long id;
    public byte position;
    public byte sex;
    public short career;
    public short level;
    public int combat;
    public byte state;
    public int time;
    public string name;
}
/// <summary>
/// Unlike PlayerTeam2MemberInfo, this record also holds scene, position and hp fields, and the
/// order of state and sex differs between the two.
/// </summary>
public class PlayerTeamMemberInfo{
    public long id;
    public byte position;
    public byte state;
    public byte sex;
    public short career;
    public short level;
    public int combat;
    public int scene_id;
    public short x;
    public short y;
    public int hp;
    public int hp_lim;
    public string icon;
    public string name;
}
public class PlayerWybq{
    public int power;
    public int id;
}
public class PowerDetail{
    public int equip;
    public int mount;
    public int wing;
    public int skill;
    public int own;
}
public class PracticePlayer{
    public long player_id;
    public short loc;
    public int time;
    public int last_time;
    public int exp_time;
    public int exp;
    public byte rob_times;
    public TypeNumIsBind[] items;
}
public class PracticePlayerDetail{
    public long player_id;
    public short career;
    public short sex;
    public int power;
    public byte vip;
    public string name;
    public string guild_name;
    public OutlookPopertyList[] outlook;
}
public class RechargeInfo{
    public short index;
    public int server_no;
    public string platform;
}
public class RechargeOrderInfo{
    public byte recharge_type;
    public int index;
    public int amount;
    public byte status;
}
public class Team2DungeonTimes{
    public int id;
    public short times;
}
public class Team2Info{
    public long team_id;
    public byte member_count;
    public int dungeon;
    public int power;
    public byte state;
    public string captain_name;
}
public class TeamActivity{
    public long team_id;
    public byte camp;
    public byte member_count;
    public int dungeon;
    public string captain_name;
}
/// <summary>
/// Same field names and types, in the same order, as TeamInfo below. They are still separate types,
/// so converting between them means copying each field.
/// </summary>
public class TeamActivityInfo{
    public long team_id;
    public byte member_count;
    public int dungeon;
    public int power;
    public short level;
    public byte sex;
    public short career;
    public string icon;
    public string captain_name;
}
public class TeamInfo{
    public long team_id;
    public byte member_count;
    public int dungeon;
    public int power;
    public short level;
    public byte sex;
    public short career;
    public string icon;
    public string captain_name;
}
public class TeamMemberInfo{
    public byte team_num;
    public long team_id;
    public byte career;
    public short level;
    public int combat;
    public long id;
    public short vip;
    public string icon;
    public string name;
    public string guild;
}
public class TitleIdTime{
    public int id;
    public int time;
}
public class TitleProcess{
    public short type;
    public int num;
}
/// <summary>
/// is_bind is a byte, not a bool, so it can hold any of 256 values; nothing here limits it to 0 and
/// 1. num is a short, capped at 32767.
/// </summary>
public class TypeNumIsBind{
    public int type;
    public short num;
    public byte is_bind;
}
public class VipInfo{
    public short index;
    public byte is_double;
}
/// <summary>
/// state is a byte while STATUS.FINISH is an int-backed 2. Comparing them needs a cast such as
/// (byte)STATUS.FINISH.
/// </summary>
public class VipRewardInfo{
    public enum STATUS { FINISH = 2 }
    public byte level;
    public byte state;
}
public class AcquireTitleReq{
    public int title_id;
}
public class BuyStaReq{
}
public class ClientFpsReq{
    public int fps;
}
public class DailyMaskReq{
    public byte index;
}
public class DailyVipRewardReq{
}
public class DukeLvupReq{
}
public class DukeRewardReq{
}
public class DukeRewardTimesReq{
}
public class DukeSwitchBuffReq{
    public int buff_id;
}
public class DungeonTeamChangeDungeonReq{
    public int dungeon;
}
/// <summary>
/// index is a short and dungeons is an int array. Its entries share the int type of
/// DungeonTeamChangeDungeonReq.dungeon and Team2Info.dungeon.
/// </summary>
public class DungeonTeamInfoReq{
    public short index;
    public int[] dungeons;
}
public class DungeonTeamInviteReq{
    public int type;
}
public class DungeonTeamRequestStartReq{
}
public class DungeonTeamStartReq{
}
public class EatChickenReq{
}
public class EquipTitleReq{
    public int title_id;
}
/// <summary>
/// id is a short, matching the id type of FakeDrop and FakeDropInfo, so a value can be copied
/// between them without a cast.
/// </summary>
public class FakeDropPickReq{
    public short id;
}
public class FightBackPlayersReq{
}
public class FinishFindTreasureReq{
}
/// <summary>
/// achievement_id is an int, like the key fields of AchievementEvent and AchievementFinished.
/// </summary>
public class GetAchievementRewardReq{
    public int achievement_id;
}
}
