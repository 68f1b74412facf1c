/*
 * Declares the data shapes for a set of game configuration tables. There are two kinds of class.
 * Plain record classes marked [System.Serializable] hold only public fields of int, string, List
 * or other records. ScriptableObject table classes each hold a single public List named data of
 * one record type. No class here has a constructor or a method, so none of them indexes, validates
 * or defaults anything. Any lookup by id has to scan data or build its own map from it. Values
 * reach a record only through Unity's serializer filling the fields of a loaded table asset, or
 * through code that assigns them directly.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using Config;


namespace Config
{
/// <summary>
/// The largest record in this group, and it nests lists of many other record types. No field has an
/// initializer, so an instance made with new in code has 0 in every int and null in every list and
/// nested record until something assigns them.
/// </summary>
[System.Serializable]
public class DungeonTemplate
{
	/// <summary>
	/// Unity stores a serialized field under its field name, so renaming this or any other field
	/// here drops its value from assets that already exist.
	/// </summary>
	public int dungeonId;
	public int dungeonLayer;
	public int type;
	public int sceneId;
	public string dungeonName;
	public List<string> background;
	public int reqMainTask;
	public int reqLevel;
	public int innerLevel;
	public int reqLayer;
	public List<CurNum> resetCost;
	public List<CostInfo> enterCost;
	public int enterCount;
	public int enterPower;
	public int enterCountForFree;
	public int accomplishedCount;
	public int playerCountLimit;
	public int monLimit;
	public List<Cond> conds;
	public List<MonTypeNum> condsSuccess;
	public List<MonTypeNum> condsFail;
	public int treatTimeout;
	public int treatDie;
	public int treatAllMonDie;
	public int lifeTime;
	/// <summary>
	/// Kept as raw text: nothing in this file parses it, so its format is fixed entirely by the
	/// code that reads it.
	/// </summary>
	public string passCondition;
	public int oneKeyTime;
	public int threeStarsTime;
	public int twoStarsTime;
	public TimeTimeTimes mainExtraTimesTime;
	public TimeTime mainMultiRewardTime;
	public List<CareerReward> mainReward;
	public List<CareerReward> mainMultiReward;
	public List<IdNums> mainOutput;
	public DamageRewardInfo guildDamageDrop;
	public List<WaveDungeonTypeNum> bossReward;
	public DungeonDisplayReward bossRewardPreview;
	/// <summary>
	/// Both tower lists use DungeonTypeNum, a type/num/isBind triple, rather than the MonTypeNum or
	/// WaveDungeonTypeNum used by the condition and boss fields.
	/// </summary>
	public List<DungeonTypeNum> towerShowItem;
	public List<DungeonTypeNum> towerMustItems;
	public List<DungeonAwardValue> towerValues;
}
}
namespace Config
{
[System.Serializable]
public class DungeonTimeGoods
{
	public int time;
	public List<DungeonGoodsChance> goods;
}
}
namespace Config
{
[System.Serializable]
public class DungeonTimeTimes
{
	public int time;
	public int times;
}
}
namespace Config
{
/// <summary>
/// This triple is shared: DungeonTemplate's towerShowItem and towerMustItems use it, and so does
/// the goods field of GoodsWeight. Adding or retyping a field here changes all three.
/// </summary>
[System.Serializable]
public class DungeonTypeNum
{
	public int type;
	public int num;
	public int isBind;
}
}
namespace Config
{
[System.Serializable]
public class EffectValue
{
	public int skillId;
	public string effectType;
	public List<CountTypeSuit> value;
}
}
namespace Config
{
/// <summary>
/// One row of EnergyBuyDataTbl. price is a list, so a single row can carry several QuickPrice
/// entries.
/// </summary>
[System.Serializable]
public class EnergyBuy
{
	public int count;
	public int value;
	public List<QuickPrice> price;
}
}
namespace Config
{
/// <summary>
/// This is the first of the table classes, and the same pattern repeats below. Unity serializes the
/// data list with the asset. The element class must keep [System.Serializable], or its rows are not
/// stored.
/// </summary>
public class EnergyBuyDataTbl : ScriptableObject
{
	public List<EnergyBuy> data;
}
}
namespace Config
{
[System.Serializable]
public class EnergyPriceType
{
	public int order;
	public string valueType;
	public int num;
}
}
namespace Config
{
/// <summary>
/// EquipAttr and EquipAttrList have the same two-list layout but different element types. This one
/// uses PropertyList, and it is the type of Goodscfg.equipAttr. EquipAttrList uses
/// EquipPropertyList, so the two are not interchangeable.
/// </summary>
[System.Serializable]
public class EquipAttr
{
	public List<PropertyList> addProperty;
	public List<PropertyList> percentageProperty;
}
}
namespace Config
{
[System.Serializable]
public class EquipAttrList
{
	public List<EquipPropertyList> addProperty;
	public List<EquipPropertyList> percentageProperty;
}
}
namespace Config
{
[System.Serializable]
public class EquipEquipRepurchaseConfig
{
	public int lv;
	public int equipType;
	public List<RepurchaseCurrency> repurchaseMoney;
	public int effectiveDays;
}
}
namespace Config
{
[System.Serializable]
public class EquipInsureConfig
{
	public int no;
	public int type;
	public int equipNo;
	public NeedCurrency insureMoney;
	public int insureMax;
}
}
namespace Config
{
/// <summary>
/// Element of EquipAttrList: a property name paired with an int value, so this record cannot hold a
/// fractional value.
/// </summary>
[System.Serializable]
public class EquipPropertyList
{
	public string propertyName;
	public int propertyValue;
}
}
namespace Config
{
/// <summary>
/// Element of Goodscfg.maxRandNum: a num paired with a ratio, both ints.
/// </summary>
[System.Serializable]
public class EquipRandNumber
{
	public int num;
	public int ratio;
}
}
namespace Config
{
[System.Serializable]
public class EvolutionCostCurrency
{
	public string type;
	public int value;
}
}
namespace Config
{
[System.Serializable]
public class EvolutionGoodsPackage
{
	public int type;
	public List<EvolutionPackageGoodsList> goodsList;
}
}
namespace Config
{
[System.Serializable]
public class EvolutionGoodsType
{
	public int cfgId;
	public int num;
}
}
namespace Config
{
/// <summary>
/// Has the same four int fields as GradualePackageGoodsList, but the two are separate types, so a
/// change to one is not carried over to the other.
/// </summary>
[System.Serializable]
public class EvolutionPackageGoodsList
{
	public int id;
	public int num;
	public int bind;
	public int chance;
}
}
namespace Config
{
/// <summary>
/// Row type of EvolutioncfgTbl. It costs one EvolutionCostCurrency and one EvolutionGoodsType. Its
/// output is a list of EvolutionGoodsPackage, and each package lists EvolutionPackageGoodsList
/// entries that carry a chance value.
/// </summary>
[System.Serializable]
public class Evolutioncfg
{
	public int id;
	public List<EvolutionGoodsPackage> output;
	public EvolutionCostCurrency costCurrency;
	public EvolutionGoodsType costGoods;
}
}
namespace Config
{
public class EvolutioncfgTbl : ScriptableObject
{
	public List<Evolutioncfg> data;
}
}
namespace Config
{
[System.Serializable]
public class ExceptType
{
	public string type;
	public List<int> list;
}
}
namespace Config
{
[System.Serializable]
public class ExhangePeopleBuyGoods
{
	public int goodsId;
	public int number;
	public int bind;
}
}
namespace Config
{
/// <summary>
/// Row type of ExpTemplateTbl. mon and resource are strings, values is a list of ValueTypeNum, and
/// items is a list of PracticeTypeNumIsbindRate. The single nested record is mainLineChapter.
/// </summary>
[System.Serializable]
public class ExpTemplate
{
	public int id;
	public int para;
	public int loc;
	public string mon;
	public string resource;
	public List<ValueTypeNum> values;
	public string desc;
	public int hp;
	public int power;
	public ChapterLayer mainLineChapter;
	public List<PracticeTypeNumIsbindRate> items;
}
}
namespace Config
{
public class ExpTemplateTbl : ScriptableObject
{
	public List<ExpTemplate> data;
}
}
namespace Config
{
[System.Serializable]
public class ExtraAttrAddPercent
{
	public List<PropertyList> add;
	public List<PropertyList> percent;
}
}
namespace Config
{
[System.Serializable]
public class ExtraType
{
	public string keyName;
	public int value;
}
}
namespace Config
{
/// <summary>
/// type is an int but value is a string, so any numeric use of value has to be parsed by whoever
/// reads it.
/// </summary>
[System.Serializable]
public class FashionActiveCond
{
	public int type;
	public string value;
}
}
namespace Config
{
/// <summary>
/// Wraps one list of conditions. Unity does not serialize a
/// List&lt;List&lt;FashionActiveCond&gt;&gt; field, and this wrapper is what lets foreverCond and
/// timeCond hold several groups of conditions each.
/// </summary>
[System.Serializable]
public class FashionActiveConds
{
	public List<FashionActiveCond> actives;
}
}
namespace Config
{
[System.Serializable]
public class FashionCurrencyCost
{
	public string type;
	public int value;
}
}
namespace Config
{
/// <summary>
/// Costs come in a permanent form and a timed form, for both the Cond and the Buy groups. Each
/// timed form is a list of FashionTime*Cost records that pair a day value with their own cost list,
/// so one fashion can list several priced durations.
/// </summary>
[System.Serializable]
public class FashionData
{
	public int id;
	public string name;
	public int type;
	public int startTime;
	public int endTime;
	public List<FashionActiveConds> foreverCond;
	public List<FashionActiveConds> timeCond;
	public List<FashionCurrencyCost> foreverCondCurrencyCost;
	public List<FashionGoodsCost> foreverCondGoodsCost;
	public List<FashionTimeCurrencyCost> timeCondCurrencyCost;
	public List<FashionTimeGoodsCost> timeCondGoodsCost;
	public List<FashionCurrencyCost> foreverBuyCurrencyCost;
	public List<FashionGoodsCost> foreverBuyGoodsCost;
	public List<FashionTimeCurrencyCost> timeBuyCurrencyCost;
	public List<FashionTimeGoodsCost> timeBuyGoodsCost;
	public string timeActiveDesc;
	public string foreverActiveDesc;
	/// <summary>
	/// Properties are split into one field per career name. Adding a career means adding a field
	/// here and filling it in every asset.
	/// </summary>
	public List<FashionProperty> warriorFashionProperty;
	public List<FashionProperty> mageFashionProperty;
	public List<FashionProperty> taoistFashionProperty;
	/// <summary>
	/// Resource ids are split into man and woman sets of four strings each. A reader picks one set
	/// by sex and then one field by where the id is used.
	/// </summary>
	public string manPanelResId;
	public string manSceneResId;
	public string manGoodsResId;
	public string manGoodsShowId;
	public string womanPanelResId;
	public string womanSceneResId;
	public string womanGoodsResId;
	public string womanGoodsShowId;
}
}
namespace Config
{
[System.Serializable]
public class FashionGoodsCost
{
	public int goodsId;
	public int number;
}
}
namespace Config
{
[System.Serializable]
public class FashionProperty
{
	public string name;
	public int value;
}
}
namespace Config
{
/// <summary>
/// Pairs one day value with a list of currency costs. FashionTimeGoodsCost below has the same
/// layout, with goods costs in place of currencies.
/// </summary>
[System.Serializable]
public class FashionTimeCurrencyCost
{
	public int day;
	public List<FashionCurrencyCost> value;
}
}
namespace Config
{
[System.Serializable]
public class FashionTimeGoodsCost
{
	public int day;
	public List<FashionGoodsCost> value;
}
}
namespace Config
{
/// <summary>
/// FbRewardCfg has the same five fields as FeedbackRewardCfg. FeedbackRewardCfgTbl stores this
/// type.
/// </summary>
[System.Serializable]
public class FbRewardCfg
{
	public int id;
	public int type;
	public string targetDesc;
	public string target;
	public List<TypeNumIsbind> reward;
}
}
namespace Config
{
/// <summary>
/// startTime is an OpenTime record, while endTime and closeTime are plain ints, so the start and
/// end of the window are read in different ways.
/// </summary>
[System.Serializable]
public class FeedbackControlCfg
{
	public int id;
	public int type;
	public int openDays;
	public int conds;
	public OpenTime startTime;
	public int endTime;
	public int closeTime;
	public int tips;
	public int tipsTimes;
	public int tipsInterval;
	public string name;
	public string activityDesc;
	public string timeDesc;
}
}
namespace Config
{
public class FeedbackControlCfgTbl : ScriptableObject
{
	public List<FeedbackControlCfg> data;
}
}
namespace Config
{
[System.Serializable]
public class FeedbackRewardCfg
{
	public int id;
	public int type;
	public string targetDesc;
	public string target;
	public List<TypeNumIsbind> reward;
}
}
namespace Config
{
/// <summary>
/// Its rows are FbRewardCfg, not FeedbackRewardCfg. Edits meant for this table's rows belong in
/// FbRewardCfg.
/// </summary>
public class FeedbackRewardCfgTbl : ScriptableObject
{
	public List<FbRewardCfg> data;
}
}
namespace Config
{
public class FindBackConfigDataTbl : ScriptableObject
{
	public List<CfgFindBack> data;
}
}
namespace Config
{
public class FindBackRewardDataTbl : ScriptableObject
{
	public List<CfgFindBackReward> data;
}
}
namespace Config
{
[System.Serializable]
public class FinishTips
{
	public int finishTipsType;
	public string value;
}
}
namespace Config
{
public class FirstRechargeGiftDataTbl : ScriptableObject
{
	public List<GiftData> data;
}
}
namespace Config
{
/// <summary>
/// Both parts are strings. FunctionOpenCfg holds one of these in fmOpenCond, plus a separate
/// fmOpenCondDesc text.
/// </summary>
[System.Serializable]
public class FmOpenCond
{
	public string fmOpenWay;
	public string fmOpenAtom;
}
}
namespace Config
{
public class FriendInviteConfigTbl : ScriptableObject
{
	public List<FriendInviteData> data;
}
}
namespace Config
{
[System.Serializable]
public class FriendInviteData
{
	public int id;
	public string desc;
	public List<InviteCondition> condition;
	public List<RewardGoods> rewardGoods;
}
}
namespace Config
{
[System.Serializable]
public class FruitAttr
{
	public string attr;
	public int goodsId;
	public string desc;
}
}
namespace Config
{
public class FruitAttrGoodsDataTbl : ScriptableObject
{
	public List<FruitAttr> data;
}
}
namespace Config
{
/// <summary>
/// Limits are listed per level and split into one field per career name, the same split FashionData
/// uses for properties.
/// </summary>
[System.Serializable]
public class FruitLimitCfg
{
	public int level;
	public List<AttrNum> warrior;
	public List<AttrNum> mage;
	public List<AttrNum> taoist;
}
}
namespace Config
{
public class FruitLimitDataTbl : ScriptableObject
{
	public List<FruitLimitCfg> data;
}
}
namespace Config
{
[System.Serializable]
public class FunExString
{
	public string keyStr;
	public string valueStr;
}
}
namespace Config
{
/// <summary>
/// FuncCfg repeats every FunctionCfg field and adds parentId, isActivityOpen, isClickDisapper,
/// activityOpenPretime, showDay and showText. Each has its own table, so a field meant for both has
/// to be added to each class.
/// </summary>
[System.Serializable]
public class FuncCfg
{
	public int id;
	public string icon;
	public string name;
	public UiLocation ui;
	public int typeIndex;
	public int openIndex;
	public int parentId;
	public int openHint;
	public int needPointHint;
	public int pointLimit;
	public int needExtendShow;
	public int willHideInSpecial;
	public int defaultOrder;
	public int isActivityOpen;
	public int isClickDisapper;
	public int activityOpenPretime;
	public int showDay;
	public string showText;
}
}
namespace Config
{
public class FuncCfgTbl : ScriptableObject
{
	public List<FuncCfg> data;
}
}
namespace Config
{
/// <summary>
/// Its fields are the same as FunctionIndexCfg's (id, typeDesc, buildLocation), but it belongs to
/// FuncIndexCfgTbl rather than FunctionIndexCfgTbl.
/// </summary>
[System.Serializable]
public class FuncIndexCfg
{
	public int id;
	public string typeDesc;
	public int buildLocation;
}
}
namespace Config
{
public class FuncIndexCfgTbl : ScriptableObject
{
	public List<FuncIndexCfg> data;
}
}
namespace Config
{
[System.Serializable]
public class FunctionCfg
{
	public int id;
	public string icon;
	public string name;
	public UiLocation ui;
	public int typeIndex;
	public int openIndex;
	public int openHint;
	public int needPointHint;
	public int pointLimit;
	public int needExtendShow;
	public int willHideInSpecial;
	public int defaultOrder;
}
}
namespace Config
{
public class FunctionCfgTbl : ScriptableObject
{
	public List<FunctionCfg> data;
}
}
namespace Config
{
[System.Serializable]
public class FunctionIndexCfg
{
	public int id;
	public string typeDesc;
	public int buildLocation;
}
}
namespace Config
{
public class FunctionIndexCfgTbl : ScriptableObject
{
	public List<FunctionIndexCfg> data;
}
}
namespace Config
{
public class FunctionIndroductionTbl : ScriptableObject
{
	public List<FunctionIntroduction> data;
}
}
namespace Config
{
[System.Serializable]
public class FunctionIntroduction
{
	public int id;
	public string title;
	public string content;
	public string desc;
}
}
namespace Config
{
[System.Serializable]
public class FunctionOpenAfterConfig
{
	public int lv;
	public int fmId;
}
}
namespace Config
{
public class FunctionOpenAfterConfigTbl : ScriptableObject
{
	public List<FunctionOpenAfterConfig> data;
}
}
namespace Config
{
/// <summary>
/// Row type of FunctionOpenCfgTbl. noShow is a list of ints, and the isClear* and isShowIcon flags
/// are plain ints rather than bools.
/// </summary>
[System.Serializable]
public class FunctionOpenCfg
{
	public int id;
	public string name;
	public FmOpenCond fmOpenCond;
	public int targetpos;
	public string icon;
	public string desc;
	public string itemDesc;
	public int isClearNotice;
	public int isClearEffect;
	public List<int> noShow;
	public int isShowIcon;
	public string fmOpenCondDesc;
}
}
namespace Config
{
public class FunctionOpenCfgTbl : ScriptableObject
{
	public List<FunctionOpenCfg> data;
}
}
namespace Config
{
[System.Serializable]
public class FunctionType
{
	public string function;
	public string name;
	public int count;
}
}
namespace Config
{
/// <summary>
/// Row type with per-level costs. useCost, levelUpCurCost and levelUpGoodsCost are separate lists,
/// while levelUpConditon is a single skillId and level pair.
/// </summary>
[System.Serializable]
public class FuwenCfg
{
	public int id;
	public string name;
	public int level;
	public FuwenFixedPercent cdTime;
	public FuwenFixedPercent distance;
	public int range;
	public List<FuwenUseCond> useCost;
	public int combat;
	public FuwenLevelUpConditon levelUpConditon;
	public List<FuwenLevelUpCurCost> levelUpCurCost;
	public List<FuwenLevelUpGoodsCost> levelUpGoodsCost;
	public string desc;
	public List<int> descValue;
	public string descNext;
	public int icon;
	/// <summary>
	/// Despite the name, this holds a list of FuwenSkillEffectPositionInfo records, each with an
	/// effect resource string, a position and a delay, rather than one id.
	/// </summary>
	public List<FuwenSkillEffectPositionInfo> beginResId;
}
}
namespace Config
{
[System.Serializable]
public class FuwenFixedPercent
{
	public int fixedValue;
	public int percent;
}
}
namespace Config
{
[System.Serializable]
public class FuwenLevelUpConditon
{
	public int skillId;
	public int level;
}
}
namespace Config
{
[System.Serializable]
public class FuwenLevelUpCurCost
{
	public string type;
	public int num;
}
}
namespace Config
{
[System.Serializable]
public class FuwenLevelUpGoodsCost
{
	public int goodsId;
	public int num;
}
}
namespace Config
{
/// <summary>
/// Similar to FuwenCfg's cdTime, distance and useCost. Its FuwenModFixedPercent and FuwenModUseCond
/// hold strings where FuwenFixedPercent and FuwenUseCond hold ints, so values from one cannot be
/// assigned to the other without parsing.
/// </summary>
[System.Serializable]
public class FuwenModCfg
{
	public int id;
	public int fuwenId;
	public string name;
	public FuwenModFixedPercent cdTime;
	public FuwenModFixedPercent distance;
	public int range;
	public List<FuwenModUseCond> useCost;
	public int combat;
	public string desc;
}
}
namespace Config
{
[System.Serializable]
public class FuwenModFixedPercent
{
	public string fixedValue;
	public string percent;
}
}
namespace Config
{
[System.Serializable]
public class FuwenModUseCond
{
	public string playerAttr;
	public string value;
	public string percent;
}
}
namespace Config
{
[System.Serializable]
public class FuwenSkillEffect
{
	public int index;
	public int type;
	public int target;
	public string value;
}
}
namespace Config
{
[System.Serializable]
public class FuwenSkillEffectPositionInfo
{
	public string effectResId;
	public int effectPosition;
	public int effectDelay;
}
}
namespace Config
{
[System.Serializable]
public class FuwenUseCond
{
	public string playerAttr;
	public int value;
	public int percent;
}
}
namespace Config
{
/// <summary>
/// Shares FeedbackControlCfg's scheduling fields: openDays, conds, an OpenTime startTime, int
/// endTime and closeTime, and the three tips ints. It adds version, target, targetDesc and a reward
/// list of TypeNumIsbind.
/// </summary>
[System.Serializable]
public class GemstoneActivityCfg
{
	public int id;
	public int version;
	public int type;
	public int openDays;
	public string target;
	public int conds;
	public OpenTime startTime;
	public int endTime;
	public int closeTime;
	public List<TypeNumIsbind> reward;
	public int tips;
	public int tipsTimes;
	public int tipsInterval;
	public string name;
	public string activityDesc;
	public string targetDesc;
	public string timeDesc;
}
}
namespace Config
{
public class GemstoneActivityCfgTbl : ScriptableObject
{
	public List<GemstoneActivityCfg> data;
}
}
namespace Config
{
/// <summary>
/// mosaicCost and tearDownCost are both lists of MosaicCost. gemstoneType is a list, so one cell
/// can accept several StoneGoodsSubtype entries.
/// </summary>
[System.Serializable]
public class GemstoneCellMosaicCfg
{
	public int column;
	public int cell;
	public List<MosaicCost> mosaicCost;
	public List<MosaicCost> tearDownCost;
	public List<StoneGoodsSubtype> gemstoneType;
	public string canEquipTip;
}
}
namespace Config
{
/// <summary>
/// open is a list of int key and value pairs (GemstoneColumnOpen) attached to a column and cell.
/// </summary>
[System.Serializable]
public class GemstoneColumnCfg
{
	public int column;
	public int cell;
	public List<GemstoneColumnOpen> open;
}
}
namespace Config
{
[System.Serializable]
public class GemstoneColumnOpen
{
	public int key;
	public int value;
}
}
namespace Config
{
/// <summary>
/// panelIndex is a string while panelId is an int, so the two are compared or parsed differently.
/// </summary>
[System.Serializable]
public class GetWayInfo
{
	public string panelPath;
	public string panelIndex;
	public string functionName;
	public string describe;
	public string icon;
	public int panelId;
}
}
namespace Config
{
/// <summary>
/// Row type of FirstRechargeGiftDataTbl: one id with its list of ItemReward goods.
/// </summary>
[System.Serializable]
public class GiftData
{
	public int id;
	public List<ItemReward> goods;
}
}
namespace Config
{
[System.Serializable]
public class GiftValue
{
	public string currency;
	public int value;
}
}
namespace Config
{
[System.Serializable]
public class Gnb
{
	public int g;
	public int n;
	public int b;
	public int r;
}
}
namespace Config
{
[System.Serializable]
public class GodEquipCurrency
{
	public string type;
	public int num;
}
}
namespace Config
{
/// <summary>
/// properties uses GodEquipPropertyList (a propertyType string and an int), while clientProperties
/// uses StrNum. The two lists hold different types and are filled separately.
/// </summary>
[System.Serializable]
public class GodEquipData
{
	public int id;
	public string name;
	public int lv;
	public int career;
	public List<GodEquipRecast> recastCondition;
	public List<GodEquipCurrency> costCurrencys;
	public List<GodEquipGoods> costGoods;
	public int isAllCost;
	public List<GodEquipPropertyList> properties;
	public List<StrNum> clientProperties;
	public int tips;
	public string desc;
	public string icoImage;
	public string image;
	public List<GodEquipGuideInfo> godEquipGuideInfo;
}
}
namespace Config
{
[System.Serializable]
public class GodEquipGoods
{
	public int goodsId;
	public int num;
}
}
namespace Config
{
[System.Serializable]
public class GodEquipGuideInfo
{
	public string panelPath;
	public string panelSubType;
	public string guideTitle;
	public string guideDes;
	public string iconName;
}
}
namespace Config
{
[System.Serializable]
public class GodEquipPropertyList
{
	public string propertyType;
	public int propertyValue;
}
}
namespace Config
{
[System.Serializable]
public class GodEquipRecast
{
	public int type;
	public int chater;
	public int starNum;
}
}
namespace Config
{
[System.Serializable]
public class GoldList
{
	public string name;
	public int value;
}
}
namespace Config
{
/// <summary>
/// Goods and Goodsz are both three-int records, with different names: gid, number and bind here,
/// and id, total and bind in Goodsz.
/// </summary>
[System.Serializable]
public class Goods
{
	public int gid;
	public int number;
	public int bind;
}
}
namespace Config
{
[System.Serializable]
public class GoodsBuff
{
	public int id;
	public List<BuffCover> adjust;
}
}
namespace Config
{
[System.Serializable]
public class GoodsCurrency
{
	public string currency;
	public int value;
}
}
namespace Config
{
[System.Serializable]
public class GoodsLimit
{
	public int id;
	public string content;
}
}
namespace Config
{
[System.Serializable]
public class GoodsList
{
	public int goodsId;
	public int num;
}
}
namespace Config
{
/// <summary>
/// goodsList holds PackageGoodsList entries. isCareer is an int flag on the whole package.
/// </summary>
[System.Serializable]
public class GoodsPackage
{
	public int type;
	public int isCareer;
	public List<PackageGoodsList> goodsList;
}
}
namespace Config
{
[System.Serializable]
public class GoodsProperty
{
	public string propertyName;
	public int num;
}
}
namespace Config
{
[System.Serializable]
public class GoodsSkybox
{
	public int type;
	public int valve;
}
}
namespace Config
{
/// <summary>
/// operatorSymbol is an int, not a symbol string. How each value maps to a comparison is left to
/// the code that reads it.
/// </summary>
[System.Serializable]
public class GoodsUseCond
{
	public int key;
	public int operatorSymbol;
	public int value;
}
}
namespace Config
{
/// <summary>
/// Pairs one DungeonTypeNum with an int weight.
/// </summary>
[System.Serializable]
public class GoodsWeight
{
	public DungeonTypeNum goods;
	public int weight;
}
}
namespace Config
{
/// <summary>
/// Item row held by GoodscfgTbl. It nests EquipAttr and lists of GoodsUseCond, GoodsBuff,
/// GoodsPackage, GoodsProperty, CombineMaterial and EquipRandNumber, so each of those types must
/// stay [System.Serializable] for a Goodscfg row to be stored in full.
/// </summary>
[System.Serializable]
public class Goodscfg
{
	public int id;
	public string goodsName;
	public string goodsStage;
	public string icon;
	public string sceneResId;
	public string panelResId;
	public string dropResId;
	public string intro;
	public int type;
	public int subtype;
	public int bind;
	public int sellPrice;
	public int donatePrice;
	public int sell;
	public int career;
	public int sex;
	public int level;
	public int innerLevel;
	public int color;
	public int expireTime;
	public int maxOverlap;
	public int suitId;
	public EquipAttr equipAttr;
	public int canDecompose;
	public int opearType;
	public List<GoodsUseCond> useCond;
	public int canCompose;
	public int canStrengthen;
	public int maxSpiritNum;
	/// <summary>
	/// Free-form string; no code here gives it a format.
	/// </summary>
	public string otherValue;
	public List<GoodsBuff> otherBuffer;
	public List<GoodsPackage> otherPackage;
	public List<GoodsProperty> otherProperty;
	public int exp;
	public int score;
	public string typeDes;
	public string name;
	public List<int> composeRecipeId;
	public int canEvolution;
	public int evolutionRecipe;
	public int cd;
	public string specialShow;
	public List<CombineMaterial> levelUpMaterials;
	public int recommendedPrice;
	public List<EquipRandNumber> maxRandNum;
	public int guildDonateReward;
	public int showDropHint;
}
}
namespace Config
{
public class GoodscfgTbl : ScriptableObject
{
	public List<Goodscfg> data;
}
}
namespace Config
{
[System.Serializable]
public class Goodsz
{
	public int id;
	public int total;
	public int bind;
}
}
namespace Config
{
[System.Serializable]
public class GradualeCostCurrency
{
	public string type;
	public int value;
}
}
namespace Config
{
[System.Serializable]
public class GradualeGoodsPackage
{
	public int type;
	public List<GradualePackageGoodsList> goodsList;
}
}
namespace Config
{
[System.Serializable]
public class GradualeGoodsType
{
	public int cfgId;
	public int num;
}
}
namespace Config
{
[System.Serializable]
public class GradualePackageGoodsList
{
	public int id;
	public int num;
	public int bind;
	public int chance;
}
}
namespace Config
{
/// <summary>
/// Matches Evolutioncfg with the shapes swapped. Here output is a single int rather than a package
/// list, costGoods is a list rather than one entry, and costGoodsDesc is added. Code that reads one
/// recipe type cannot read the other without changes.
/// </summary>
[System.Serializable]
public class Gradualecfg
{
	public int id;
	public int output;
	public GradualeCostCurrency costCurrency;
	public List<GradualeGoodsType> costGoods;
	public ArrayDescType costGoodsDesc;
}
}
namespace Config
{
public class GradualecfgTbl : ScriptableObject
{
	public List<Gradualecfg> data;
}
}
namespace Config
{
[System.Serializable]
public class GrowFundCond
{
	public int type;
	public int num;
}
}
namespace Config
{
public class GrowGiftDataTbl : ScriptableObject
{
	public List<CfgGrowGift> data;
}
}
namespace Config
{
[System.Serializable]
public class GrowGiftGoods
{
	public int type;
	public int num;
	public int isBind;
}
}
namespace Config
{
/// <summary>
/// Rows are NewbieGuide records.
/// </summary>
public class GuideInfoTbl : ScriptableObject
{
	public List<NewbieGuide> data;
}
}
namespace Config
{
[System.Serializable]
public class GuideLoc
{
	public int x;
	public int y;
}
}
namespace Config
{
[System.Serializable]
public class GuildActivityJumpUrl
{
	public string url;
	public string urlParams;
}
}
namespace Config
{
/// <summary>
/// awardCommon and awardMaster share the GuildManorItemIdNumIsBind element type. The box settings
/// are four plain ints.
/// </summary>
[System.Serializable]
public class GuildAreaInfo
{
	public int id;
	public int sceneId;
	public int outdoorSceneId;
	public int reqGuildLv;
	public List<GuildManorItemIdNumIsBind> awardCommon;
	public List<GuildManorItemIdNumIsBind> awardMaster;
	public int boss;
	public int attBoss;
	public int defBoss;
	public int maintenanceCost;
	public int boxWaveCount;
	public int boxRefresh;
	public int boxClean;
	public int boxLimit;
}
}
namespace Config
{
public class GuildAreaInfoTbl : ScriptableObject
{
	public List<GuildAreaInfo> data;
}
}
namespace Config
{
[System.Serializable]
public class GuildCurrency
{
	public string currency;
	public int value;
}
}
namespace Config
{
/// <summary>
/// Donations use DonateGoods2 for goods given and DonateGoods for goods rewarded. Guild currency
/// rewards use GuildCurrency rather than DonateCurrency, so each list has to be read with its own
/// type.
/// </summary>
[System.Serializable]
public class GuildDonate
{
	public int id;
	public string name;
	public List<DonateCurrency> donateCurrency;
	public List<DonateGoods2> donateGoods;
	public List<DonateCurrency> personRewardCurrency;
	public List<DonateGoods> personRewardGoods;
	public List<GuildCurrency> guildRewardCurrency;
	public List<DonateGoods> guildRewardGoods;
}
}
namespace Config
{
public class GuildDonateTbl : ScriptableObject
{
	public List<GuildDonate> data;
}
}
namespace Config
{
/// <summary>
/// Rewards use three element types. finishRewards and personalRewards use GuildDungeonRewardItem,
/// rankRewards uses RankGuildDungeonRewardItem, and guildRewards uses RewardInfo.
/// </summary>
[System.Serializable]
public class GuildDungeon
{
	public int id;
	public int scene;
	public int boss;
	public int finishRewardsNeedLv;
	public List<GuildDungeonRewardItem> finishRewards;
	public List<GuildDungeonRewardItem> personalRewards;
	public List<RankGuildDungeonRewardItem> rankRewards;
	public List<RewardInfo> guildRewards;
	public string bossName;
	public string bossStr;
	public int times;
	public int bossScale;
}
}
namespace Config
{
public class GuildDungeonDataTbl : ScriptableObject
{
	public List<GuildDungeon> data;
}
}
namespace Config
{
/// <summary>
/// Same itemId, num and isBind layout as GuildManorItemIdNumIsBind, kept as a separate type.
/// </summary>
[System.Serializable]
public class GuildDungeonRewardItem
{
	public int itemId;
	public int num;
	public int isBind;
}
}
namespace Config
{
[System.Serializable]
public class GuildKv
{
	public string key;
	public int value;
}
}
namespace Config
{
[System.Serializable]
public class GuildLog
{
	public int id;
	public string logType;
	public string logContent;
}
}
namespace Config
{
public class GuildLogConfigTbl : ScriptableObject
{
	public List<GuildLog> data;
}
}
namespace Config
{
[System.Serializable]
public class GuildManorItemIdNumIsBind
{
	public int itemId;
	public int num;
	public int isBind;
}
}
namespace Config
{
/// <summary>
/// cost and content are single CurNum records, while reward is a list.
/// </summary>
[System.Serializable]
public class GuildRedEnvolopeCfg
{
	public int id;
	public int num;
	public CurNum cost;
	public List<TypeNumIsbind> reward;
	public CurNum content;
}
}
namespace Config
{
public class GuildRedEnvolopeDataTbl : ScriptableObject
{
	public List<GuildRedEnvolopeCfg> data;
}
}
namespace Config
{
/// <summary>
/// Rows are GuildShopItem. GuildShopGoods below is a separate id, num and isBind triple and is not
/// this table's element type.
/// </summary>
public class GuildShopDataTbl : ScriptableObject
{
	public List<GuildShopItem> data;
}
}
namespace Config
{
[System.Serializable]
public class GuildShopGoods
{
	public int id;
	public int num;
	public int isBind;
}
}
