/*
 * Declares the data shapes for game configuration tables. Each [System.Serializable] class is
 * either one row or a record nested inside a row. Each ScriptableObject subclass whose name ends
 * in Tbl holds one public List named data of row objects, and Unity serializes that list into an
 * asset. A table asset therefore carries its rows together with every goods, currency, condition
 * and position record reached through their fields. No type here has methods, so reading, indexing
 * and checking rows is up to the code that loads these assets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Config
{
    /// <summary>
    /// Unity serializes an NPC row's public fields by name. Renaming one of them, decription
    /// included, stops existing asset data from loading into it unless a FormerlySerializedAs
    /// attribute keeps the old name. npcFunction is a list, so an NPC can carry zero, one or
    /// several NpcFunction entries, and an empty list is valid data.
    /// </summary>
    [System.Serializable]
    public class NpcTemplate
    {
        //id
        public int npcDocId;
        //场景Id[SceneTemplate.sceneId]
        public int sceneId;
        //名称
        public string npcName;
        //模型
        public string npcRes;
		//半身像
		public string npcHalfPhoto;
		//功能列表
		public List<NpcFunction> npcFunction;
        //描述
        public string decription;
        // 面朝方向
        public int direction;
        //高
        public int height;
		//宽
		public int width;
    }

    /// <summary>
    /// Links a transfer entry to an NPC through npcId and to a consumed item through itemId. Both
    /// are plain ints, so nothing in this type checks that the NPC or item exists. A field missing
    /// from the asset deserializes as 0, which looks the same as a stored 0.
    /// </summary>
    [System.Serializable]
    public class NpcTransferData
    {
        public int transferId;


        public string name;
        /// <summary>
        /// 传送NpcId
        /// </summary>
        public int npcId;
        /// <summary>
        /// 传送消耗物品Id
        /// </summary>
        public int itemId;
    }

    /// <summary>
    /// Keeps transfer rows only in list order. Finding a row by transferId means scanning data or
    /// building a lookup from it, and the type does not stop two rows from sharing a transferId.
    /// </summary>
    public class NpcTransferTbl : UnityEngine.ScriptableObject
    {
        public List<NpcTransferData> data;
    }

    /// <summary>
    /// Holds three unnamed int slots. num1, num2 and num3 carry no meaning of their own, so the
    /// code that reads this record decides what each slot stands for.
    /// </summary>
    [System.Serializable]
    public class NumNumNum
    {
        public int num1;
        public int num2;
        public int num3;
    }

    /// <summary>
    /// Names its currency with a string rather than an int id, so matching it to a currency type
    /// needs an exact string comparison. The same holds for every currency string field below.
    /// </summary>
    [System.Serializable]
    public class OfferTaskCurrency
    {
        public string currency;
        public int value;
    }

    /// <summary>
    /// isBind is an int, not a bool. A reader that treats it as a flag has to decide what values
    /// other than 0 and 1 mean.
    /// </summary>
    [System.Serializable]
    public class OneArmBanditGoods
    {
        public int type;
        public int num;
        public int isBind;
    }

    /// <summary>
    /// time, index and reward sit together in each row. reward may be empty, in which case the row
    /// grants no OnlineReward entries.
    /// </summary>
    [System.Serializable]
    public class OnlineAwardCfg
    {
        public int id;
        public int time;
        public int index;
        public List<OnlineReward> reward;
        public string resource;
    }

    public class OnlineAwardCfgTbl : UnityEngine.ScriptableObject
    {
        public List<OnlineAwardCfg> data;
    }

    /// <summary>
    /// Has the same three int fields as Reward, Rewards, RewardGoods and several other goods
    /// records in this file. C# still treats them as unrelated types, so converting between them
    /// means copying the fields one at a time.
    /// </summary>
    [System.Serializable]
    public class OnlineReward
    {
        public int goodsid;
        public int number;
        public int bind;
    }

    /// <summary>
    /// Pairs the operation string opear with its lists of conditions and costs. Either list may be
    /// empty when the asset defines none.
    /// </summary>
    [System.Serializable]
    public class OpeartionType
    {
        public string opear;
        public List<UpCondsType> upConds;
        public List<UpCostsType> upCosts;
    }

    /// <summary>
    /// RechargeConsumeActivityConfig uses this shape three times, for openCondition, closeCondition
    /// and disappearTime. One set of type, day and second therefore describes opening, closing and
    /// disappearing alike.
    /// </summary>
    [System.Serializable]
    public class OpenCloseCondition
    {
        public int type;
        public int day;
        public int second;
    }

    [System.Serializable]
    public class OpenCondType
    {
        public int key;//开启某些等级限制的功能（菜单Id）
        public int value;//玩家等级
    }

    /// <summary>
    /// Holds the same two ints as OpenTimeInteval under different field names. Unity matches stored
    /// values by field name, so data saved for one shape does not load into the other.
    /// </summary>
    [System.Serializable]
    public class OpenEndTime
    {
        public int startTime;
        public int endTime;
    }

    /// <summary>
    /// rewards is a plain List&lt;int&gt;, so a row stores bare reward ids and the lookup of what
    /// they grant happens outside the row. openTime and endTime are separate ActivityTime records.
    /// </summary>
    [System.Serializable]
    public class OpenServerActivityConfig
    {
        public int id;
        public string name;
        public ActivityTime openTime;
        public ActivityTime endTime;
        public List<int> rewards;
        public string desc;
        public string artId;
		public string toggleDesc;
    }

    public class OpenServerActivityConfigTbl : UnityEngine.ScriptableObject
    {
        public List<OpenServerActivityConfig> data;
    }

    /// <summary>
    /// Keeps normal and special rewards in parallel lists of the same two record types. A reader
    /// that grants both has to walk rewardCurrency and specialRewardCurrency, and rewardGoods and
    /// specialRewardGoods, separately.
    /// </summary>
    [System.Serializable]
    public class OpenServerActivityRewardConfig
    {
        public int id;
        public List<OpenServerActivityRewardRewardCurrency> rewardCurrency;
        public List<OpenServerActivityRewardRewardGoods> rewardGoods;
        public List<OpenServerActivityRewardRewardCurrency> specialRewardCurrency;
        public List<OpenServerActivityRewardRewardGoods> specialRewardGoods;
        public string desc;
    }

    public class OpenServerActivityRewardConfigTbl : UnityEngine.ScriptableObject
    {
        public List<OpenServerActivityRewardConfig> data;
    }

    [System.Serializable]
    public class OpenServerActivityRewardRewardCurrency
    {
        public string currency;
        public int value;
    }

    [System.Serializable]
    public class OpenServerActivityRewardRewardGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    /// <summary>
    /// min and max are stored independently, and nothing here checks that min does not exceed max.
    /// A reader choosing a row by a value has to settle whether the bounds are inclusive.
    /// </summary>
    [System.Serializable]
    public class OpenServerInvest
    {
        public int min;
        public int max;
        public int rate;
		public int progress;
    }

    public class OpenServerInvestConfigTbl : UnityEngine.ScriptableObject
    {
        public List<OpenServerInvest> data;
    }

    [System.Serializable]
    public class OpenTime
    {
        public int type;
        public int time;
    }

    /// <summary>
    /// openTime and endTime are two independent ints, and this type does not enforce that endTime
    /// comes after openTime.
    /// </summary>
    [System.Serializable]
    public class OpenTimeInteval
    {
        public int openTime;
        public int endTime;
    }

    [System.Serializable]
    public class OperateActivityCondition
    {
        public int conditionType;
        public int value;
    }

    /// <summary>
    /// Carries address as a single string, where OperateActivityData holds an OperateUiLocation
    /// record instead.
    /// </summary>
    [System.Serializable]
    public class OperateActivityConfig
    {
        public int id;
        public string name;
        public int type;
        public int openTime;
        public int closeTime;
        public int trailerTime;
        public int disappearTime;
        public List<int> rewards;
        public string address;
    }

    /// <summary>
    /// The element type is OperateActivityData, not OperateActivityConfig. Its rows add isShowDesc,
    /// desc, functionId and specialDesc, and they point to UI through OperateUiLocation records.
    /// </summary>
    public class OperateActivityConfigTbl : UnityEngine.ScriptableObject
    {
        public List<OperateActivityData> data;
    }

    /// <summary>
    /// openTime, closeTime, trailerTime and disappearTime are four separate ints, and the type
    /// enforces no order among them. isShowDesc is an int, so how desc visibility is read from it
    /// is up to the caller.
    /// </summary>
    [System.Serializable]
    public class OperateActivityData
    {
        public int id;
        public string name;
        public int type;
       
        public int isShowDesc;
        public string desc;
        public int openTime;
        public int closeTime;
        public int trailerTime;
        public int disappearTime;
        public List<int> rewards;

        /// <summary>
        /// address and buttonAddress are both panel-and-func pairs, so one row can point its own
        /// entry and its button at different panels.
        /// </summary>
        public OperateUiLocation address;
        public int functionId;
        public string specialDesc;
        public OperateUiLocation buttonAddress;
    }

    public class OperateActivityRewardConfigTbl : UnityEngine.ScriptableObject
    {
        public List<OperateActivityRewardData> data;
    }

    [System.Serializable]
    public class OperateActivityRewardCurrency
    {
        public string currency;
        public int value;
    }

    /// <summary>
    /// conditions is a list, so a reward row can require several OperateActivityCondition entries
    /// or none. percent is an int, so any fractional percentage has to be scaled before it is
    /// stored.
    /// </summary>
    [System.Serializable]
    public class OperateActivityRewardData
    {
        public int id;
        public string name;
        public string desc;
        public List<OperateActivityCondition> conditions;
        public int percent;
        public List<OperateActivityRewardCurrency> rewardCurrency;
        public List<OperateActivityRewardGoods> rewardGoods;
    }

    [System.Serializable]
    public class OperateActivityRewardGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    /// <summary>
    /// Unity's serializer does not keep null for fields of plain serializable classes. A row with
    /// no address configured still gets an OperateUiLocation instance, so readers should test its
    /// strings rather than the reference.
    /// </summary>
    [System.Serializable]
    public class OperateUiLocation
    {
        public string panel;
        public string func;
    }

    /// <summary>
    /// resList names resources as strings and may be empty. lv, taskId and loadType sit beside
    /// strategyType in the same row.
    /// </summary>
    [System.Serializable]
    public class PackageDownloadStrategy
    {
        public int strategyType;
        public int lv;
        public int taskId;
        public int loadType;
        public List<string> resList;
    }

    public class PackageDownloadStrategyTbl : UnityEngine.ScriptableObject
    {
        public List<PackageDownloadStrategy> data;
    }

    /// <summary>
    /// chance is an int beside id, num and bind. How chance values from several entries combine is
    /// decided by whoever reads the list.
    /// </summary>
    [System.Serializable]
    public class PackageGoodsList
    {
        public int id;
        public int num;
        public int bind;
        public int chance;
    }

    /// <summary>
    /// Holds two strings, ui and funx, like OperateUiLocation holds panel and func. Because the
    /// field names differ, the two are separate serialized shapes.
    /// </summary>
    [System.Serializable]
    public class PathAddress
    {
        public string ui;
        public string funx;
    }

    [System.Serializable]
    public class PeopleBuyGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    [System.Serializable]
    public class PeopleBuyPrice
    {
        public string type;
        public int price;
    }

    /// <summary>
    /// bodyHeight and bodyWidth are ints, so pet sizes are stored as whole numbers.
    /// </summary>
    [System.Serializable]
    public class PetData
    {
        public int petDocId;
        public string petName;
        public string petRes;
        public string headIcon;
        public int bodyHeight;
        public int bodyWidth;
    }

    public class PetDataTbl : UnityEngine.ScriptableObject
    {
        public List<PetData> data;
    }

    [System.Serializable]
    public class PkKingCurNum
    {
        public string cur;
        public int num;
    }

    /// <summary>
    /// condition, key and value are three ints with no fixed meaning here. The reader of an
    /// activation rule interprets them together.
    /// </summary>
    [System.Serializable]
    public class PlayerCardActiveConditions
    {
        public int condition;
        public int key;
        public int value;
    }

    [System.Serializable]
    public class PlayerCardCombinationAttr
    {
        public string attr;
        public int value;
    }

    /// <summary>
    /// Ties a career value to one NewAttrAddPer record, so combination bonuses can differ per
    /// career.
    /// </summary>
    [System.Serializable]
    public class PlayerCardCombinationAttrType
    {
        public int career;
        public NewAttrAddPer addAttr;
    }

    [System.Serializable]
    public class PlayerCardCombinationType
    {
        public int cardId;
        public int star;
    }

    [System.Serializable]
    public class PlayerCardCostCurrency
    {
        public string currency;
        public int value;
    }

    [System.Serializable]
    public class PlayerCardCostGoods
    {
        public int goodsId;
        public int num;
    }

    [System.Serializable]
    public class PlayerCardObtainAttr
    {
        public string attr;
        public int value;
    }

    [System.Serializable]
    public class PlayerFightKv
    {
        public string key;
        public int value;
    }

    /// <summary>
    /// Every row carries both level and career, so the same level can appear once for each career.
    /// nextLvExp is a long, so experience thresholds above int.MaxValue (2,147,483,647) fit. Every
    /// other stat stays an int.
    /// </summary>
    [System.Serializable]
    public class Playerlvcfg
    {
        public int level;
        public int career;
        public long nextLvExp;
        public int hpLim;
        public int mpLim;
        public int minDamage;
        public int maxDamage;
        public int attack;
        public int armor;
        public int magicAttack;
        public int magicResist;
        public int lightAttack;
        public int lightResist;
        public int iceAttack;
        public int iceResist;
        public int fireAttack;
        public int fireResist;
        public int thunderAttack;
        public int thunderResist;
        public int deepen;
        public int remission;
        public int elementDeepen;
        public int elementRemission;
        public int critical;
        public int criticalResist;
        public int hit;
        public int dodge;
        public int mpRecPow;
        public int maxResolveExp;
    }

    public class PlayerlvcfgTbl : UnityEngine.ScriptableObject
    {
        public List<Playerlvcfg> data;
    }

    /// <summary>
    /// Has the same x and y ints as Position, but the two are distinct types. ScenePos holds Pos
    /// records while Range holds Position records, so the two cannot be swapped.
    /// </summary>
    [System.Serializable]
    public class Pos
    {
        public int x;
        public int y;
    }

    [System.Serializable]
    public class Position
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// contentTime is a string, not a number, so any time value must be parsed by the reader.
    /// detilContent holds the body as a list of strings that may be empty.
    /// </summary>
    [System.Serializable]
    public class PostContentIdConfig
    {
        public int contentId;
        public string contentTitle;
        public string contentTime;
        public List<string> detilContent;
    }

    public class PostContentIdConfigTbl : UnityEngine.ScriptableObject
    {
        public List<PostContentIdConfig> data;
    }

    /// <summary>
    /// fun has type UiFunSs, which differs from the UiFunS used by Secretary. A value of one cannot
    /// be assigned to a field of the other.
    /// </summary>
    [System.Serializable]
    public class PowerFData
    {
        public int id;
        public string funName;
        public string funIcon;
        public string describe;
        public UiFunSs  fun;
        public int funId;
        public string decStr;
        public int power;
    }

    /// <summary>
    /// Each row holds one career and one named property with its int value, so several rows are
    /// needed to describe all the properties for a career.
    /// </summary>
    [System.Serializable]
    public class Powercfg
    {
        public int career;
        public string propertyname;
        public int propertyvalue;
    }

	public class PowercfgTbl : UnityEngine.ScriptableObject
	{
		public List<Powercfg> data;
	}

    /// <summary>
    /// Has the same times-plus-items shape as RandomItem, but its list holds
    /// PracticeTypeNumIsbindRate rather than TypeNumIsbindRate.
    /// </summary>
    [System.Serializable]
    public class PracticeItem
    {
        public int times;
        public List<PracticeTypeNumIsbindRate> items;
    }

    [System.Serializable]
    public class PracticeTypeNumIsbindRate
    {
        public int type;
        public int num;
        public int isBind;
        public int rate;
    }

    /// <summary>
    /// openCond holds a single OpenCondType record. reward is a list of RewardType entries that may
    /// be empty.
    /// </summary>
    [System.Serializable]
    public class Practicecfg
    {
        public int id;
        public string resourceId;
        public OpenCondType openCond;
        public int time;
        public List<RewardType> reward;
        public string sound;   //语音：参考MusicBgCfg
    }

	public class PracticecfgTbl : UnityEngine.ScriptableObject
	{
		public List<Practicecfg> data;
	}

    /// <summary>
    /// attr and allAttr share the GodEquipPropertyList type. costCurrencys and costGoods split the
    /// cost into currencies and goods, and isAllCost is an int whose reading is left to the caller.
    /// guides is a single RareWeaponGuideInfo, which keeps only panelPath and panelSubType.
    /// </summary>
    [System.Serializable]
    public class PraticeGodWeaponDataCfg
    {
        public int id;
        public string name;
		public int lv;
		public int career;//限定职业
		public List<StrNum> clientAttr;//前端显示属性数值
		public string legendDesr;//传奇说明
		public List<GodEquipCurrency> costCurrencys;
		public List<GodEquipGoods> costGoods;
		public int isAllCost;

		public List<GodEquipPropertyList> attr;
		public List<GodEquipPropertyList> allAttr;
		public string upDesr;
		public string activeDesr;//传奇激活预览描述
		public string panelPic;
		public RareWeaponGuideInfo guides ;
		public int maxLv;
    }

    /// <summary>
    /// Pairs one process value with a list of CriWeight entries, so every process value can carry
    /// its own weight table.
    /// </summary>
    [System.Serializable]
    public class ProcessCriWeight
    {
        public int process;
        public List<CriWeight> criWeights;
    }

    /// <summary>
    /// min and max are independent ints, and nothing in this type keeps min at or below max.
    /// </summary>
    [System.Serializable]
    public class Progress
    {
        public int min;
        public int max;
    }

    [System.Serializable]
    public class Property
    {
        public string name;
        public int value;
    }

    /// <summary>
    /// parms and forClient are free strings, so their format is fixed only by the code that parses
    /// them.
    /// </summary>
    [System.Serializable]
    public class PropertyAttr
    {
        public int key;
        public string parms;
        public string forClient;
    }

    [System.Serializable]
    public class PropertyList
    {
        public string propertyType;
        public int propertyValue;
    }

    [System.Serializable]
    public class PropertyMountSkill
    {
        public string name;
        public int value;
    }

    /// <summary>
    /// price is a list, so one item can be offered at several QuickPrice entries, each naming its
    /// own currency in valType.
    /// </summary>
    [System.Serializable]
    public class QuickBuyData
    {
        public int goodsId;
        public List<QuickPrice> price;
    }

    public class QuickBuyDataTbl : UnityEngine.ScriptableObject
    {
        public List<QuickBuyData> data;
    }

    [System.Serializable]
    public class QuickPrice
    {
        public string valType;
        public int val;
    }

    /// <summary>
    /// lv is a string rather than an int, so the reader must parse any level or range written
    /// there. time and reward are lists that may be empty.
    /// </summary>
    [System.Serializable]
    public class RandomEventContent
    {
        public string lv;
        public List<TimeDetail> time;
        public List<Goodsz> reward;
    }

    public class RandomEventContentTbl : UnityEngine.ScriptableObject
    {
        public List<RandomEventContent> data;
    }

    /// <summary>
    /// param1, param2 and param3 are generic ints whose meaning depends on eventType. mailTitle and
    /// mailContent are plain strings.
    /// </summary>
    [System.Serializable]
    public class RandomEventData
    {
        public int eventNum;
        public string eventName;
        public int eventType;
        public int param1;
        public int param2;
        public int param3;
        public List<RandomTaskRewardDataGoods> award;
        public string mailTitle;
        public string mailContent;
    }

    /// <summary>
    /// Has the same times-plus-items shape as PracticeItem, but with TypeNumIsbindRate entries.
    /// </summary>
    [System.Serializable]
    public class RandomItem
    {
        public int times;
        public List<TypeNumIsbindRate> items;
    }

    [System.Serializable]
    public class RandomTaskRewardDataGoods
    {
        public int gid;
        public int number;
        public int bind;
    }

    [System.Serializable]
    public class Range
    {
        public Position lt;
        public Position rd;
    }

    [System.Serializable]
    public class RankGuildDungeonRewardItem
    {
        public int rank;
        public List<GuildDungeonRewardItem> guildDungeonRewardItem;
    }

	/// <summary>
	/// Guide rows keep panel paths and subtypes as strings, so a reader resolves them by exact
	/// text.
	/// </summary>
	[System.Serializable]
	public class RareEquipGuideInfo
	{
		public string panelPath;
		public string panelSubType;
		public string guideTitle;
		public string guideDes;
		public string iconName;
	}

	[System.Serializable]
	public class RareEquipGuidecfg
	{
		public int id;
		public List<RareEquipGuideInfo> guides;

	}

	public class RareEquipGuidecfgTbl : UnityEngine.ScriptableObject
	{
		public List<RareEquipGuidecfg> data;
	}

	[System.Serializable]
	public class RareWeaponGuideInfo
	{
		public string panelPath;
		public string panelSubType;
	}

    /// <summary>
    /// rate and chance are two ints, so any scaling from these ints to a probability is the
    /// reader's choice.
    /// </summary>
    [System.Serializable]
    public class RateChance
    {
        public int rate;
        public int chance;
    }

    /// <summary>
    /// Attaches a list of CurNum costs to one rate value, so every rate can cost several
    /// currencies.
    /// </summary>
    [System.Serializable]
    public class RateCost
    {
        public int rate;
        public List<CurNum> cost;
    }

    [System.Serializable]
    public class RechargeConsumeActivityCondition
    {
        public int conditionType;
        public int value;
    }

    /// <summary>
    /// openCondition, closeCondition and disappearTime all use OpenCloseCondition, so the three
    /// moments share one shape. rewards holds bare int ids.
    /// </summary>
    [System.Serializable]
    public class RechargeConsumeActivityConfig
    {
        public int id;
        public string name;
        public int type;
        public string desc;
        public OpenCloseCondition openCondition;
        public OpenCloseCondition closeCondition;
        public OpenCloseCondition disappearTime;
        public List<int> rewards;
    }

    public class RechargeConsumeActivityConfigTbl : UnityEngine.ScriptableObject
    {
        public List<RechargeConsumeActivityConfig> data;
    }

    public class RechargeConsumeActivityRewardConfigTbl : UnityEngine.ScriptableObject
    {
        public List<RechargeConsumeActivityRewardData> data;
    }

    [System.Serializable]
    public class RechargeConsumeActivityRewardCurrency
    {
        public string currency;
        public int value;
    }

    /// <summary>
    /// rewardGoods holds CareerRechargeConsumeActivityRewardGoods entries, not
    /// RechargeConsumeActivityRewardGoods. rewardType and accLimit are single records, while
    /// conditions and rewardCurrency are lists.
    /// </summary>
    [System.Serializable]
    public class RechargeConsumeActivityRewardData
    {
        public int id;
        public string name;
        public string desc;
        public List<RechargeConsumeActivityCondition> conditions;
        public int percent;
        public RechargeConsumeActivityRewardType rewardType;
        public List<RechargeConsumeActivityRewardCurrency> rewardCurrency;
        public List<CareerRechargeConsumeActivityRewardGoods> rewardGoods;
        public AccompishLimit accLimit;
    }

    [System.Serializable]
    public class RechargeConsumeActivityRewardGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    [System.Serializable]
    public class RechargeConsumeActivityRewardType
    {
        public int conditionType;
        public int value;
    }

    /// <summary>
    /// yuanbao and rmb are ints, so amounts are whole units. giftValue and firstGiftValue share the
    /// GiftValue type, and proId is a string id.
    /// </summary>
    [System.Serializable]
    public class RechargeData
    {
        public int index;
        public int yuanbao;
        public int rmb;
        public GiftValue giftValue;
        public GiftValue firstGiftValue;
        public int resId;
        public string proId;
        public int isShow;
        public int stall;
    }

    public class RechargeDataTbl : UnityEngine.ScriptableObject
    {
        public List<RechargeData> data;
    }

    [System.Serializable]
    public class RecipeSubtype
    {
        public string subtype;
        public string subtypedes;
    }

    [System.Serializable]
    public class RecipeType
    {
        public string type;
        public string typedes;
    }

    /// <summary>
    /// costMoney and costCurrencys are both List&lt;GodEquipCurrency&gt;, so a row can list
    /// currency costs in two places. limit uses the same GodEquipPropertyList type as the
    /// attributes.
    /// </summary>
    [System.Serializable]
    public class RefreshGodWeaponDataCfg
    {
        public int id;
        public string name;
		public int career;//限定职业
		public List<GodEquipGoods> costGoods;
		public List<GodEquipCurrency> costMoney;
		public List<GodEquipCurrency> costCurrencys;
		public int isAllCost;

		public string leftPic;
		public string upPic;
		public List<GodEquipPropertyList> limit;
    }

    /// <summary>
    /// Stores CfgRename rows under the name RenameDataTbl, so the table name and row type do not
    /// share a prefix.
    /// </summary>
    public class RenameDataTbl : UnityEngine.ScriptableObject
    {
        public List<CfgRename> data;
    }

    [System.Serializable]
    public class ReplaceCurrencyCost
    {
        public string type;
        public int value;
    }

    [System.Serializable]
    public class ReplaceGoodsCost
    {
        public int goodsId;
        public int value;
    }

    [System.Serializable]
    public class RepurchaseCurrency
    {
        public string currencyType;
        public int number;
    }

    /// <summary>
    /// costMoney is one MoneyType, while restoreCurrency is a list of MoneyType.
    /// restoreStrengGoods, restoreLuckGoods and restoreSpirit all use StrengLuckType.
    /// </summary>
    [System.Serializable]
    public class Resolvecfg
    {
        public int id;
        public int goodsId;
        public MoneyType costMoney;
        public List<MaterialType> restoreGoods;
        public List<StrengLuckType> restoreStrengGoods;
        public List<StrengLuckType> restoreLuckGoods;
        public List<MoneyType> restoreCurrency;
        public List<StrengLuckType> restoreSpirit;
    }

    public class ResolvecfgTbl : UnityEngine.ScriptableObject
    {
        public List<Resolvecfg> data;
    }

    [System.Serializable]
    public class Reward
    {
        public int gid;
        public int number;
        public int bind;
    }

    /// <summary>
    /// conditionRange, playerCondition and conditionParm gate a list of LivenessCurrency entries.
    /// conditionParm is a string, so the reader parses it.
    /// </summary>
    [System.Serializable]
    public class RewardCurrency
    {
        public int conditionRange;
        public int playerCondition;
        public string conditionParm;
        public List<LivenessCurrency> currency;
    }

    [System.Serializable]
    public class RewardData
    {
        public int itemId;
        public int num;
        public int goodBindType;
        public int percentage;
    }

    [System.Serializable]
    public class RewardDay
    {
        public string rewtype;
        public int num;
    }

    [System.Serializable]
    public class RewardGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    [System.Serializable]
    public class RewardGoodsType
    {
        public int cfgId;
        public int num;
        public int bind;
    }

    /// <summary>
    /// randomRatio sits beside a list of RewardInfoDest groups, so one RewardInfo can hold several
    /// draw groups.
    /// </summary>
    [System.Serializable]
    public class RewardInfo
    {
        public int randomRatio;
        public List<RewardInfoDest> rewardInfoDest;
    }

    /// <summary>
    /// randomCount, isFilter, randomWay and exWeight are ints that shape a draw over lists. The
    /// draw itself is done by code that reads these fields, not by this type.
    /// </summary>
    [System.Serializable]
    public class RewardInfoDest
    {
        public int randomCount;
        public int isFilter;
        public int randomWay;
        public int exWeight;
        public List<RewardData> lists;
    }

    [System.Serializable]
    public class RewardTitleType
    {
        public int type;
        public int id;
    }

    [System.Serializable]
    public class RewardType
    {
        public int type;
        public int num;
        public int isBind;
    }

    [System.Serializable]
    public class Rewards
    {
        public int gid;
        public int number;
        public int bind;
    }

    [System.Serializable]
    public class SaleCurrency
    {
        public string currentcy;
        public int count;
    }

    [System.Serializable]
    public class SaleGood
    {
        public int goodId;
        public int count;
        public int bind;
    }

    /// <summary>
    /// goods and currency hold Gnb and Cv records. rewardID is a list of GoodsSkybox entries
    /// despite its singular name.
    /// </summary>
    [System.Serializable]
    public class SceneChestInfo
    {
        public int id;
        public List<Gnb> goods;
        public List<Cv> currency;
        public string resID;
        public List<GoodsSkybox> rewardID;
    }

    public class SceneChestInfoTbl : UnityEngine.ScriptableObject
	{
		public List<SceneChestInfo> data;
	}

    /// <summary>
    /// beginTime, endTime, refreshTime and reliveTime are strings, so the reader parses their
    /// format. range is one Range record, and the drop fields are separate lists that can each be
    /// empty.
    /// </summary>
    [System.Serializable]
    public class SceneMon
    {
        public int index;
        public int sceneId;
        public int monId;
        public string monname;
        public int number;
        public Range range;
        public string beginTime;
        public string endTime;
        public string refreshTime;
        public string reliveTime;
        public List<AwardValue> rewardValues;
        public string dropVest;
        public List<RewardInfo> commonDropGoods;
        public List<AwardValue> commonDropHonor;
        public List<RewardInfo> specDropGoods;
        public List<CurrencyInfo> dropCurrency;
        public int showMinimap;
    }

	public class SceneMonTbl : UnityEngine.ScriptableObject
	{
		public List<SceneMon> data;
	}

    /// <summary>
    /// Groups Pos records under one scene int, so a single entry can list many points in the same
    /// scene.
    /// </summary>
    [System.Serializable]
    public class ScenePos
    {
        public int scene;
        public List<Pos> pos;
    }

	public class SceneTbl : UnityEngine.ScriptableObject
	{
		public List<SceneTemplate> data;
	}

    /// <summary>
    /// A scene's numeric fields are ints read as settings or flags by other code. initPositions and
    /// releavePositions are lists of Range records.
    /// </summary>
    [System.Serializable]
    public class SceneTemplate
    {
        /// <summary>Scene types (sceneType): 0 none, 1 main city, 2 outdoor, 5 guild manor war, 10 and 11 camp war, 13 king PK, 1000-2000 single dungeons.</summary>
        public enum SceneType { NONE = 0, MAIN_CITY = 1, OUTDOOR = 2, GUILDMANOR = 5, CAMP_PVP = 10, GUJI_PVP = 11, KING_PVP = 13, CLASS_PVP = 17, SINGLE_MIN = 1000, SINGLE_MAX = 2000 }
        /// <summary>
        /// sceneType is stored as an int, not as SceneType, so comparisons need a cast: a row with
        /// sceneType 2 matches (int)SceneType.OUTDOOR. A value such as 1500 has no named member and
        /// falls between SINGLE_MIN and SINGLE_MAX, so those two bound a range check rather than a
        /// switch case.
        /// </summary>
        public int sceneId;
        /// <summary>
        /// 场景类型
        /// </summary>
		public int sceneType;
		public string sceneName;
        /// <summary>
        /// 小地图图标名字
        /// </summary>
        public string sceneIconName;
        /// <summary>
        /// 场景大图名字
        /// </summary>
        public string sceneBgName;
        /// <summary>
        /// 场景资源id
        /// </summary>
        public int resId;
        /// <summary>
        /// 场景遮罩id  用于场景阻挡信息 服务器生成资源
        /// </summary>
        public int maskId;
        /// <summary>
        /// 小地图图片id
        /// </summary>
        public string smallMapId;
        /// <summary>
        /// 角色初始位置
        /// </summary>
        public List<Range> initPositions;
        /// <summary>
        /// 传送后出现位置和角色初始位置保持一致
        /// </summary>
        public List<Range> releavePositions;
		/// <summary>
		/// safeArea, acrossPerson, acrossMonster and monsterOverlapping are ints, so the int stored
		/// decides what the reader sees, with no bool conversion in the type.
		/// </summary>
		public int safeArea;
		public List<Condition> enterCond;//进入条件
		public List<int> elem;
		public List<NpcPosition> npc;
		public int acrossPerson;
		public int acrossMonster;
		public int monsterOverlapping;
		public int maxPerson;//玩家上限
		public List<int> banSkills;
		public List<int> banGoodslist;
		/// <summary>
		/// pkType, mount, relive, relivePanel and reliveTeam are independent ints, and this type
		/// does not forbid any combination of them.
		/// </summary>
		public int pkType;
		public int mount;
        public int joinTeam;//限制队伍操作（创建，加入，邀请）
        public int	enterTeamDungeon;//是否允许进入组队副本
		public int relive;
		public int relivePanel;
		public int reliveTeam;
        public int isSingle;
		/// <summary>
		/// waveCount and waveReward are stored separately, so this type does not check that the
		/// number of waveReward entries matches waveCount.
		/// </summary>
		public int waveCount;
		public List<WaveNumType> waveReward;
		/// <summary>
		/// 浏览类型
		/// </summary>
		public int viewType;
		/// <summary>
		/// 浏览玩家个数
		/// </summary>
		public int viewPlayerCount;
		/// <summary>
		/// 场景BGM
		/// </summary>
		public string sceneBgm;
		/// <summary>
		/// 是否可以飞行
		/// </summary>
		public int canFly;
		/// <summary>
		/// 挂机（自动）战斗开关
		/// </summary>
		public int autoAttack;
		/// <summary>
		/// 切换自动战斗判断等级标准
		/// </summary>
		public int toAutoAttackLv;
		/// <summary>
		/// 切换自动战斗开关操作时间间隔
		/// </summary>
		public int toAutoAttackWaitTime;
		/// <summary>
		/// 交互对象类型
		/// </summary>
		public int autoAttackType;
		/// <summary>
		/// 拾取物品逻辑类型（如只拾取归属玩家的物品...）
		/// </summary>
		public int pickUpType;
    }

    /// <summary>
    /// fun has type UiFunS, not the UiFunSs used by PowerFData. lv is an int beside the display
    /// strings.
    /// </summary>
    [System.Serializable]
    public class Secretary
    {
        public int id;
		public string btnName;
        public string funIcon;
        public string funName;
        public int lv;
        public string describe;
        public UiFunS fun;
        public string decStr;
    }

    public class SecretaryDataTbl : UnityEngine.ScriptableObject
    {
        public List<Secretary> data;
    }

    /// <summary>
    /// key and opear are ints while value is a string, so the reader interprets value according to
    /// key and opear.
    /// </summary>
    [System.Serializable]
    public class ShopBuyOrShow
    {
        public int key;
        public int opear;
        public string value;
    }

    [System.Serializable]
    public class ShopPrice
    {
        public string type;
        public int price;
    }

    /// <summary>
    /// time is a string whose format depends on type, so parsing is left to the reader.
    /// </summary>
    [System.Serializable]
    public class ShopShowTime
    {
        public int type;
        public string time;
    }

    [System.Serializable]
    public class ShowItem
    {
        public int lv;
        public List<int> itemlist;
    }

    /// <summary>
    /// type is a string here but an int in SignAwardTypeNumIsBind. The two sign reward lists
    /// therefore identify rewards differently.
    /// </summary>
    [System.Serializable]
    public class SignAwardTypeNum
    {
        public string type;
        public int num;
    }

    [System.Serializable]
    public class SignAwardTypeNumIsBind
    {
        public int type;
        public int num;
        public int isBind;
    }

    public class SignDataTbl : UnityEngine.ScriptableObject
    {
        public List<SignTemplate> data;
    }

    /// <summary>
    /// item holds int-typed rewards and value holds string-typed ones, so one sign row can grant
    /// both kinds.
    /// </summary>
    [System.Serializable]
    public class SignTemplate
    {
        public int index;
        public int type;
        public List<SignAwardTypeNumIsBind> item;
        public List<SignAwardTypeNum> value;
    }

    [System.Serializable]
    public class SingleEscortCond
    {
        public int cond;
        public int value;
    }

    [System.Serializable]
    public class SingleEscortPathEnd
    {
        public int npc;
        public int scene;
    }

    /// <summary>
    /// value is a string while index, type and target are ints. How value is parsed depends on
    /// type.
    /// </summary>
    [System.Serializable]
    public class SkillEffect
    {
        public int index;
        public int type;
        public int target;
        public string value;
    }

    /// <summary>
    /// effectPosition and effectDelay are ints beside the string effectResId. No unit for
    /// effectDelay is fixed in this type.
    /// </summary>
    [System.Serializable]
    public class SkillEffectPositionInfo
    {
        public string effectResId;
        public int effectPosition;
        public int effectDelay;//特效延迟时间
    }

    /// <summary>
    /// frams is an int count read together with effectStartType.
    /// </summary>
    [System.Serializable]
    public class SkillEffectStartTime
    {
        public int effectStartType;
        public int frams;
    }

    [System.Serializable]
    public class SkillFuwenLv
    {
        public int skill;
        public int fuwen;
        public int lv;
    }

    [System.Serializable]
    public class SkillGroup
    {
        public int career;
        public int skillId;
        public int groupId;
    }

    public class SkillGroupTbl : UnityEngine.ScriptableObject
    {
        public List<SkillGroup> data;
    }

    [System.Serializable]
    public class SkillNum
    {
        public int skill;
        public int num;
    }

    /// <summary>
    /// beginResId, flyResId and endResId are lists, so each phase can show several effects. The
    /// four SkillEffectStartTime fields time the begin, fly, end and hurt effects separately.
    /// useCond and useCost share the UseCond type.
    /// </summary>
    [System.Serializable]
    public class Skillcfg
    {
        public int id;
        public string name;
        public string desc;
        public List<int> descValue;
        public string descNext;
        public int icon;
        public int direction;
		public List<SkillEffectPositionInfo> beginResId;
		public List<SkillEffectPositionInfo> flyResId;
		public List<SkillEffectPositionInfo> endResId;
		public int level;
		public int type;
		public int cdTime;
		public int pubCdTime;
		public int career;
		public int distance;
		public int target;
		public int range;
		public List<UseCond> useCond;
		public List<UseCond> useCost;
		public List<SkillEffect> useEffect;
		public int combat;
		public int scaleSize;
        public int delayHurt;//技能延时伤害时间
        public SkillEffectStartTime beginEffectStartTime ;
        public SkillEffectStartTime flyEffectStartTime;
        public SkillEffectStartTime endEffectStartTime;
        public SkillEffectStartTime hurtEffectStartTime;
        public int attackPosition;//技能作用在人物哪个位置
    }

    public class SkillcfgTbl : UnityEngine.ScriptableObject
    {
        public List<Skillcfg> data;
    }

    /// <summary>
    /// condition, costCur and costGoods are lists of different record types. A row can need several
    /// conditions and costs, or none.
    /// </summary>
    [System.Serializable]
    public class Skillupcfg
    {
        public int id;
        public int level;
        public List<UpConds> condition;
        public List<UpCostsCurrency> costCur;
        public List<UpCostGoods> costGoods;
    }

    public class SkillupcfgTbl : UnityEngine.ScriptableObject
    {
        public List<Skillupcfg> data;
    }

    /// <summary>
    /// Pairs a soulLv with a playerLv, and this type does not enforce any order or relation between
    /// the two ints.
    /// </summary>
    [System.Serializable]
    public class SoulLvPlayerLv
    {
        public int soulLv;
        public int playerLv;
    }

}
