using UnityEngine;
using System;
using JsonFx.Json;

namespace Config
{
    /// <summary>
    /// 商店道具模板
    /// </summary>
	[Serializable]
	public class GuildShopItem
	{
        /// <summary>
        /// 购买道具的模板id,unique
        /// </summary>
        public int id;
        /// <summary>
        /// 帮派等级，对应模块开启条件
        /// </summary>
        public int level;
        /// <summary>
        /// 捐献值
        /// </summary>
        public int donate;
        /// <summary>
        /// 商品
        /// </summary>
        public GuildShopGoods item;
        /// <summary>
        /// 商店序号
        /// </summary>
        public int serial;
    }
}
