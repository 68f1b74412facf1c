using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
    /// <summary>
    /// Asset holding mount entries, one per mount stage.
    /// </summary>
    public class MountInfoTpl : ScriptableObject
    {
        public List<MountInfoBase> tpls;
    }

    [Serializable]
    public class MountInfoBase
    {
        public int id;  //坐骑原型id

        public string name;  //坐骑名字

        public int mount_level;  //坐骑等阶

        public string panel_resource_id;  //界面上坐骑形象

        public string scene_resouce_id;  //场景上坐骑形象

        public string name_paint_resouce_id ;  //坐骑名字

        public int fights ;  //战力

        public int min_attack ;  //物攻

        public int max_attack;  //物攻

        public int min_magic_attack;  //魔攻

        public int max_magic_attack ;  //魔攻

        public int min_def;  //物防

        public int max_def ;  //物防

        public int min_magic_def;  //魔防

        public int max_magic_def;  //魔防

        public int hit ;  //命中

        public int dodge;  //回避

        public int speed;  //速度

        public int up_time;  //升阶所需时间 秒为单位

        public int level;  //升级前的坐骑阶级

        /// <summary>
        /// Each entry names one item and how many are removed on upgrade.
        /// </summary>
        public MountUpgradeRequie[] up_cond;  //升级需要材料

        /// <summary>
        /// Links this stage to the next; chains end where no entry has a matching level.
        /// </summary>
        public int next_level;  //升级后的坐骑阶级
    }

    /// <summary>
    /// Marked Serializable, so Unity saves this array inside the asset.
    /// </summary>
    [Serializable]
    public class  MountUpgradeRequie
    {
        public int itemID;  //删除的物品ID 

        public int count;  //删除物品的数量
    }
}
