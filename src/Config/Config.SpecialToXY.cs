/*
 * Declares the serializable row types and ScriptableObject table types for a set of game
 * configuration data, plus several groups of integer constants. Each "Tbl" class wraps one public
 * data list, and Unity fills it when the asset is loaded. The row classes are plain public fields,
 * so Unity stores them inline inside those lists and nested in one another, for example Taskcfg →
 * TaskReward → TaskRewardData → TaskRewardDataGoods. Nothing here validates, indexes or parses the
 * values; string fields such as conditions, colours and arguments are kept as raw text for the
 * code that reads them. Renaming or retyping a public field makes Unity lose that field's stored
 * value in existing assets.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Config
{

    /// <summary>
    /// A plain row type: public fields only, with no constructor or logic. Integer initializers of
    /// 0 only set the value of a fresh instance; values stored in an asset replace them when it is
    /// deserialized.
    /// </summary>
    [Serializable] public class SpecialBoss
    {
        public int bossId = 0;
        public int sceneId = 0;
        public string name;
        public string bossRes;
        public string startEvent;
        public string disapperEvent;
    }

    /// <summary>
    /// isBind is an int, not a bool, so any non-zero handling is up to the reader.
    /// </summary>
    [Serializable] public class SpecialBossReward
    {
        public int type = 0;
        public int num = 0;
        public int isBind = 0;
    }

    [Serializable] public class SpecialBossTime
    {
        public int type = 0;
        public int time = 0;
    }

    /// <summary>
    /// args and randArgs hold text, and any numeric parsing happens where they are used. Lists
    /// without an initializer are null on an instance created with new until Unity deserializes
    /// into it.
    /// </summary>
    [Serializable] public class SpecialEffectCfg
    {
        public int id = 0;
        public int type = 0;
        public List<string> args;
        public List<string> randArgs;
        public List<int> power;
        public string preview;
        public string desc;
        public int specialEffectPower = 0;
    }

    /// <summary>
    /// Unity stores costGoods and costCurrency only if their element types are themselves
    /// serializable.
    /// </summary>
    [Serializable] public class SpecialEffectChangeCfg
    {
        public int level = 0;
        public int innerLevel = 0;
        public int type = 0;
        public List<GradualeGoodsType> costGoods;
        public List<GradualeCostCurrency> costCurrency;
    }

    /// <summary>
    /// Like the other Tbl classes, instances come from asset loading or
    /// ScriptableObject.CreateInstance, not from new. data has no initializer, so a table built in
    /// code must assign it before use.
    /// </summary>
    public class SpecialEffectChangeDataTbl : ScriptableObject
    {
        public List<SpecialEffectChangeCfg> data;
    }

    public class SpecialEffectDataTbl : ScriptableObject
    {
        public List<SpecialEffectCfg> data;
    }

    [Serializable] public class SpiritAttrEffect
    {
        public string addAttr;
        public int num = 0;
    }

    [Serializable] public class SpiritAttrEffectType
    {
        public int spiritLv = 0;
        public List<SpiritAttrEffect> spiritAttrEffect;
    }

    /// <summary>
    /// Three levels of nesting: a SpiritCfg per equipId holds one SpiritAttrEffectType per
    /// spiritLv, and each of those holds its own list of attribute effects.
    /// </summary>
    [Serializable] public class SpiritCfg
    {
        public int equipId = 0;
        public List<SpiritAttrEffectType> effectAttr;
    }

    [Serializable] public class SpiritCostCurrency
    {
        public string currency;
        public int num = 0;
    }

    /// <summary>
    /// Unity cannot serialize a list of lists directly. Each inner currency list therefore sits in
    /// this wrapper with its own index, and SpiritCostGoodsType does the same for goods.
    /// </summary>
    [Serializable] public class SpiritCostCurrencyType
    {
        public int index = 0;
        public List<SpiritCostCurrency> spiritCostCurrency;
    }

    /// <summary>
    /// costGoods and costCurrency are separate wrapper lists. Nothing here ties an index in one to
    /// the same index in the other; any pairing is done by the reader.
    /// </summary>
    [Serializable] public class SpiritCostData
    {
        public int innerLevel = 0;
        public int level = 0;
        public int color = 0;
        public List<SpiritCostGoodsType> costGoods;
        public List<SpiritCostCurrencyType> costCurrency;
    }

    public class SpiritCostDataTbl : ScriptableObject
    {
        public List<SpiritCostData> data;
    }

    [Serializable] public class SpiritCostGoods
    {
        public int cfgId = 0;
        public int num = 0;
    }

    [Serializable] public class SpiritCostGoodsType
    {
        public int index = 0;
        public List<SpiritCostGoods> spiritCostGoods;
    }

    public class SpiritDataTbl : ScriptableObject
    {
        public List<SpiritCfg> data;
    }

    [Serializable] public class SpreeConf
    {
        public string spree;
    }

    /// <summary>
    /// price starts as null. A StaBuy built in code must set it before its fields are read.
    /// </summary>
    [Serializable] public class StaBuy
    {
        public int id = 0;
        public int point = 0;
        public BuyStaPrice price = null;
    }

    [Serializable] public class StarPointLv
    {
        public int star = 0;
        public int point = 0;
        public int lv = 0;
    }

    [Serializable] public class StoneGoodsSubtype
    {
        public int type = 0;
    }

    /// <summary>
    /// One row per lv. The table is an unkeyed list, so a lookup by lv means scanning data or
    /// building a dictionary from it.
    /// </summary>
    [Serializable] public class StoneUpdateCfg
    {
        public int lv = 0;
        public int extra = 0;
        public int exp = 0;
    }

    public class StoneUpdateCfgTbl : ScriptableObject
    {
        public List<StoneUpdateCfg> data;
    }

    /// <summary>
    /// Rows are identified by the lv and color pair together, so finding one needs both values
    /// matched during a scan of the list.
    /// </summary>
    [Serializable] public class StoneUpdateRatioCfg
    {
        public int lv = 0;
        public int color = 0;
        public int ratio = 0;
    }

    public class StoneUpdateRatioCfgTbl : ScriptableObject
    {
        public List<StoneUpdateRatioCfg> data;
    }

    [Serializable] public class StrNum
    {
        public string str;
        public int num = 0;
    }

    /// <summary>
    /// min and max are stored as given, and no check here keeps min at or below max.
    /// </summary>
    [Serializable] public class StrenLvLimit
    {
        public int min = 0;
        public int max = 0;
        public int lv = 0;
    }

    public class StrenLvLimitDataTbl : ScriptableObject
    {
        public List<StrenLvLimit> data;
    }

    [Serializable] public class StrengDescType
    {
        public string str1;
        public string str2;
        public string str3;
        public string operdesc;
        public string icon;
        public int id = 0;
    }

    [Serializable] public class StrengGoods
    {
        public int id = 0;
        public int num = 0;
    }

    [Serializable] public class StrengLuckType
    {
        public int level = 0;
        public List<MaterialType> material;
    }

    /// <summary>
    /// Mixes single Currency values with GoodsList lists. successBase and buyBase have no
    /// initializer, so they are null on an instance built with new.
    /// </summary>
    [Serializable] public class Strengthen
    {
        public int strengthenLevel = 0;
        public int currencyBase = 0;
        public int chance = 0;
        public int demotion = 0;
        public int extraProperty = 0;
        public Currency successBase;
        public Currency buyBase;
        public List<GoodsList> successBaseMaterial;
        public List<GoodsList> buyBaseMaterial;
        public List<GoodsList> stone;
    }

    [Serializable] public class StrengthenExtendCurrencyCost
    {
        public string type;
        public int value = 0;
    }

    [Serializable] public class StrengthenExtendGoodsCost
    {
        public int goodsId = 0;
        public int value = 0;
    }

    [Serializable] public class StrengthenRatio
    {
        public int position = 0;
        public int ratio = 0;
    }

    public class StrengthenRatioTbl : ScriptableObject
    {
        public List<StrengthenRatio> data;
    }

    public class StrengthenTbl : ScriptableObject
    {
        public List<Strengthen> data;
    }

    /// <summary>
    /// A generic pair of strings, used where a table needs two text columns.
    /// </summary>
    [Serializable] public class StringString
    {
        public string string1;
        public string string2;
    }

    /// <summary>
    /// triggerCond and takeEffectCond are raw string lists, and their format is interpreted only by
    /// the code that reads them. ui starts as null.
    /// </summary>
    [Serializable] public class SubTypeuiCfg
    {
        public int id = 0;
        public int subtype = 0;
        public UiPanel ui = null;
        public int funcid = 0;
        public int askuse = 0;
        public List<string> triggerCond;
        public List<string> takeEffectCond;
        public int multipleuse = 0;
    }

    public class SubTypeuiCfgTbl : ScriptableObject
    {
        public List<SubTypeuiCfg> data;
    }

    [Serializable] public class SuiltShowAttr
    {
        public int showNum = 0;
        public List<string> showProperty;
    }

    /// <summary>
    /// percAdd and valAdd share the element type SuitPropertyBase. Which list an entry sits in is
    /// the only difference between the two.
    /// </summary>
    [Serializable] public class SuitProperty
    {
        public List<SuitPropertyBase> percAdd;
        public List<SuitPropertyBase> valAdd;
    }

    [Serializable] public class SuitPropertyBase
    {
        public string type;
        public int value = 0;
    }

    [Serializable] public class SuitSkillLv
    {
        public int skillId = 0;
        public int val = 0;
    }

    /// <summary>
    /// TaskAccessTarget and TaskDeliveryTarget have the same fields but are distinct types. A value
    /// of one cannot be assigned where the other is declared.
    /// </summary>
    [Serializable] public class TaskAccessTarget
    {
        public int npcId = 0;
        public int sceneId = 0;
    }

    /// <summary>
    /// All three condition parts are strings, so numeric conditions arrive as text.
    /// </summary>
    [Serializable] public class TaskCond
    {
        public string condKey;
        public string condVal1;
        public string condVal2;
    }

    [Serializable] public class TaskDeliveryTarget
    {
        public int npcId = 0;
        public int sceneId = 0;
    }

    /// <summary>
    /// A reward entry carries its own condition and cost lists beside the data payload. data starts
    /// as null on a new instance.
    /// </summary>
    [Serializable] public class TaskReward
    {
        public int no = 0;
        public List<TaskRewardCondition> condition;
        public List<TaskRewardCost> cost;
        public TaskRewardData data = null;
    }

    [Serializable] public class TaskRewardCondition
    {
        public string key;
        public string value;
    }

    [Serializable] public class TaskRewardCost
    {
        public string key;
        public string value;
    }

    /// <summary>
    /// A single reward payload can hold goods, currency and guild entries at once, each in its own
    /// list.
    /// </summary>
    [Serializable] public class TaskRewardData
    {
        public List<TaskRewardDataGoods> goods;
        public List<TaskRewardDataCurrency> currency;
        public List<TaskRewardDataGuild> guild;
    }

    [Serializable] public class TaskRewardDataCurrency
    {
        public string currency;
        public int count = 0;
    }

    [Serializable] public class TaskRewardDataGoods
    {
        public int gid = 0;
        public int number = 0;
        public int bind = 0;
    }

    [Serializable] public class TaskRewardDataGuild
    {
        public string type;
        public int count = 0;
    }

    [Serializable] public class TaskTalkData
    {
        public int talkId = 0;
        public int index = 0;
        public string content;
    }

    public class TaskTalkTbl : ScriptableObject
    {
        public List<TaskTalkData> data;
    }

    [Serializable] public class TaskTarget
    {
        public int type = 0;
        public int id = 0;
        public int dest = 0;
        public string client;
    }

    /// <summary>
    /// The nested EType enum gets its values by casting TaskManager.TaskState members to int, so a
    /// task status converts between the two by a plain int cast. Changing TaskState's numbering
    /// changes EType with it. The global:: prefix reaches the outer TaskManager type from inside
    /// the Config namespace.
    /// </summary>
    [Serializable] public class Taskcfg
    {
        /// <summary>Task status (TaskInfo.status) by the guild task views' names; the values are TaskManager.TaskState's.</summary>
        public enum EType { Accept = (int)global::TaskManager.TaskState.UNDO, Doing = (int)global::TaskManager.TaskState.INPROGRESS, Finish = (int)global::TaskManager.TaskState.REWARD, UnAccept = (int)global::TaskManager.TaskState.LOCKED }
        public int id = 0;
        public int mainId = 0;
        public int type = 0;
        public string name;
        public int isSuppTransfer = 0;
        public string desc;
        public string taskTargetDesc;
        public string descDone;
        /// <summary>
        /// accessCond, target and reward are lists, so a task can have several conditions, targets
        /// and reward tiers.
        /// </summary>
        public List<TaskCond> accessCond;
        public List<TaskTarget> target;
        public List<TaskReward> reward;
        public List<TaskRewardDataGoods> mainTipsReward;
        public string accessWay;
        /// <summary>
        /// accessTarget, deliveryTarget and openFunction start as null, unlike the integer fields,
        /// which start at 0.
        /// </summary>
        public TaskAccessTarget accessTarget = null;
        public string deliveryWay;
        public TaskDeliveryTarget deliveryTarget = null;
        public UiFunS openFunction = null;
        public string taskIcon;
        public int isShowNpcBtn = 0;
    }

    public class TaskcfgTbl : ScriptableObject
    {
        public List<Taskcfg> data;
    }

    /// <summary>
    /// A flat row of numeric limits. No value is range-checked here.
    /// </summary>
    [Serializable] public class TeamBossCfg
    {
        public int id = 0;
        public string desc;
        public string icon;
        public string name;
        public int sceneId = 0;
        public int power = 0;
        public int times = 0;
        public int time = 0;
        public int minPlayer = 0;
        public int minLevel = 0;
        public int innerLevel = 0;
        public int waveInterval = 0;
        public int autoRelive = 0;
        public List<int> goodsShow;
    }

    public class TeamBossDataTbl : ScriptableObject
    {
        public List<TeamBossCfg> data;
    }

    /// <summary>
    /// The two time-activity tables hold different row types: this one holds
    /// TimeActivityRewardData, and the next holds CfgActivityActivityData.
    /// </summary>
    public class TimeActiivtyRewardConfigTbl : ScriptableObject
    {
        public List<TimeActivityRewardData> data;
    }

    public class TimeActivityConfigTbl : ScriptableObject
    {
        public List<CfgActivityActivityData> data;
    }

    [Serializable] public class TimeActivityRewardCondition
    {
        public int type = 0;
        public string value;
    }

    /// <summary>
    /// conditions and rewardGoods are separate lists, and the row carries a single percent value
    /// beside them.
    /// </summary>
    [Serializable] public class TimeActivityRewardData
    {
        public int id = 0;
        public string name;
        public string desc;
        public List<TimeActivityRewardCondition> conditions;
        public int percent = 0;
        public List<TimeActivityRewardGoods> rewardGoods;
    }

    [Serializable] public class TimeActivityRewardGoods
    {
        public int goodsId = 0;
        public int number = 0;
        public int bind = 0;
    }

    /// <summary>
    /// TimeConfig, TimeDetail, TimeTime and TimeTimeTimes all hold a start/end pair of ints under
    /// different field names. The types are not interchangeable, and no unit is fixed here.
    /// </summary>
    [Serializable] public class TimeConfig
    {
        public int openTime = 0;
        public int closeTime = 0;
    }

    [Serializable] public class TimeCost
    {
        public int time = 0;
        public List<GoodsList> cost;
    }

    [Serializable] public class TimeDetail
    {
        public int openTime = 0;
        public int endTime = 0;
    }

    [Serializable] public class TimeInfo
    {
        public string timeType;
        public string value;
    }

    [Serializable] public class TimeTime
    {
        public int startTime = 0;
        public int endTime = 0;
    }

    [Serializable] public class TimeTimeTimes
    {
        public int startTime = 0;
        public int endTime = 0;
        public int times = 0;
    }

    /// <summary>
    /// times and cd are stored together in one entry. Any cooldown logic lives in the code that
    /// reads them.
    /// </summary>
    [Serializable] public class TimesCd
    {
        public int times = 0;
        public int cd = 0;
    }

    [Serializable] public class TimesType
    {
        public string desc;
        public int times = 0;
    }
}


/// <summary>
/// Sits in the global namespace, between the two Config blocks. These are const fields, so their
/// values are copied into calling code at compile time; changing one needs the callers rebuilt.
/// </summary>
public class TipsConfig
{
    public const int CANEL_TRADE = 1001005;
    public const int LOCK_TRADE = 3212;
    public const int CONFIRM_TRADE = 3213; 
    public const int QUIT_GUILD = 2102;
    public const int FIND_TREASURE_TIP_1 = 522;
    public const int FIND_TREASURE_TIP_2 = 5222;
    public const int FIND_TREASURE_TIP_3 = 5223;
    public const int FIND_TREASURE_TIP_FAR_AWAY = 5221;
    public const int TREASURE_MAP_EMPTY = 5225;
    public const int TREASURE_IN_CURRENT_MAP = 5224;
    public const int MAX_VIP_LEVEL = 5226;
}

namespace Config
{    
    /// <summary>
    /// tipsType and chatType are integer lists, so one tip can carry several of each. tipsFunc
    /// pairs it with UiUrl entries.
    /// </summary>
    [Serializable] public class TipsData
    {
        public int tipsId = 0;
        public string content;
        public List<int> tipsType;
        public List<int> chatType;
        public string chatTitle;
        public List<UiUrl> tipsFunc;
    }

    public class TipsDataTbl : ScriptableObject
    {
        public List<TipsData> data;
    }

    [Serializable] public class TitleCondition
    {
        public int cond = 0;
        public int num = 0;
    }

    [Serializable] public class TitleCostGoods
    {
        public int goodsId = 0;
        public int num = 0;
    }

    [Serializable] public class TitleEquipAttr
    {
        public List<TitlePropertyList> addProperty;
        public List<TitlePropertyList> percentageProperty;
    }

    [Serializable] public class TitlePropertyList
    {
        public string propertyName;
        public int propertyValue = 0;
    }

    [Serializable] public class TitleShowData
    {
        public int typeCareer = 0;
        public string dec;
        public int typeMin = 0;
        public int typeMax = 0;
    }

    /// <summary>
    /// titleSceneId, titleEffectId and titlePanelId are strings, not ints. condition and attrs have
    /// no initializer and are null on an instance built with new.
    /// </summary>
    [Serializable] public class Titlecfg
    {
        public int id = 0;
        public string name;
        public string color;
        public int isText = 0;
        public int type = 0;
        public int subType = 0;
        public int aquireType = 0;
        public int level = 0;
        public int career = 0;
        public TitleCondition condition;
        public string desc;
        public string titleSceneId;
        public string titleEffectId;
        public string titlePanelId;
        public EquipAttr attrs;
        public List<TitleShowData> attrsShow;
        public List<TitleCostGoods> costGoods;
        public int timeLimit = 0;
        public List<UiUrl> uiUrl;
    }

    public class TitlecfgTbl : ScriptableObject
    {
        public List<Titlecfg> data;
    }

    /// <summary>
    /// lt and rd each start as null and are set from the asset. sceneId starts at 0.
    /// </summary>
    [Serializable] public class TransferDest
    {
        public int sceneId = 0;
        public Position lt = null;
        public Position rd = null;
    }

    public class TransferTbl : ScriptableObject
    {
        public List<TransferTemplate> data;
    }

    /// <summary>
    /// currentRange and destination have no initializer, so they are null until deserialized or
    /// assigned.
    /// </summary>
    [Serializable] public class TransferTemplate
    {
        public int transferId = 0;
        public Range currentRange;
        public string sceneName;
        public TransferDest destination;
    }

    [Serializable] public class TreasureCurrency
    {
        public string currency;
        public int value = 0;
    }

    [Serializable] public class TypeCurrency
    {
        public string valueType;
        public int num = 0;
    }

    [Serializable] public class TypeNum
    {
        public int type = 0;
        public int num = 0;
    }

    [Serializable] public class TypeNumIsbind
    {
        public int type = 0;
        public int num = 0;
        public int isBind = 0;
    }

    [Serializable] public class TypeNumIsbindRate
    {
        public int type = 0;
        public int num = 0;
        public int isBind = 0;
        public int rate = 0;
    }

    /// <summary>
    /// UiFun, UiFunS and UiFunSs share the same two fields but are three distinct types. Each is
    /// usable only where that exact type is declared.
    /// </summary>
    [Serializable] public class UiFun
    {
        public string uiName;
        public string funName;
    }

    [Serializable] public class UiFunS
    {
        public string uiName;
        public string funName;
    }

    [Serializable] public class UiFunSs
    {
        public string uiName;
        public string funName;
    }

    [Serializable] public class UiLocation
    {
        public string panel;
        public string func;
    }

    [Serializable] public class UiPanel
    {
        public string panel;
        public string func;
    }

    [Serializable] public class UiUrl
    {
        public string url;
        public string funcId;
    }

    [Serializable] public class UndergroundCost
    {
        public string valueType;
        public int num = 0;
    }

    /// <summary>
    /// UpConds, UpCondsType, UpCostType and UpCostsType all hold a string key and an int value.
    /// They differ only by type name.
    /// </summary>
    [Serializable] public class UpConds
    {
        public string key;
        public int value = 0;
    }

    [Serializable] public class UpCondsType
    {
        public string key;
        public int value = 0;
    }

    [Serializable] public class UpCostGoods
    {
        public int goodsId = 0;
        public int num = 0;
    }

    [Serializable] public class UpCostType
    {
        public string key;
        public int value = 0;
    }

    /// <summary>
    /// Unlike the key/value cost types, both fields here are ints.
    /// </summary>
    [Serializable] public class UpCosts
    {
        public int cost = 0;
        public int value = 0;
    }

    [Serializable] public class UpCostsCurrency
    {
        public string type;
        public int value = 0;
    }

    [Serializable] public class UpCostsType
    {
        public string key;
        public int value = 0;
    }

    [Serializable] public class UpCurrency
    {
        public string type;
        public int num = 0;
    }

    [Serializable] public class UpGoods
    {
        public int id = 0;
        public int num = 0;
    }

    [Serializable] public class UseCond
    {
        public string playerAttr;
        public int value = 0;
    }

    /// <summary>
    /// operation is stored as an int code next to key and value. How each code compares them is
    /// decided by the reader.
    /// </summary>
    [Serializable] public class ValidCond
    {
        public string key;
        public int operation = 0;
        public int value = 0;
    }

    [Serializable] public class ValidTime
    {
        public int type = 0;
        public int value = 0;
    }

    [Serializable] public class ValueReward
    {
        public string valueType;
        public int number = 0;
    }

    [Serializable] public class ValueTypeNum
    {
        public string type;
        public int num = 0;
    }

    /// <summary>
    /// reward and dailyReward both use VipReward, whose entries are split by career. A reader picks
    /// the entry whose career matches the player.
    /// </summary>
    [Serializable] public class VipData
    {
        public int level = 0;
        public List<VipReward> reward;
        public string desc;
        public int needExp = 0;
        public int vipMall = 0;
        public List<VipReward> dailyReward;
        public List<VipPrivilege> privilege;
    }

    public class VipDataTbl : ScriptableObject
    {
        public List<VipData> data;
    }

    [Serializable] public class VipPrivilege
    {
        public int function = 0;
        public string parms;
    }

    [Serializable] public class VipReward
    {
        public int career = 0;
        public List<Reward> reward;
    }

    /// <summary>
    /// contentColor is a list, so one VIP level can carry several content colours, while
    /// headerColor is a single string.
    /// </summary>
    [Serializable] public class VipSpeakercfg
    {
        public int viplv = 0;
        public int fontSize = 0;
        public string headerColor;
        public List<string> contentColor;
        public int speed = 0;
    }

    public class VipSpeakercfgTbl : ScriptableObject
    {
        public List<VipSpeakercfg> data;
    }

    public class WakanTbl : ScriptableObject
    {
        public List<WakanTemplate> data;
    }

    /// <summary>
    /// One template per level. conds and costs are lists, and attrs starts as null.
    /// </summary>
    [Serializable] public class WakanTemplate
    {
        public int level = 0;
        public List<UpConds> conds;
        public List<UpCosts> costs;
        public Attrs attrs = null;
    }

    [Serializable] public class WaveDungeonTypeNum
    {
        public int wave = 0;
        public List<DungeonTypeNum> items;
    }

    [Serializable] public class WaveNumType
    {
        public int wave = 0;
        public List<RewardType> items;
    }

    /// <summary>
    /// Weights groups Weight entries under a weightid, and each Weight groups WeightData rows under
    /// its own id. This gives two levels of grouping in the list.
    /// </summary>
    [Serializable] public class Weight
    {
        public int id = 0;
        public List<WeightData> data;
    }

    [Serializable] public class WeightData
    {
        public int weight = 0;
        public int probability = 0;
    }

    [Serializable] public class Weights
    {
        public int weightid = 0;
        public List<Weight> weightdata;
    }

    /// <summary>
    /// rewards and weights are separate integer lists with nothing here linking their lengths or
    /// order.
    /// </summary>
    [Serializable] public class WheelGoldCfg
    {
        public int id = 0;
        public int type = 0;
        public int lv = 0;
        public List<int> rewards;
        public List<int> weights;
    }

    public class WheelGoldDataTbl : ScriptableObject
    {
        public List<WheelGoldCfg> data;
    }

    [Serializable] public class WheelLuckyData
    {
        public int id = 0;
        public string name;
        public int type = 0;
        public List<int> showGoods;
    }

    /// <summary>
    /// startTime is an OpenTime object, while endTime and closeTime are plain ints. A reader has to
    /// handle the two forms differently.
    /// </summary>
    [Serializable] public class WingActivityCfg
    {
        public int id = 0;
        public int version = 0;
        public int type = 0;
        public int openDays = 0;
        public string target;
        public int conds = 0;
        public OpenTime startTime = null;
        public int endTime = 0;
        public int closeTime = 0;
        public List<TypeNumIsbind> reward;
        public int tips = 0;
        public int tipsTimes = 0;
        public int tipsInterval = 0;
        public string name;
        public string activityDesc;
        public string targetDesc;
        public string timeDesc;
    }

    public class WingActivityCfgTbl : ScriptableObject
    {
        public List<WingActivityCfg> data;
    }

    [Serializable] public class WingAttrsCfg
    {
        public int id = 0;
        public int star = 0;
        public int lv = 0;
        public List<IndexPropertyList> attrs;
    }

    public class WingAttrsDataTbl : ScriptableObject
    {
        public List<WingAttrsCfg> data;
    }

    /// <summary>
    /// timeCost holds TimeCost entries, each pairing a time with its own GoodsList cost list.
    /// lvCost is a separate flat cost list.
    /// </summary>
    [Serializable] public class WingFashionCfg
    {
        public int id = 0;
        public string name;
        public int level = 0;
        public List<TimeCost> timeCost;
        public List<GoodsList> lvCost;
        public int career = 0;
        public AttrAddPer attr;
        public string propertyDesc;
        public string desc;
        public string resourceSmall;
        public string resourceBig;
        public string resourceScene;
        public ArrayDescType costGoodsDesc;
    }

    public class WingFashionDataTbl : ScriptableObject
    {
        public List<WingFashionCfg> data;
    }

    [Serializable] public class WingPoint
    {
        public int point = 0;
        public int progress = 0;
        public int maxProgress = 0;
    }

    /// <summary>
    /// pointsPerStar, upCond and upgradeCond are lists. attrs here is an int, not an attribute
    /// object as in other rows.
    /// </summary>
    [Serializable] public class Wingcfg
    {
        public int id = 0;
        public string name;
        public string desc;
        public int career = 0;
        public int nextId = 0;
        public int lv = 0;
        public int reqPlayerLv = 0;
        public int starsPerId = 0;
        public List<WingPoint> pointsPerStar;
        public List<GoodsList> upCond;
        public int attrs = 0;
        public string panelResourceId;
        public string sceneResourceId;
        public List<GoodsList> upgradeCond;
        public int upgradeAdvanceLv = 0;
    }

    public class WingcfgTbl : ScriptableObject
    {
        public List<Wingcfg> data;
    }

    /// <summary>
    /// The only table whose data is a list of bare strings rather than row objects.
    /// </summary>
    public class WordsDataTbl : ScriptableObject
    {
        public List<string> data;
    }

    /// <summary>
    /// A plain pair of integer coordinates, both starting at 0.
    /// </summary>
    [Serializable] public class XY
    {
        public int x = 0;
        public int y = 0;
    }
}

/// <summary>
/// internal, so only this assembly can see it. The two values are copied into callers at compile
/// time like any const.
/// </summary>
internal class ActivityConstant
{
    public const int ACCUMULATIVEACT_RECHARGE = 2;
    public const int ACCUMULATIVEACT_CONSUME= 3;
}

/// <summary>
/// Three reward states with the values 0, 1 and 2. Comparisons elsewhere rely on these exact
/// numbers.
/// </summary>
public class RewardState
{
    public const int MISS = 0;
    public const int CAN_GET = 1;
    public const int YET = 2;
}

/// <summary>
/// internal constants numbered 0 through 7 with no gaps.
/// </summary>
internal class ServerInfoStatus
{
    public const int CLOSE = 0;
    public const int NORMAL = 1;
    public const int NEW_SERVER = 2;
    public const int FIRE = 3;
    public const int REPAIR = 4;
    public const int STAY_OPEN = 5;
    public const int APPROVAL = 6;
    public const int BUSY = 7;
}
