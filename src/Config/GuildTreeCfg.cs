using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// 生命之树
    /// </summary>
	[Serializable]
	public class GuildTreeCfg
	{
        /// <summary>
        /// 等级
        /// </summary>
        public int level;
        /// <summary>
        /// 升级所需货币类型
        /// </summary>
        public int costType;
        /// <summary>
        /// 升级所需货币
        /// </summary>
        public int costId;
        /// <summary>
        /// 生命果种类
        /// </summary>
        public int num;
        /// <summary>
        /// 树高度
        /// </summary>
        public int height;
        /// <summary>
        /// 生命果刷出概率
        /// </summary>
        public List<GuildTreeFruit> fruits;
        /// <summary>
        /// 摘果子能得到的果子数量
        /// </summary>
        public int fruitNum;
        /// <summary>
        /// 挖果子需要消耗的果子
        /// </summary>
        public List<GuildTreeNeedFruit> needFruits;
        /// <summary>
        /// 可以卖出的果子
        /// </summary>
        public int showFruits;
	}

    /// <summary>
    /// 生命之树
    /// </summary>
    [Serializable]
    public class GuildTreeFruit
    {
        /// <summary>
        /// 果子等级
        /// </summary>
        public int type;
        /// <summary>
        /// 果子概率
        /// </summary>
        public int ration;
    }

    /// <summary>
    /// 生命果配置
    /// </summary>
    [Serializable]
    public class GuildTreeFruitCfg
    {
        /// <summary>
        /// 生命果id
        /// </summary>
        public int id;
        /// <summary>
        /// 生命果名字
        /// </summary>
        public string name;
        /// <summary>
        /// 扭蛋所需时间
        /// </summary>
        public int time;
        /// <summary>
        /// 可以得到的物品
        /// </summary>
        public List<GuildTreeFruitGoods> goods;
        /// <summary>
        /// 获得的货币，玩家自己的
        /// </summary>
        public List<GuildTreeFruitCurrency> currency;
        /// <summary>
        /// 获得的货币(帮派的)
        /// </summary>
        public List<GuildTreeFruitGuildCurrency> guildCurrency;
        /// <summary>
        /// 果子描述
        /// </summary>
        public string desc;
        /// <summary>
        /// 果子图片资源id
        /// </summary>
        public string res;
    }

    /// <summary>
    /// 生命果货币
    /// </summary>
    [Serializable]
    public class GuildTreeFruitCurrency
    {
        /// <summary>
        /// 货币类型
        /// </summary>
        public string type;
        /// <summary>
        /// 货币价格
        /// </summary>
        public int price;
    }
    /// <summary>
    /// 生命果物品
    /// </summary>
    [Serializable]
    public class GuildTreeFruitGoods
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public int goodsId;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int num;
        /// <summary>
        /// 物品绑定
        /// </summary>
        public int bind;
    }
    /// <summary>
    /// 生命果货币
    /// </summary>
    [Serializable]
    public class GuildTreeFruitGuildCurrency
    {
        /// <summary>
        /// 货币类型
        /// </summary>
        public string type;
        /// <summary>
        /// 货币价格
        /// </summary>
        public int price;
    }
    /// <summary>
    /// 扭蛋获得生命果的上限配置
    /// </summary>
    [Serializable]
    public class GuildTreeFruitNumMaxCfg
    {
        /// <summary>
        /// 帮派等级
        /// </summary>
        public int lv;
        /// <summary>
        /// 玩家最大拥有果子数量
        /// </summary>
        public int num;
        /// <summary>
        /// 道具最大次数
        /// </summary>
        public int goodsCaltureMaxTimes;
        /// <summary>
        /// 钻石最大次数
        /// </summary>
        public int diamondCaltureMaxTimes;
        /// <summary>
        /// 金币最大次数
        /// </summary>
        public int coinCaltureMaxTimes;
    }

    /// <summary>
    /// 生命之树升级配置
    /// </summary>
    [Serializable]
    public class GuildTreeLevelCfg
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int level;
        /// <summary>
        /// 升级所需货币类型
        /// </summary>
        public int costType;
        /// <summary>
        /// 升级所需货币
        /// </summary>
        public int costId;
    }
    /// <summary>
    /// 生命之树
    /// </summary>
    [Serializable]
    public class GuildTreeNeedFruit
    {
        /// <summary>
        /// 物品类型
        /// </summary>
        public int type;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int num;
    }
    /// <summary>
    /// 生命之树
    /// </summary>
    [Serializable]
    public class GuildTreeWeekRewardCfg
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int id;
        /// <summary>
        /// 树高度
        /// </summary>
        public int height;
        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<GuildTreeWeekRewardGoods> rewards;
    }
    /// <summary>
    /// 果子奖励物品
    /// </summary>
    [Serializable]
    public class GuildTreeWeekRewardGoods
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public int goodsId;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int num;
        /// <summary>
        /// 物品绑定
        /// </summary>
        public int bind;
    }
}
