/*
 * Works out which boss-home floors the player may enter now and how many boss-home monsters a
 * scene holds. Floor rules come from BossHomeDataTbl and the player state on PlayerManager.me.
 * UpdateBossHomeRedPoint runs CanEnterBossHome without tips over every floor to turn the
 * "FB_BOSS_HOME" red point on. The same check with showTips set explains the first failed rule to
 * the player.
 */
using UnityEngine;
using System;

public class BossHomeLogic
{
    /// <summary>
    /// BOSS簿的type类型
    /// </summary>
    public static int BossHomeType = 3;

    private const int FUNC_BOSS_HOME = 87;

    /// <summary>
    /// 获取指定场景内的Boss数。
    /// </summary>
    public static int GetBossCount(int sceneID)
    {
        // Only the first boss entry whose scene_id matches is counted; if no entry matches, the
        // result is 0.
        foreach (var boss in ManagerTemplate<DungeonsManager>.instance.nOmbc.boss)
        {
            if (boss.scene_id == sceneID)
            {
                int bossCount = 0;
                foreach (var bossType in boss.boss)
                {
                    var config = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(bossType.type);
                    // Only monsters of config type 3 count: a type-3 entry with num 2 and a type-1
                    // entry with num 5 give 2.
                    if (config.type == BossHomeType)
                    {
                        bossCount += bossType.num;
                    }
                }
                return bossCount;
            }
        }

        return 0;
    }

    public static void UpdateBossHomeRedPoint()
    {
        // Nothing is evaluated while function 87 is closed to the player.
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI(FUNC_BOSS_HOME) == false)
        {
            return;
        }

        bool updateBossHomeRed = false;
        var dataList = ConfigDataManage.getInstance().BossHomeDataTbl;
        for (int i = 0, n = dataList.data.Count; i < n; i++)
        {
            // The |= operator still calls CanEnterBossHome for every floor after a match, so each
            // floor is checked.
            updateBossHomeRed |= CanEnterBossHome(dataList.data[i]);
        }

        // This only switches the red point on; no branch here turns it off.
        if (updateBossHomeRed)
        {
            JZLog.Log("BossHome red point");
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("FB_BOSS_HOME", true);
        }

        return;
    }



    public static bool CanEnterBossHome(Config.CfgBossHome config, bool showTips = false)
    {
        DateTime now = DateTime.Now;
        // Time is packed as HHMM from the device's local clock, so 14:05 becomes 1405. The window
        // includes both ends: with start 1000 and stop 2200, 22:00 is inside and 22:01 is not.
        int curTime = now.Hour * 100 + now.Minute;

        int startTime = config.enterTime.start;
        int endTime = config.enterTime.stop;
        if (curTime < startTime || curTime > endTime)
        {
            if (showTips)
                TipsManager.ShowTip("未到开启时间");

            return false;
        }

        // The rules run in order: time window, level, inner_lv, then entry item. The first rule
        // that fails decides the tip shown and returns false.
        if (PlayerManager.me.lv < config.level)
        {
            if (showTips)
                TipsManager.ShowTip(3302);

            return false;
        }
        else if (PlayerManager.me.inner_lv < config.innerLevel)
        {
            if (showTips)
                TipsManager.ShowTip("转生等级不足，无法进入");

            return false;
        }

        // The entry cost is an item whose held count must reach cost.num.
        int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(config.cost.type);
        if (count < config.cost.num)
        {
            if (showTips)
            {
                int goodID = config.cost.type;
                // Passed to the material output panel, presumably so it can return to the floor
                // panel; funEx "4" is passed through unchanged.
                CloseParam closeParam = new CloseParam();
                closeParam.name = "UI/Prefab/Dungeons/FloorPanel";
                closeParam.funEx = "4";
                TipsManager.ShowMaterialOutPutPanel(goodID, closeParam);
            }       
            return false;
        }

        return true;
    }
}
