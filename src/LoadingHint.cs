/*
 * Supplies a hint sentence for loading screens. It first asks the TipsManager singleton for a
 * random loading hint. If that manager does not exist or returns an empty string, it falls back to
 * a random entry from a fixed list of hint sentences.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using JsonFx.Json;

public class LoadingHint
{
    /// <summary>
    /// Fallback pool used only when TipsManager yields nothing; it must stay non-empty, or
    /// Random.Range(0, 0) returns 0 and the indexing throws.
    /// </summary>
    private static List<string> dataList = new List<string>()
    {
        "装备包括武器、防具、首饰三大类，防具首饰顶级装备是套装",
        "金色武器是顶级武器，拥有特殊的传奇属性",
        "全部装备强化到指定等级，可以激活套装属性",
        "装备强化等级在5级之前、+9、+12时失败不会掉级，5级之前",
        "装备可以获取额外一条注灵属性",
        "特殊装备可附带强力极品属性，一定要好好收藏",
        "宝石在角色界面镶嵌使用，元素宝石最稀少但附带元素伤害",
        "多余资源可以随身回收，装备还能换经验！",
        "神兵神甲碎片可用于神器升级，提高攻防能力",
        "打怪不疼？试试技能升级，飞一般的成长",
        "熔炉玩法，强化、合成、传承、注灵、重铸，精兵利刃等你打造",
        "坐骑翅膀百搭幻化，随心所欲",
        "首充可获【橙色装备】，从此开荒无忧",
        "加入公会，齐心协力共创传奇，一起探险仙境大陆！",
        "尊贵称号，圣都城主、天下第一…鹿死谁手？",
        "没钱？没时间？寄售等着你！",
        "通关宝藏秘境，拿材料，战力提升飞快！",
        "没事点点邮件，说不定还有奖励没领~",
        "有问题不会玩？激活码怎么用？去问问【小秘书】",
        "组队升级，又快又好",
        "加入公会、交个朋友，你许愿，我祝福",
        "排行榜的荣耀，只属于冠军",
        "月卡年卡，10倍返利，天天拿元宝",
        "神秘黑店，随机出宝，刷新一下有惊喜",
        "每日特惠，每天都是双十一",
        "每天登陆都有新惊喜，点点就能领奖励",
        "每日任务、讨伐任务，每天都有新感觉",
        "护送镖车、收集情报、藏宝探险，新活动永远等着你",
        "组队副本、奇遇、Boss之家、怪物攻城，杀Boss夺宝其乐无穷。",
        "离线经验，升级永不眠",
        "被pk了？快反击回去！顺便叫上公会兄弟一起报仇！",
        "不知道物品有什么用？点点看用途与产出地",
        "领地战后天降宝箱，意外的惊喜在箱子里",
        "战士高攻高爆，一刀带走不是梦",
        "法师持续爆发高，呼风唤雨，掌冰控火",
        "圣职控制召唤加回复，队长的不二人选",
        "战力是评价人物各项属性的综合数值",
        "开服活动、节日活动，各项高额返利不要错过",
        "幸运大转盘，转出好人品",
        "各种后续精彩关卡正在开发中，敬请期待",
        "VIP尊贵特权，礼包多多，不容错过，最高可得10%全属性加成！",
        "经验找回、资源找回，再也不用担心有奖励没领",
        "橙装全部由boss产出，杀怪夺宝更刺激",
        "购买基金可以获得成倍的收益哦"
    };

    public static string GetRamdomText()
    {
        string res = string.Empty;
        // Without this check, reaching the loading screen before TipsManager is created would
        // throw; res then stays empty and the fallback is used.
        if (ManagerTemplate<TipsManager>.instance != null)
        {
            res = ManagerTemplate<TipsManager>.instance.GetRandomLoadingHint();
        }

        if (res == string.Empty)
        {
            // The integer overload of Random.Range excludes its upper bound, so with the current
            // 44 entries the index runs from 0 to 43.
            int index = Random.Range(0, dataList.Count);
            return dataList[index];
        }
        else
        {
            return res;
        }
    }
}
