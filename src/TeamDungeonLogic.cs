/*
 * Raises the team dungeon red point when any team boss still has attempts left and the player
 * meets its level and inner level minimums.
 */
using PrireLin.Managers;
using Config;

public class TeamDungeonLogic
{
    public static void ShowTeamDungeonRedPoint()
    {
        TeamBossDataTbl tbl = DungeonsManager.instance.nTeamBossTbl;
        bool redPointFlag = false;
        string vipPrivilege = VipManager.instance.GetVipPrivilege((int)PlayerManager.me.vip, 46);
        for (int i = 0; i < tbl.data.Count; i++)
        {
            TeamBossCfg cfg = tbl.data[i];
            int nMaxTime = DungeonsManager.instance.getTeamMapTime(cfg.id);
            int times = cfg.times;
            // Allowed attempts add the VIP extra for this boss id, taken from privilege 46; e.g. 3
            // + 1 against getTeamMapTime 2 gives 2 > 0.
            times += VipManager.instance.GetVipFreeTimesByID(vipPrivilege, cfg.id);
            bool isFinished = times - nMaxTime > 0;
            bool isLvAllow = (PlayerManager.me.lv >= cfg.minLevel) &&
                             (PlayerManager.me.inner_lv >= cfg.innerLevel);
            if (!isFinished)
                continue;
            if (!isLvAllow)
                continue;
            redPointFlag = true;
            break;
        }
        RedPointManager.instance.updateRedPoint("FB_TEAM_DUNGEON", redPointFlag);
    }
}
