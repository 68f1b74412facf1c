/*
 * Declares the shapes of many configuration tables. Each row type is a [Serializable] class of
 * public fields, and each table type is a ScriptableObject holding one public list of those rows,
 * so Unity can store a whole table as an asset. Row types nest one another; a monster row, for
 * example, holds a range, several reward lists and a currency list. No type here has methods or
 * checks, so ranges, uniqueness and links between ids rest on the data alone. Unity matches stored
 * data to fields by name and type, so renaming or retyping a field drops what existing assets hold
 * for it.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using System;

namespace Config
{
    /// <summary>
    /// A condition row of three ints, key, opear and value, plus a forClient string. The type gives
    /// no meaning to opear, so how it relates key to value is decided by whatever reads the row.
    /// </summary>
    [Serializable]
    public class JoinConds
    {
        public int key;
        public int opear;
        public int value;

        public string forClient;
    }

    /// <summary>
    /// The three time fields of this activity row differ in type. startTime is a nested OpenTime
    /// object, while endTime and closeTime are plain ints, so code that builds or reads a row
    /// cannot handle the three the same way.
    /// </summary>
    [Serializable]
    public class KillBossActivityCfg
    {
        /// <summary>
        /// 活动Id
        /// </summary>
        public int id;
        /// <summary>
        /// 活动版本
        /// </summary>
        public int version;
        /// <summary>
        /// 活动类型
        /// </summary>
        public int type;
        /// <summary>
        /// 开服多少天后提示
        /// </summary>
        public int openDays;
        /// <summary>
        /// 活动目标
        /// </summary>
        public string target;
        /// <summary>
        /// 可去场景
        /// </summary>
        public List<int> scenes; 
        /// <summary>
        /// 身份不符时隐藏内容的标记
        /// </summary>
        public int conds;
        /// <summary>
        /// 开始时间
        /// </summary>
        public OpenTime startTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public int endTime;
        /// <summary>
        /// 消失时间
        /// </summary>
        public int closeTime;
        /// <summary>
        /// 活动奖励道具
        /// </summary>
        public List<KillBossReward> reward;
        /// <summary>
        /// 活动是否投提示
        /// </summary>
        public int tips;
        /// <summary>
        /// 提示活动次数
        /// </summary>
        public int tipsTimes;
        /// <summary>
        /// 活动提示间隔（秒）
        /// </summary>
        public int tipsInterval;
        /// <summary>
        /// 活动名
        /// </summary>
        public string name;
        /// <summary>
        /// 活动描述
        /// </summary>
        public string activityDesc;
        /// <summary>
        /// 活动目的描述
        /// </summary>
        public string targetDesc;
        /// <summary>
        /// 活动时间描述
        /// </summary>
        public string timeDesc;
    }

    /// <summary>
    /// This class exposes only the list, so finding a row by id means scanning data. As with every
    /// table here, create instances through ScriptableObject.CreateInstance rather than new.
    /// </summary>
    public class KillBossActivityCfgTbl : UnityEngine.ScriptableObject
    {
        public List<KillBossActivityCfg> data;
    }

    /// <summary>
    /// This reward entry names its fields type, num and isBind, unlike the goodsId, number and bind
    /// names used by other goods shapes in this file, so data keys for the two cannot be swapped.
    /// </summary>
    [Serializable]
    public class KillBossReward
    {
        public int type;
        public int num;
        public int isBind;
    }

    /// <summary>
    /// 击杀特定Boss活动配置表
    /// </summary>
    [Serializable]
    public class KillSepcialBossActivityCfg
    {
        public int id;                                   // 活动Id
        public int openDays;                             // 开服时间
        /// <summary>
        /// Unlike KillBossActivityCfg, all three times here share the single SpecialBossTime type.
        /// </summary>
        public SpecialBossTime startTime;                // 开始时间
        public SpecialBossTime endTime;                  // 结束时间
        public SpecialBossTime closeTime;                // 消失时间
        public int tips;                                 // 是否提示 1提示
        public int tipsTime;                             // 提前多少分钟提示
        /// <summary>
        /// refreshTime is a bare list of ints, and the type gives it no unit and no pairing.
        /// </summary>
        public List<int> refreshTime;     // 刷新时间
        public List<SpecialBoss> specialBoss;            // Boss列表
        public string name;                              // 活动名称
        public string activityDesc;                      // 活动描述
        public string timeDesc;                          // 时间描述
    }

    /// <summary>
    /// 击杀特定Boss活动奖励表
    /// </summary>
    [Serializable]
    public class KillSepcialBossRewardCfg
    {
        public int id;                                   // 奖励Id
        /// <summary>
        /// rank is held as a string, so a range has to be parsed by the reader. Nothing here stops
        /// the ranges of different rows from overlapping.
        /// </summary>
        public string rank;                              // 奖励等级 1-30  31-60  61-100  1-100
        public List<SpecialBossReward> reward;           // 奖励道具
        public string desc;
    }

    /// <summary>
    /// The table name uses Special while its row type uses Sepcial. Code must use each spelling
    /// exactly as declared.
    /// </summary>
    public class KillSpecialBossActivityCfgTbl : UnityEngine.ScriptableObject
    {
        public List<KillSepcialBossActivityCfg> data;
    }

    /// <summary>
    /// No field in KillSepcialBossRewardCfg points to an activity row, so any link between the two
    /// tables comes from id values in the data.
    /// </summary>
    public class KillSpecialBossRewardCfgTbl : UnityEngine.ScriptableObject
    {
        public List<KillSepcialBossRewardCfg> data;
    }

    /// <summary>
    /// Maps a string key to an int value. Kv1 has exactly the same fields but is a distinct type,
    /// so a List&lt;Kv&gt; cannot hold Kv1 items and fields of one type cannot take the other.
    /// </summary>
    [Serializable]
    public class Kv
    {
        public string key;
        public int value;
    }

    [Serializable]
    public class Kv1
    {
        public string key;
        public int value;
    }

    /// <summary>
    /// Two int bounds. Nothing here keeps baseLv at or below topLv.
    /// </summary>
    [Serializable]
    public class LevelNeed
    {
        public int baseLv;
        public int topLv;
    }

    /// <summary>
    /// conds is free text held in a string, so parsing it is left to the reader.
    /// </summary>
    [Serializable]
    public class LivenessConf
    {
        public string conds;
        public int value;
    }

    /// <summary>
    /// Despite the table name, its list holds LivenessData rows; LivenessConf appears only as the
    /// liveness field nested inside each of those rows.
    /// </summary>
    public class LivenessConfigTbl : UnityEngine.ScriptableObject
    {
        public List<LivenessData> data;
    }

    [Serializable]
    public class LivenessCurrency
    {
        public string currency;
        public int value;
    }

    /// <summary>
    /// Combines display text, an icon name, a nested liveness condition and two reward lists in one
    /// row. doubleCost reuses the LivenessCurrency pair of a currency string and a value.
    /// </summary>
    [Serializable]
    public class LivenessData
    {
        public int id;
        public string name;
        public string desc;
        public FunctionType function;
        public LivenessConf liveness;
        public string iconName;
        public UiFun specialUi;
        /// <summary>
        /// 客户端配置
        /// </summary>
        public int lv;
        public string decStr;
        public List<RewardCurrency> rewardCurrency;
        public List<RewardGoods> rewardGoods;
        public int no;
        public List<LivenessCurrency> doubleCost;
    }

    /// <summary>
    /// A reward tier keyed by an int liveness value. It reuses the same RewardCurrency and
    /// RewardGoods list types as LivenessData.
    /// </summary>
    [Serializable]
    public class LivenessRewardData
    {
        public int liveness;
        public List<RewardCurrency> rewardCurrency;
        public List<RewardGoods> rewardGoods;
    }

    /// <summary>
    /// 本地资源记录表
    /// </summary>
    [Serializable]
    public class LocalResourceCfg
    {
        /// <summary>
        /// The three fixed resource slots are separate fields rather than a list, so adding a
        /// fourth resource needs a new field and new asset data.
        /// </summary>
        public int id;
        public string name;
        public string res1;
        public string res2;
        public string res3;

    }

    public class LocalResourceCfgTbl : UnityEngine.ScriptableObject
    {
        public List<LocalResourceCfg> data;
    }

    /// <summary>
    /// Groups rewards by career: one int career and that career's goods list. Rewards for several
    /// careers are therefore a list of these entries.
    /// </summary>
    [Serializable]
    public class LoginActivityCareerRewardGoods
    {
        public int career;
        public List<LoginActivityRewardGoods> goods;
    }

    /// <summary>
    /// Same goodsId, number and bind shape as LoginSevenRewardGoods and NewShopGoods, but each is a
    /// separate type.
    /// </summary>
    [Serializable]
    public class LoginActivityRewardGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    public class LoginRewardConfigTbl : UnityEngine.ScriptableObject
    {
        public List<LoginRewardData> data;
    }

    /// <summary>
    /// Each row nests a SpreeConf plus currency and goods reward lists. resource names an asset by
    /// string.
    /// </summary>
    [Serializable]
    public class LoginRewardData
    {
        public int id;
        public string name;
        public string desc;
        public SpreeConf spree;
        public List<RewardCurrency> rewardCurrency;
        public List<RewardGoods> rewardGoods;
        public string resource;
    }

    [Serializable]
    public class LoginSevenCondition
    {
        public int condition;
        public int value;
    }

    [Serializable]
    public class LoginSevenRewardGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    /// <summary>
    /// Groups goods by career like LoginActivityCareerRewardGoods, but over LoginSevenRewardGoods
    /// items, so the two grouping types are not interchangeable.
    /// </summary>
    [Serializable]
    public class LoginSevenRewardGoodsCareer
    {
        public int career;
        public List<LoginSevenRewardGoods> goods;
    }

    /// <summary>
    /// 抽奖活动配置文件系列化
    /// </summary>
    public class LuckDrawActivityConfigTbl : UnityEngine.ScriptableObject
    {
        public List<LuckDrawActivityData> data;
    }

    /// <summary>
    /// The condition is a nested LuckDrawTypes pair and weight is a list of Weights entries.
    /// rewardType is a string, while every other scalar in the row is an int.
    /// </summary>
    [Serializable]
    public class LuckDrawActivityData
    {
        public int id;
        public int activityType;
        public LuckDrawTypes condition;
        public int dayNum;
        public string rewardType;
        public int goalNum;
        public int cycle;
        public List<Weights> weight;
    }

    [Serializable]
    public class LuckDrawTypes
    {
        public int type;
        public int number;
    }

    /// <summary>
    /// Show items are split into three separate lists instead of one list with a career field, so
    /// adding another group means adding another field.
    /// </summary>
    [Serializable]
    public class LuckyBaseConfig
    {
        public int type;
        public string desType;
        public string boxName;
        public int isShow;
        public List<ShowItem> showItemWarrior;
        public List<ShowItem> showItemMagic;
        public List<ShowItem> showItemTaoist;
    }
    public class LuckyBaseConfigTplTbl : UnityEngine.ScriptableObject
    {
        public List<LuckyBaseConfig> data;
    }

	/// <summary>
	/// Each tier row carries two lists of the same LuckyLvBase shape, rbase and bide, which are
	/// told apart only by field name.
	/// </summary>
	[Serializable]
    public class LuckyConfig
    {
        public int id;                                  // 档位id（从１起自增）
        public int type;                                // 档位类型
        public int times;                               // 次数
        public TimesCd costFree;                        // 免费时进行抽奖的下一次时间
        public List<TypeNum> costGoods;       // 消耗的道具(从数组里随机一个)
        public List<CurrencyNum> costCurrency;          // 消耗的货币
		public List<LuckyLvBase> rbase;					// 普通奖励物品每人次数
		public List<LuckyLvBase> bide;					// 竞争物品每人次数
        public int extraAwardTimes;                     // 额外奖励次数
        public int minLv;                               // 对应库物品的最小等级
        public int maxLv;                               // 对应库物品的最大等级
        public int vipLv;                               // 对应的VIP等阶
    }
    public class LuckyConfigTbl : UnityEngine.ScriptableObject
    {
        public List<LuckyConfig> data;
    }

	/// <summary>
	/// Pairs one item with a points price and a level window. Nothing here keeps lvMin at or below
	/// lvMax.
	/// </summary>
	[Serializable]
    public class LuckyExchange
    {
        public int id;
        public LuckyExchangeTypeNum item;          // 物品
        public int points;                              // 幸运星
        public int lvMin;                               // 最小等级
        public int lvMax;                               // 最大等级
    }

    /// <summary>
    /// Has the same type and num fields as LuckyTypeNum, yet is a distinct type.
    /// </summary>
    [Serializable]
    public class LuckyExchangeTypeNum
    {
        public int type;                                // 竞拍物品的gm表id
        public int num;                                 // 竞拍物品数目
    }

	/// <summary>
	/// Each list holds LuckyExtraItem entries of an index and a rate. Nothing here requires the
	/// rates in a list to add up to any total.
	/// </summary>
	[Serializable]
    public class LuckyExtra
    {
        public int id;
        public List<LuckyExtraItem> wItem;      // 战士额外物品
        public List<LuckyExtraItem> tItem;      // 刺客额外物品
        public List<LuckyExtraItem> mItem;      // 祭师和弓箭手
    }

    [Serializable]
    public class LuckyExtraItem
    {
        public int index;                               // 额外奖励物品的序号
        public int rate;                                // 出现概率
    }

    /// <summary>
    /// A pool row holding a LuckyTypeNum item and an int level window from minLv to maxLv.
    /// </summary>
    [Serializable]
    public class LuckyItem
    {
        public int id;                                  // 自增id
        public LuckyTypeNum item;                       // 道具信息
        public int isInform;
        public int isShow;
        public int maxLv;
        public int minLv;
    }

    /// <summary>
    /// 幸运星道具
    /// </summary>
    public class LuckyItemTbl : UnityEngine.ScriptableObject
    {
        public List<LuckyItem> data;
    }

    /// <summary>
    /// A level-to-count pair; LuckyConfig uses it for both rbase and bide.
    /// </summary>
    [Serializable]
    public class LuckyLvBase
    {
        public int lv;
        public int num;
    }

    [Serializable]
    public class LuckyTypeNum
    {
        public int type;
        public int num;
    }

    /// <summary>
    /// 档次购买道具 配置表
    /// </summary>
    [Serializable]
    public class LvBuyCfg
    {
        public int id;                    // 购买道具Id
        public int lv;                    // 考虑到装备穿在身上  （0）
        public int time;                  // 道具购买的次数
        /// <summary>
        /// goods and price are single objects rather than lists, so one row sells one entry for one
        /// currency amount. oldPrice sits beside them as a bare int instead of a CurNum.
        /// </summary>
        public TypeNumIsbind goods;       // 道具名称
        public CurNum price;              // 消耗货币
        public int oldPrice;              // 原价
        public string name;               // 物品名称
    }

    public class LvBuyDataTbl : UnityEngine.ScriptableObject
    {
        public List<LvBuyCfg> data;
    }

    /// <summary>
    /// Pairs an int playerLv with an int extendCells. The row has no separate id field, so playerLv
    /// is the only field that can tell rows apart.
    /// </summary>
    [Serializable]
    public class Lvextendcellcfg
    {
        /// <summary>
        /// 配置ID
        /// </summary>
        public int playerLv;
        /// <summary>
        /// 额外购买格子数量
        /// </summary>
        public int extendCells;
    }

    public class LvextendcellcfgTbl : UnityEngine.ScriptableObject
    {
        public List<Lvextendcellcfg> data;
    }

    /// <summary>
    /// The rows of this table are DungeonMainLineAward, a type its name does not mirror.
    /// </summary>
    public class MainLineDungeonAwardTbl : UnityEngine.ScriptableObject
    {
        public List<DungeonMainLineAward> data;
    }

    /// <summary>
    /// 英雄会购买提示
    /// </summary>
    [Serializable]
    public class MallDescInfo
    {
        /// <summary>
        /// Nothing stops two rows from sharing a mallType.
        /// </summary>
        public int mallType;
        public string text;
    }
    public class MallDescTbl : UnityEngine.ScriptableObject
    {
        public List<MallDescInfo> data;
    }

    /// <summary>
    /// Places a sprite, named by string, at the integer coordinates posx and posy.
    /// </summary>
    [Serializable]
    public class MapLuData
    {
        public int posx;
        public int posy;
        public string sprName;
    }

    /// <summary>
    /// 客户端使用的地图阻挡表
    /// </summary>
    public class MapMaskInfoTpl : UnityEngine.ScriptableObject
    {
        /// <summary>
        /// Unlike the other tables in this file, this one names its list tpls instead of data, so
        /// code written against a data field will not find it.
        /// </summary>
        public List<MapMaskBase> tpls;
    }

    /// <summary>
    /// Bundles map size, tile split and several byte layers in one row. The byte arrays carry no
    /// dimensions of their own; only the int fields beside them describe the grid.
    /// </summary>
    [Serializable]
    public class MapMaskBase
    {
        public int id;                                     //数据Id
        public string name;                                //地图名称
        public int maskID;                                 //阻挡信息id   
        /// <summary>
        /// The two camera bounds are floats, unlike the int pixel and grid fields around them.
        /// </summary>
        public float minCameraY;                           //摄像机Y轴最小值
        public float maxCameraX;                           //摄像机X轴最大值
        public int imgRowNum;                              //地图小图拆分Row数
        public int imgColumnNum;                           //地图小图拆分Column数
        public int width;                                  //图片宽度（像素）
        public int height;                                 //图片高度（像素）
        public int smallWidth;                             //拆分后小图片的宽度（像素）
        public int smallHeight;                            //拆分后小图片的高度（像素）
        public int row;                                    //地图阻挡数据行
        public int column;                                 //地图阻挡数据列
        /// <summary>
        /// Unity serializes byte arrays directly into the asset, so larger maps make larger assets.
        /// </summary>
        public byte[] mask;                                //地图阻挡数据
        public byte[] trunkRoad;                           //地图主干道数据
        public byte[] cover;                               //地图猜图数据
        public byte[] edge;                                //地图可行走的图格数据，0-不可行走，255-可行走
        public byte[] safept;                              //安全区域
        /// <summary>
        /// These hold positions as Unity Vector2 floats rather than as the int pairs used elsewhere
        /// in the row.
        /// </summary>
        public Vector2[] safeMask;                         //安全区域屏蔽格
        public Vector2[] safeEffectPosArr;                 //安全区域特效定位格子
    }

    /// <summary>
    /// Repeats the image split fields of MapMaskBase under maskId and adds cellSize and resId. The
    /// two sets of values are stored independently, and nothing here keeps them in step.
    /// </summary>
    [Serializable]
    public class MapResourceInfo
    {
        public int maskId;
        public int cellSize;
        public int resId;
        public int height;
        public int width;
        public int imgRowNum;
        public int imgColumnNum;
        public int smallWidth;
        public int smallHeight;
    }

    public class MapResourceInfoTbl : UnityEngine.ScriptableObject
    {
        public List<MapResourceInfo> data;
    }

    /// <summary>
    /// 物品获取途径
    /// </summary>
    [Serializable]
    public class MaterialOutPutWayCfg
    {
        /// <summary>
        /// 材料道具ID
        /// </summary>
        public int id;
        /// <summary>
        /// 获取途径
        /// </summary>
        public List<GetWayInfo> getWayInfo;
        /// <summary>
        /// 出产怪物
        /// </summary>
        public List<MonsterPosition> monsterPosition;
    }

    /// <summary>
    /// Holds MaterialOutPutWayCfg rows, each keyed by a material item id with a list of ways and a
    /// list of monsters.
    /// </summary>
    public class MaterialOutPutWayCfgTbl : UnityEngine.ScriptableObject
    {
        public List<MaterialOutPutWayCfg> data;
    }

    /// <summary>
    /// Uses goodsId and bind like the other goods shapes in this file, but names the count num
    /// instead of number.
    /// </summary>
    [Serializable]
    public class MaterialType
    {
        public int goodsId;
        public int num;
        public int bind;
    }

    /// <summary>
    /// 军衔升级需要表
    /// </summary>
    public class MedalUpgradeTbl : UnityEngine.ScriptableObject
    {
        public List<CfgMedalUpgrade> data;
    }

    /// <summary>
    /// 英雄会怪物经验关系
    /// </summary>
    public class MergeExpDataTbl : UnityEngine.ScriptableObject
    {
        public List<CfgMergeExp> data;
    }

    /// <summary>
    /// 组队经验加成
    /// </summary>
    public class MergeExpRateDataTbl : UnityEngine.ScriptableObject
    {
        public List<CfgMergeExpRate> data;
    }

    /// <summary>
    /// 内功配置
    /// </summary>
    [Serializable]
    public class Meridianscfg
    {
        /// <summary>
        /// cfgId and nextCfgId are plain ints. Nothing here checks that a nextCfgId matches another
        /// row's cfgId.
        /// </summary>
        public int cfgId;           //内功培养的升级后的ID
        public string name;        //内功名称
        public int level;          //内功的阶级
        public UpCostType upCost;  //升级所需要的条件   
        public int nextCfgId;      //下一阶内功的ID  
        public List<AttrsType> attrs;   //属性增益描述中文已去掉
        /// <summary>
        /// showAttrs is a separate string, so this type does not build its display text from attrs.
        /// </summary>
        public string showAttrs;
    }

    /// <summary>
    /// 内功配置
    /// </summary>
    public class MeridianscfgTbl : UnityEngine.ScriptableObject
    {
        public List<Meridianscfg> data;
    }

    /// <summary>
    /// 简单的数据范围描述
    /// </summary>
    [Serializable]
    public class MinMax
    {
        /// <summary>
        /// Nothing here keeps min at or below max.
        /// </summary>
        public int min;
        public int max;
    }

    /// <summary>
    /// 模块属性描述
    /// </summary>
    [Serializable]
    public class ModAttrTypeNum
    {
        /// <summary>
        /// 模块类型
        /// </summary>
        public int module;
        /// <summary>
        /// 属性类型
        /// </summary>
        public string propertyType;
        /// <summary>
        /// 属性值
        /// </summary>
        public int propertyValue;
    }

    /// <summary>
    /// The four time fields are strings, so their format is whatever the data and its reader agree
    /// on. The drop fields use several different entry types: RewardInfo, AwardValue,
    /// DamageRewardInfo and CurrencyInfo.
    /// </summary>
    [Serializable]
    public class MonData
    {
        public int index;
        public int sceneId;
        public int monid;
        public string name;
        public int lv;
        public int type;
        public string resourcesId;
        public int buffScale;
        public int bodyWidth;
        public int bodyHeight;
        public int number;
        public MonRange range;
        public string beginTime;
        public string endTime;
        public string refreshTime;
        public string reliveTime;
        public List<AwardValue> rewardValues;
        public string dropVest;
        public List<RewardInfo> commonDropGoods;
        public List<RewardInfo> personalDropGoods;
        public List<AwardValue> commonDropHonor;
        public List<RewardInfo> specDropGoods;
        public List<DamageRewardInfo> damageDropGoods;
        public List<CurrencyInfo> dropCurrency;
        public int showMinimap;
        public int hpPerBar;
    }

    public class MonDataTbl : UnityEngine.ScriptableObject
    {
        public List<MonData> data;
    }

    /// <summary>
    /// Holds a corner pair, lt and rd, next to an explicit poslist. Both forms can be filled in the
    /// same row, and this type does not say which one takes precedence.
    /// </summary>
    [Serializable]
    public class MonRange
    {
        public Position lt;
        public Position rd;

        public List<Position> poslist;
    }

    [Serializable]
    public class MonTypeNum
    {
        public int monTypeId;
        public int monNum;
    }

    /// <summary>
    /// Has exactly the same type and value fields as MosaicCost, but the two are distinct types.
    /// </summary>
    [Serializable]
    public class MoneyType
    {
        public string type;
        public int value;
    }

    /// <summary>
    /// Holds a monsterId with title, describe and icon text only; it stores no coordinates.
    /// </summary>
    [Serializable]
    public class MonsterPosition
    {
        public int monsterId;
        public string title;
        public string describe;
        public string icon;
    }

    /// <summary>
    /// 消耗配置表
    /// </summary>
    [Serializable]
    public class MosaicCost
    {
        /// <summary>
        /// 消费类型
        /// </summary>
        public string type;
        /// <summary>
        /// 费用
        /// </summary>
        public int value;
    }

    /// <summary>
    /// 骑宠活动配置表
    /// </summary>
    [Serializable]
    public class MountActivityCfg
    {
        /// <summary>
        /// Has the same fields as KillBossActivityCfg, except that there is no scenes list and
        /// reward is a list of TypeNumIsbind rather than KillBossReward.
        /// </summary>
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

    /// <summary>
    /// 骑宠升级目标配置表
    /// </summary>
    public class MountActivityCfgTbl : UnityEngine.ScriptableObject
    {
        public List<MountActivityCfg> data;
    }

    /// <summary>
    /// Three ints pick out a mount state. MountConditionType holds the same trio, but names the
    /// first field mountId instead of id.
    /// </summary>
    [Serializable]
    public class MountActivityTarget
    {
        public int id;                // 骑宠Id
        public int star;              // 骑宠星级
        public int point;             // 骑宠阶级
    }

    /// <summary>
    /// 骑宠升级修改表
    /// </summary>
    [Serializable]
    public class MountAttrsCfg
    {
        /// <summary>
        /// attr holds typed property lists, while clientProperties holds StrNum entries kept
        /// alongside them.
        /// </summary>
        public int id;
        public int star;
        public int point;
        public List<PropertyList> attr;
        public List<StrNum> clientProperties;
    }

    public class MountAttrsDataTbl : UnityEngine.ScriptableObject
    {
        public List<MountAttrsCfg> data;
    }

    /// <summary>
    /// 骑宠状态属性
    /// </summary>
    [Serializable]
    public class MountConditionType
    {
        public int mountId;
        public int star;
        public int point;
    }

    /// <summary>
    /// 坐骑装备对骑宠的额外加成
    /// </summary>
    [Serializable]
    public class MountEquipExtraAttrs
    {
        /// <summary>
        /// condition is a free string, while attrs nests an ExtraAttrAddPercent object.
        /// </summary>
        public int id;
        public int mountId;
        public string condition;
        public ExtraAttrAddPercent attrs;
    }

    public class MountEquipExtraAttrsDataTbl : UnityEngine.ScriptableObject
    {
        public List<MountEquipExtraAttrs> data;
    }

    /// <summary>
    /// 骑宠时装配置表
    /// </summary>
    [Serializable]
    public class MountFashionCfg
    {
        public int id;                             // 字段id
        public string name;                        // 字段name
        public int level;                          // 对应骑宠的level
        public int career;                         // 对应骑宠的career
        /// <summary>
        /// cost and lvCost are separate lists of different types, TimeCost and GoodsList.
        /// </summary>
        public List<TimeCost> cost;                // 时间消耗配置
        public List<GoodsList> lvCost;             // 升级时消耗配置
        public AttrAddPer attr;                    // 属性加成
        public string desc;                        // 骑宠简介描述
        public string propertyDesc;                // 骑宠属性描述
        public string resourceLittle;              // 骑宠面板图片区分大小图标
        public string resourceBig;                 // 骑宠面板图片区分大小图标
        public string resourceScene;               // 骑宠场景资源
        public ArrayDescType costGoodsDesc;        // 消耗物品的描述
        public int height;                         // 骑宠高度
        public int shadowScale;                    // 影子资源与骑宠比率
        public int shadowOffest;                   // 影子偏移(从人物脚下开始生效)
    }

    public class MountFashionDataTbl : UnityEngine.ScriptableObject
    {
        public List<MountFashionCfg> data;
    }

    [Serializable]
    public class MountPracticeBuy
    {
        public int id;                             // 培养进度Id
        public int point;                          // 进度点Id
        public List<BuyMountPracticePrice> price;  // 骑宠购买培养消费
    }

    /// <summary>
    /// 骑宠阶级培养值增益
    /// </summary>
    [Serializable]
    public class MountPracticeCfg
    {
        /// <summary>
        /// process and maxProcess are both ints, and nothing here keeps process within maxProcess.
        /// </summary>
        public int lv;
        public int star;
        public int process;
        public int maxProcess;
        public string desc;
        public int rate;
        /// <summary>
        /// cris lists ProcessCriWeight entries. Nothing here requires their weights to sum to any
        /// fixed total.
        /// </summary>
        public List<ProcessCriWeight> cris;
    }

    public class MountPracticeDataTbl : UnityEngine.ScriptableObject
    {
        public List<MountPracticeCfg> data;
    }

    [Serializable]
    public class MountSkillGoodsList
    {
        public int goodsId;
        public int num;
    }

    /// <summary>
    /// 骑宠技能显示数据
    /// </summary>
    [Serializable]
    public class MountSkillShowData
    {
        /// <summary>
        /// typeMin and typeMax bound a range, with no check on their order.
        /// </summary>
        public int typeCareer;
        public string dec;
        public int typeMin;
        public int typeMax;
    }

    /// <summary>
    /// 骑宠技能类型
    /// </summary>
    [Serializable]
    public class MountSkillType
    {
        /// <summary>
        /// skillId is a string here, while stage and lv are ints.
        /// </summary>
        public string skillId;
        public int stage;
        public int lv;
    }

    /// <summary>
    /// 骑宠培养购买表
    /// </summary>
    [Serializable]
    public class MountSoulPracticeBuy
    {
        /// <summary>
        /// 骑宠培养进度ID
        /// </summary>
        public int id;
        /// <summary>
        /// 骑宠培养进度点
        /// </summary>
        public int point;
        /// <summary>
        /// 购买骑宠培养价格
        /// </summary>
        public List<BuyMountSoulPracticePrice> price;
    }

    [Serializable]
    public class MountTimesType
    {
        public string desc;
        public int times;
    }

    /// <summary>
    /// 骑宠基础表
    /// </summary>
    [Serializable]
    public class Mountcfg
    {
        public int id;                            // 骑宠模板id
        public string name;                       // 骑宠名称
        public int career;                        // 职业(骑宠对所有职业生效，无任何限制)
        public int nextId;                        // 下一阶骑宠模板
        public int lv;                            // 骑宠等级配置(玩家等级为   数值，骑宠为数值)
        public int reqPlayerLv;                    // 骑宠升阶之后对玩家的等级要求
        /// <summary>
        /// starsPerId and pointsPerStar are stored as two separate int counts. Any total across
        /// them is computed by whatever reads the row, not stored here.
        /// </summary>
        public int starsPerId;                    // 每阶多少级
        public int pointsPerStar;                 // 每阶多少级之后达到下一阶段（合一起为骑宠阶级）
        public List<GoodsList> upCond;            // 骑宠为玩家提供的培养加成（不同物品对应不同进度，培养进度满足100%之后达到下一阶段）
        /// <summary>
        /// The four resource id strings name assets by text, and nothing here checks them against
        /// real assets.
        /// </summary>
        public string panelResourceId;
        public string sceneResourceId;
        public string paintResourceId;
        public string levelResourceId;
        public string mountShowIco;                    // 骑宠满级之后骑宠面板显示
        public string maxLvDesc;                       // 骑宠满级之后骑宠面板显示(暂时使用坐骑的字段)
        public int height;                             // 骑宠高度
        public int shadowScale;                        // 骑宠影子在骑宠身下的大小
        public int shadowOffest;                       // 影子偏移(从人物脚下开始生效)
        public List<GoodsList> upgradeCond;            // 骑宠升级条件(废弃) 
        public int upgradeAdvanceLv;                   // 骑宠升级提供的经验值(废弃)
    }

    public class MountcfgTbl : UnityEngine.ScriptableObject
    {
        public List<Mountcfg> data;
    }

    /// <summary>
    /// 坐骑培养进度表
    /// </summary>
    [Serializable]
    public class Mountcfgnew
    {
        public int id;                             // 骑宠模板id
        public string name;                        // 骑宠名称        
        public int career;
        public int nextId;                         // 骑宠的下一阶
        /// <summary>
        /// reqPlayerLv is a list of StarPointLv here but an int in Mountcfg, so the same field name
        /// carries different types in the two tables.
        /// </summary>
        public List<StarPointLv> reqPlayerLv;       // 骑宠突破之后人物的需求等级
        public int starsPerId;                     // 骑宠星级
        public int pointsPerStar;                  // 骑宠阶级(每一阶段需要进度条满足100%)
        public List<PropertyList> argAttr1;        // 培养之后重置属性
        public List<PropertyList> argAttr2;        // 属性加成1和属性加成2叠加
        public int arg1;                           // 属性加成1
        public int arg2;                           // 属性加成2
        public int arg3;                           // 属性加成3
        public int progress;                       // 每次转动进度条进度
        /// <summary>
        /// In this table the gold cost fields are single ints, while Mountsoulcfg declares
        /// bindGoldPerTime and goldPerTime as List&lt;int&gt;.
        /// </summary>
        public int bindGoldPerTime;                // 培养消耗绑定元宝
        public int bindGoldProgress;               // 培养消耗绑定元宝增加进度条
        public int goldPerTime;                    // 培养消耗元宝
        public int goldProgress;                   // 培养消耗元宝增加进度条
        public List<GoodsList> upCond;             // 骑宠升级消耗道具
        public string panelResourceId;             // 面板资源ID
        public string sceneResourceId;             // 场景资源ID
        public string paintResourceId;             // 骑宠画质资源ID
        public string levelResourceId;             // 骑宠不同阶级显示
    }

    public class MountcfgnewTbl : UnityEngine.ScriptableObject
    {
        public List<Mountcfgnew> data;
    }

    /// <summary>
    /// 坐骑升阶(废弃)
    /// </summary>
    [Serializable]
    public class Mountsoulcfg
    {
        public int id;                          // 骑宠升阶模板id
        public string name;                     // 骑宠升阶名称
        public int career;
        public int lv;                          // 骑宠升阶的等级                        
        public int openLv;                      // 骑宠系統解鎖等級
        /// <summary>
        /// reqPlayerLv here is a list of SoulLvPlayerLv, a third type for this field name after
        /// Mountcfg and Mountcfgnew.
        /// </summary>
        public List<SoulLvPlayerLv> reqPlayerLv;      // 骑宠升阶的玩家等级
        public int maxLevel;                    // 该阶段骑宠最大上限
        public List<PropertyList> attrs;        // 骑宠升阶的属性加成
        public int arg1;                        // 属性加成
        public int arg2;                        // 属性加成
        public int progress;                    // 每次点击进度条加成的进度条
        public List<int> bindGoldPerTime;       // 骑宠培养消耗属性阶段
        public int bindGoldProgress;            // 每次点击骑宠培养进度条加成
        public List<int> goldPerTime;           // 骑宠培养消耗元宝
        public int goldProgress;                // 每次消耗元宝所加的进度条
        public List<GoodsList> upCond;          // 骑宠升阶所需要消耗的道具
        public int practiceTimes;               // 培养次数
        public string panelResourceId;          // 面板资源ID
    }

    public class MountsoulcfgTbl : UnityEngine.ScriptableObject
    {
        public List<Mountsoulcfg> data;
    }

    [Serializable]
    public class MultiTime
    {
        /// <summary>
        /// from and to are ints with no check on their order.
        /// </summary>
        public int from;
        public int to;
    }

    /// <summary>
    /// 战力配置数据模版
    /// </summary>
    public class MyPowerFDataTbl : UnityEngine.ScriptableObject
    {
        public List<PowerFData> data;
    }

    /// <summary>
    /// sex is an int, and the two name parts are separate strings, so rows can be filtered by sex
    /// before the parts are joined.
    /// </summary>
    [Serializable]
    public class Name
    {
        public int sex;
        public string firstName;
        public string lastName;
    }

    public class NamesDataTbl : UnityEngine.ScriptableObject
    {
        public List<Name> data;
    }

    /// <summary>
    /// Has the same string-plus-int shape as MoneyType, but its fields are named currencyType and
    /// number.
    /// </summary>
    [Serializable]
    public class NeedCurrency
    {
        public string currencyType;
        public int number;
    }

    /// <summary>
    /// 新的加成形式
    /// </summary>
    [Serializable]
    public class NewAttrAddPer
    {
        /// <summary>
        /// 固定加成属性
        /// </summary>
        public List<AttrTypeNum> add;
        /// <summary>
        /// 百分比加成
        /// </summary>
        public List<ModAttrTypeNum> percent;
    }

    /// <summary>
    /// 充值返利返还活动
    /// </summary>
    [Serializable]
    public class NewRechargeConsumeActivityConfig
    {
        /// <summary>
        /// 活动id，唯一标识
        /// </summary>
        public int id;

        /// <summary>
        /// 活动名字
        /// </summary>
        public string name;

        /// <summary>
        /// 活动类型，需要和后台保持一致 在ActivityType.java中定义
        /// </summary>
        public int type;

        /// <summary>
        /// 活动描述
        /// </summary>
        public string desc;
        
        /// <summary>
        /// 活动描述
        /// </summary>
        public string actDesc;
        /// <summary>
        /// 活动开启条件，暂未接入开服几天开启条件，表现为type=0
        /// </summary>
        public OpenCloseCondition openCondition;
        
        /// <summary>
        /// 活动关闭条件，暂未接入开服几天开启条件，表现为type=0
        /// </summary>
        public OpenCloseCondition closeCondition;

        /// <summary>
        /// 活动消失条件
        /// </summary>
        public OpenCloseCondition disappearTime;

        /// <summary>
        /// 活动奖励
        /// </summary>
        public List<int> rewards;
        
        /// <summary>
        /// 时间描述，方便美术创建时间资源
        /// </summary>
        public string timeDes;

        /// <summary>
        /// 场景资源Id
        /// </summary>
        public string scenceResourceId;

        /// <summary>
        /// 面板资源Id
        /// </summary>
        public string panelResourceId;

        /// <summary>
        /// 倒计时id
        /// </summary>
        public string resourceName;
    }

    /// <summary>
    /// Each NewRechargeConsumeActivityConfig row carries three OpenCloseCondition objects and a
    /// rewards list of plain ints.
    /// </summary>
    public class NewRechargeConsumeActivityConfigTbl : UnityEngine.ScriptableObject
    {
        public List<NewRechargeConsumeActivityConfig> data;
    }

    [Serializable]
    public class NewShopGoods
    {
        public int goodsId;
        public int number;
        public int bind;
    }

    /// <summary>
    /// upChance, downChance and propertyRate are bare ints, and the type gives them no unit or
    /// range. Costs come in two lists, one of goods and one of currencies.
    /// </summary>
    [Serializable]
    public class NewStrengthen
    {
        public int strengthenLevel;
        public List<GoodsList> costGoods;
        public List<Currency> costCurs;
        public int upChance;
        public int downChance;
        public int propertyRate;
    }

    public class NewStrengthenTbl : UnityEngine.ScriptableObject
    {
        public List<NewStrengthen> data;
    }

    /// <summary>
    /// 新手引导
    /// </summary>
    [Serializable]
    public class NewbieGuide
    {
        public string guideName;                      // 引导名
        public GuideLoc pos;                          // 引导框显示位置
        public GuideLoc size;                         // 引导框大小
        public string dec;                            // 陈述
        public int guideType;                         // 引导类型1：框内引导  2：b
        /// <summary>
        /// nextGuideName is a string of the same kind as guideName, not a reference to another
        /// NewbieGuide object.
        /// </summary>
        public string nextGuideName;
        public List<ExtraType> extra;                      // 特殊处理
    }

    /// <summary>
    /// NPC功能配置文件
    /// </summary>
    public class NpcFunTbl : UnityEngine.ScriptableObject
    {
        public List<NpcFunTemplate> data;
    }

    [Serializable]
    public class NpcFunTemplate
    {
        public int npcFunId;
        public string npcDec;
        public string npcRes;
        public int moduleIndex;
    }

    [Serializable]
    public class NpcFunction
    {
        public string dec;
        public int functionId;
        public int extra;
    }

    [Serializable]
    public class NpcPosition
    {
        /// <summary>
        /// Places one NPC, chosen by npcDocId, at a nested Position.
        /// </summary>
        public int npcDocId;
        public Position pos;
    }

    /// <summary>
    /// NPC商店配置文件
    /// </summary>
    public class NpcShopTbl : UnityEngine.ScriptableObject
    {
        public List<NpcShopTemplate> data;
    }

    [Serializable]
    public class NpcShopTemplate
    {
        /// <summary>
        /// buyGood and saleGoods share the SaleGood type and differ only by field name, with
        /// saleCurrency declared between them.
        /// </summary>
        public int shopId;
        public int shopItemId;
        public SaleGood buyGood;
        public SaleCurrency saleCurrency;
        public SaleGood saleGoods;
        public string shopName;
    }

    /// <summary>
    /// NPC资源配置文件
    /// </summary>
    public class NpcTbl : UnityEngine.ScriptableObject
    {
        /// <summary>
        /// Holds NpcTemplate rows. Like the other NPC tables, it is a ScriptableObject with a
        /// single list and no lookup methods.
        /// </summary>
        public List<NpcTemplate> data;
    }
}
