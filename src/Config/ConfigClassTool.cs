/*
 * Declares the serializable data shapes for the game's configuration tables. Each class deriving
 * from ScriptableObject holds one public data list of rows, and the [System.Serializable] classes
 * describe those rows and the values nested inside them, such as conditions, rewards, costs and
 * time windows. The code holds no logic: when an asset of a table type is loaded, Unity's
 * serializer fills the public fields by name, so renaming or retyping a field changes what is read
 * back from existing assets. Where a row points at other rows, it does so through integer fields
 * such as condiRewards and postActId rather than object links.
 */
using UnityEngine;
namespace Config
{
    [System.Serializable]
    public class AccompishLimit
    {
        public int type;
        //数量 -1不限制 
        public int number;
    }
    /// <summary>
    /// AcitivityConditionConfigTbl
    /// </summary>
    public class AcitivityConditionConfigTbl : ScriptableObject
    {
        /// <summary>
        /// Rows are kept in the order they were authored. Nothing here makes id values unique, so
        /// any code that looks a row up by id must decide how to handle duplicates and an empty
        /// list.
        /// </summary>
        public System.Collections.Generic.List<AcitivityConditionData> data;
    }
    /// <summary>
    /// 符合条件
    /// </summary>
    [System.Serializable]
    public class AcitivityConditionData
    {
        public int id;
        //条件奖励名称
        public string name;
        //说明
        public string desc;
        public System.Collections.Generic.List<ActivityCondition> conditions;
        /// <summary>
        /// Each row has one reward-type entry, next to the currency and goods lists. Both fields of
        /// that entry are strings, so any numeric condition type or value stored there has to be
        /// parsed by the code that reads it.
        /// </summary>
        public AcitivtyRewardType rewardType;
        //货币奖励
        public System.Collections.Generic.List<ActivityRewardCurrency> rewardCurrency;
        //物品奖励
        public System.Collections.Generic.List<ActivityRewardGoods> rewardGoods;
    }
    [System.Serializable]
    public class AcitivtyRewardType
    {
        public string conditionType;
        public string value;
    }
    /// <summary>
    /// The sign and the size of cfgId share one int. By the comment below, 7 reads as "equal to 7"
    /// and -3 as "not equal to 3". Because 0 counts as non-negative, "not equal to 0" cannot be
    /// written.
    /// </summary>
    [System.Serializable]
    public class ActiveCond
    {
        //条件类型
        public int condition;
        //例如:特殊装备的配置id，奇遇任务的id，多倍经验状态操作符大于等于0表示等于xx，小于0表示不等于绝对值xx
        public int cfgId;
        //当cfgId小于0的时候对应的值是差值 操作符大于0表示=lv  小于0表示<lv
        public int lv;
    }
    /// <summary>
    /// Holds a single key/value pair. Activitycfg stores each of its valid, open, end and invalid
    /// groups as one instance of this class. The and/or and mutual-exclusion rules described on
    /// value are applied by the code that reads this data, not by this class.
    /// </summary>
    [System.Serializable]
    public class ActiveConds
    {
        //条件类型
        public int key;
        //+:表示上限，-表示下限。多个条件间，先判断互斥条件,要先看binary;true是且,false是或。活动开启的时候必须全部满足。活动结束的时候满足任意一个就结束
        public int value;
        //自定义，为客户端提供条件或展示用的数据
        public string forClient;
    }
    /// <summary>
    /// GodWeaponData
    /// </summary>
    [System.Serializable]
    public class ActiveGodWeaponDataCfg
    {
        //神装id
        public int id;
        //名字
        public string name;
        //职业
        public int career;
        //激活条件
        public System.Collections.Generic.List<ActiveCond> activeCond;
        //激活消耗 货币
        public System.Collections.Generic.List<GodEquipCurrency> costCurrencys;
        //激活消耗 指定物品
        public System.Collections.Generic.List<GodEquipGoods> costGoods;
    }
    [System.Serializable]
    public class ActiveReward
    {
        public int condsType;
        public int condsAttr;
        /// <summary>
        /// The parameter is kept as a string while the two fields above are ints, so a numeric
        /// parameter has to be parsed by the reader.
        /// </summary>
        public string condsParm;
        //自定义，为客户端提供条件或展示用的数据
        public string condsForClient;
        //奖励物品列表
        public System.Collections.Generic.List<ActiveRewardData> rewardData;
    }
    [System.Serializable]
    public class ActiveRewardData
    {
        public int goodsid;
        public int num;
        public int bind;
    }
    /// <summary>
    /// Placeholders in frontDesc point into frontData by position. By the frontDesc comment,
    /// {{1,2,3}} picks one of the entries at positions 1 to 3 at random, while a lone {{3}} always
    /// uses the third. Those positions count from 1, but List indexes start at 0. The notice field
    /// is in minutes.
    /// </summary>
    [System.Serializable]
    public class ActiveSceneTemplate
    {
        //场景类型
        public int sceneType;
        //场景开启时间
        public System.Collections.Generic.List<TimeConfig> time;
        //提前通知时间，单位分钟
        public int notice;
        //二级标签的参数
        public System.Collections.Generic.List<FunExString> frontData;
        //二级标签描述 随机的话在{}输入随机的参数，例如：“击杀{{1,2,3,4,5}}数量,后面的1234567对应前端参数第几个，随机选择一个替换”，1这个位置填入客户端填入的参数就代表该数据不是随机的，例如“击杀{{3}}数量”，那么显示的就是“击杀甲胚”
        public string frontDesc;
    }
    /// <summary>
    /// ActiveSceneTime
    /// </summary>
    public class ActiveSceneTimeTbl : ScriptableObject
    {
        public System.Collections.Generic.List<ActiveSceneTemplate> data;
    }
    /// <summary>
    /// 符合条件
    /// </summary>
    [System.Serializable]
    public class ActivityCondition
    {
        /// <summary>
        /// Here conditionType is an int, whereas the conditionType field in AcitivtyRewardType is a
        /// string, so values cannot be compared between the two without converting one of them.
        /// </summary>
        public int conditionType;
        public int value;
    }
    /// <summary>
    /// 活动配置游戏
    /// </summary>
    [System.Serializable]
    public class ActivityConfig
    {
        public int id;
        public string name;
        public int type;
        //说明
        public string desc;
        public FinishTips finishTips;
        public System.Collections.Generic.List<int> condiRewards;
    }
    /// <summary>
    /// ActivityConfig
    /// </summary>
    public class ActivityConfigTbl : ScriptableObject
    {
        public System.Collections.Generic.List<ActivityConfig> data;
    }
    [System.Serializable]
    public class ActivityPostLabelConfig
    {
        //帖子表格排序
        public int postIndex;
        //活动标题
        public string postTitle;
        public string postChildTitle;
        //功能id
        public int postFunctionId;
        //活动对应的ACTIVITY_WELFARE表Id
        public System.Collections.Generic.List<int> postActId;
    }
    public class ActivityPostLabelConfigTbl : ScriptableObject
    {
        public System.Collections.Generic.List<ActivityPostLabelConfig> data;
    }
    /// <summary>
    /// 货币奖励
    /// </summary>
    [System.Serializable]
    public class ActivityRewardCurrency
    {
        //货币奖励
        public string currency;
        //数量
        public int value;
    }
    /// <summary>
    /// 物品奖励
    /// </summary>
    [System.Serializable]
    public class ActivityRewardGoods
    {
        //奖励的物品id
        public int goodsId;
        public int number;
        public int bind;
    }
    [System.Serializable]
    public class ActivityTime
    {
        //开服第几天
        public int openDay;
        /// <summary>
        /// The time of day is free text beside the int openDay. This class fixes no format for it,
        /// so the reader decides how to parse it.
        /// </summary>
        public string time;
    }
    [System.Serializable]
    public class ActivityUpdatedLabelConfig
    {
        //更新内容的标题
        public string title;
        //具体的更新内容
        public System.Collections.Generic.List<string> content;
    }
    public class ActivityUpdatedLabelConfigTbl : ScriptableObject
    {
        public System.Collections.Generic.List<ActivityUpdatedLabelConfig> data;
    }
    /// <summary>
    /// 活动地址
    /// </summary>
    [System.Serializable]
    public class ActivityWelfareAddress
    {
        public string ui;
        //用于执行功能的ID
        public string funx;
    }
    /// <summary>
    /// No field ties an entry of date to an entry of time, so the two lists are independent and may
    /// differ in length.
    /// </summary>
    [System.Serializable]
    public class ActivityWelfareConfig
    {
        //配置编号
        public int id;
        //活动功能ID
        public int funId;
        //功能名称
        public string funName;
        //图片
        public string icon;
        //功能入口地址
        public ActivityWelfareAddress address;
        //开启日期
        public System.Collections.Generic.List<int> date;
        //开启时间段
        public System.Collections.Generic.List<ActivityWelfareTimeInteval> time;
        //功能描述
        public string des;
    }
    /// <summary>
    /// ActivityWelfareTbl
    /// </summary>
    public class ActivityWelfareConfigTbl : ScriptableObject
    {
        public System.Collections.Generic.List<ActivityWelfareConfig> data;
    }
    [System.Serializable]
    public class ActivityWelfareTimeInteval
    {
        /// <summary>
        /// The unit of these times is not stated here, and nothing checks that openTime comes
        /// before endTime.
        /// </summary>
        public int openTime;
        public int endTime;
    }
    /// <summary>
    /// Each of the four condition groups is a single ActiveConds, while joinConds is a list that
    /// can hold any number of entries. By its comment, rewards are handed out when the activity
    /// ends and is settled.
    /// </summary>
    [System.Serializable]
    public class Activitycfg
    {
        //活动ID
        public int id;
        //名字
        public string name;
        //描述
        public string desc;
        //满足时可参与
        public ActiveConds validConds;
        //开启条件
        public ActiveConds openConds;
        //结束条件
        public ActiveConds endConds;
        //隐藏条件
        public ActiveConds invalidConds;
        //加入条件
        public System.Collections.Generic.List<JoinConds> joinConds;
        //满足可参与图标
        public string validIcon;
        //不满足可参加图标
        public string invalidIcon;
        //活动属性配置
        public System.Collections.Generic.List<PropertyAttr> property;
        //活动奖励 结束并且结算时候发放
        public System.Collections.Generic.List<ActiveReward> rewards;
    }
    /// <summary>
    /// Activitycfg
    /// </summary>
    public class ActivitycfgTbl : ScriptableObject
    {
        public System.Collections.Generic.List<Activitycfg> data;
    }
    /// <summary>
    /// The cost is one MoneyType value plus a list of goods, so a row can ask for only one money
    /// entry but for any number of goods.
    /// </summary>
    [System.Serializable]
    public class Activitycomposecfg
    {
        //兑换ID
        public int id;
        //职业ID
        public int career;
        //职业等级
        public int lv;
        //可兑换的物品内容
        public System.Collections.Generic.List<ComposeGoodsPackage> composeGoods;
        //需要的货币
        public MoneyType costMoney;
        //需要的其他物品
        public System.Collections.Generic.List<ComposeGoodsType> costGoods;
        //说明
        public string des;
    }
    /// <summary>
    /// Activitycomposecfg
    /// </summary>
    public class ActivitycomposecfgTbl : ScriptableObject
    {
        public System.Collections.Generic.List<Activitycomposecfg> data;
    }
    /// <summary>
    /// 物品类型
    /// </summary>
    [System.Serializable]
    public class AdventureAwardNum
    {
        //物品类型
        public int type;
        //存储物品的id或者货币的类型
        public int num;
        //0不绑定 1绑定
        public int isBind;
    }
    /// <summary>
    /// ArrayDescType
    /// </summary>
    [System.Serializable]
    public class ArrayDescType
    {
        /// <summary>
        /// Holds four lists of the same element type, told apart only by their numbered names. Each
        /// list can be empty on its own, and no field records how many of them are in use.
        /// </summary>
        public System.Collections.Generic.List<DescType> descType1;
        public System.Collections.Generic.List<DescType> descType2;
        public System.Collections.Generic.List<DescType> descType3;
        public System.Collections.Generic.List<DescType> descType4;
    }
    [System.Serializable]
    public class Attrs
    {
        /// <summary>
        /// The add and pro lists share the AttrsData shape, so an entry's group is known only by
        /// which list holds it.
        /// </summary>
        public System.Collections.Generic.List<AttrsData> add;
        public System.Collections.Generic.List<AttrsData> pro;
    }
    [System.Serializable]
    public class AttrsData
    {
        public string fightName;
        public int fightValue;
    }
    [System.Serializable]
    public class AttrsType
    {
        public string key;
        public int value;
    }
    [System.Serializable]
    public class AuctionTableHead
    {
        public string name;
        public int width;
        public int sign;
    }
    /// <summary>
    /// Nothing requires one row per career value. The skills are kept in the order they were
    /// authored.
    /// </summary>
    [System.Serializable]
    public class AutoAtkSkillCfg
    {
        public int career;
        //描述
        public string desc;
        //智能技能
        public System.Collections.Generic.List<int> skills;
    }
    /// <summary>
    /// 智能施法技能
    /// </summary>
    public class AutoAtkSkillCfgTbl : ScriptableObject
    {
        public System.Collections.Generic.List<AutoAtkSkillCfg> data;
    }
    /// <summary>
    /// 物品类型
    /// </summary>
    [System.Serializable]
    public class AwardItem
    {
        //物品类型
        public int type;
        //存储物品的id或者货币的类型
        public int num;
        //0不绑定 1绑定
        public int isBind;
    }
    [System.Serializable]
    public class AwardValue
    {
        //奖励类型
        public string valueType;
        public int value;
    }
    [System.Serializable]
    public class BilibiliPosConfig
    {
        public int chatType;
        /// <summary>
        /// Here maxPos is an int while minPos is a string, so comparing the two means parsing
        /// minPos first.
        /// </summary>
        public int maxPos;
        public string minPos;
        //颜色码
        public string contentColor;
    }
    /// <summary>
    /// BilibiliPosConfig
    /// </summary>
    public class BilibiliPosConfigTbl : ScriptableObject
    {
        public System.Collections.Generic.List<BilibiliPosConfig> data;
    }
    /// <summary>
    /// BlessingConfig
    /// </summary>
    public class BlessingConfigTbl : ScriptableObject
    {
        public System.Collections.Generic.List<BlessingData> data;
    }
    /// <summary>
    /// The seekBlessingCd field is in milliseconds, so 60000 means a 60-second wait. As an int it
    /// can hold at most about 24.8 days.
    /// </summary>
    [System.Serializable]
    public class BlessingData
    {
        //ID为1代表1次祈福信息
        public int id;
        //物品
        public Goods goods;
        //能祈福多少次
        public int blessingCount;
        //祈福消耗的货币
        public System.Collections.Generic.List<NeedCurrency> blessingCurrency;
        //寻福CD时间、 单位：毫秒
        public int seekBlessingCd;
    }
    public class BossHomeDataTbl : ScriptableObject
    {
        public System.Collections.Generic.List<CfgBossHome> data;
    }
    /// <summary>
    /// These fields are plain ints with no stated unit, and nothing here checks that start comes
    /// before stop.
    /// </summary>
    [System.Serializable]
    public class BossMapTime
    {
        public int start;
        public int stop;
    }
}
