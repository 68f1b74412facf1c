using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace Config
{
    /// <summary>
    /// 帮派等级配置
    /// </summary>
	[Serializable]
	public class GuildUplv
	{
        /// <summary>
        /// 等级Lv
        /// </summary>
        public int level;
        /// <summary>
        /// 升级条件：升级所需资源(己经去掉，使用的是国家等级文件了)
        /// 废弃内容
        /// </summary>
        public List<GuildKv> upvlCost;
        /// <summary>
        /// 升级条件：帮派等级开启所需任务进度
        /// </summary>
        public List<GuildKv> upvlCond;
        /// <summary>
        /// 帮派成员数量上限
        /// </summary>
        public int numLimit;
        /// <summary>
        /// 每日可捐献次数
        /// </summary>
        public int donateCount;
        /// <summary>
        /// 帮派等级属性加成
        /// </summary>
        public List<PlayerFightKv> attributes;
        /// <summary>
        /// 每天可完成的任务上限
        /// </summary>
        public int dailyTaskCount;
        /// <summary>
        /// 升级增益描述中文
        /// 废弃内容
        /// </summary>
        public List<string> upvlBenefit;
        /// <summary>
        /// 物品仓库容量
        /// </summary>
        public int storageCapacity;
    }

    /// <summary>
    /// Asset of guild level rows. Unity matches stored fields by name, so renaming data or any
    /// GuildUplv field leaves existing assets without that data.
    /// </summary>
    public class GuildUpgradeInfoTbl : UnityEngine.ScriptableObject
    {
        public List<GuildUplv> data;
    }
}
