/*
 * Decides whether the forbidden-area boss entry should show a red point and pushes that flag to
 * the red point manager. Dungeon templates of the forbidden-area type are grouped by dungeonId.
 * Each group's first template supplies the level, inner level and open conditions that are checked
 * against the player. The server's per-dungeon times are then compared with that template's
 * enterCount.
 */
using Config;
using System.Collections.Generic;

public class ForbiddenAreaLogic
{
    public static Dictionary<int, List<DungeonTemplate>> GetDungeonConfig() {
        // The dictionary is rebuilt on every call, and templates that share a dungeonId keep their
        // source order. Each list holds at least one template, which the [0] reads below rely on.
        Dictionary<int, List<DungeonTemplate>> mDic = new Dictionary<int, List<DungeonTemplate>>();
        var list = ManagerTemplate<DungeonsManager>.instance.GetDungeonsByType(DungeonTypeProtocol.DUNGEON_FORBIDDENAREA);
        ListUtils.ForEach(ref list, dt => {
            int dungeonId = dt.dungeonId;
            List<DungeonTemplate> lt = null;
            if (!mDic.ContainsKey(dungeonId))
            {
                lt = new List<DungeonTemplate>();
                mDic[dungeonId] = lt;
            }
            else 
            { 
                lt = mDic[dungeonId];
            }
            lt.Add(dt);
        });
        return mDic;
    }

    public static void ShowHongDianBoss()
    {
        // BossNewTimece yields 0 or 1, and the same flag feeds both the named red point and the
        // function unit node.
        int flag = BossNewTimece();
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FB_JING_DI", flag);
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(FunctionManager.FM_FB_JINGDI, flag);
    }

    public static int BossNewTimece()
    {
        var resp = ManagerTemplate<DungeonsManager>.instance.bossTimeResp;
        if(resp == null)
        {
            return 0;
        }
        if(!ManagerTemplate<PlayerManager>.instance.isOpenUI(FunctionManager.FM_FB_JINGDI))
        {
            return 0;
        }
        

        var vipInfo = ManagerTemplate<VipManager>.instance;                //vip开始判断
        string str = vipInfo.GetVipPrivilege(PlayerManager.me.vip, VipConfigBean.VIP_THREE_TIMES_CRITII);

        Dictionary<int, List<DungeonTemplate>> mDic = GetDungeonConfig();
        foreach (KeyValuePair<int, List<DungeonTemplate>> pair in mDic) 
        { 
            if ( pair.Value[0].reqLevel <= PlayerManager.me.lv && 
                pair.Value[0].innerLevel <= PlayerManager.me.inner_lv && 
                ManagerTemplate<DungeonsManager>.instance.IsOpenDungeon(pair.Value[0].conds))
            {
                // A missing entry for this dungeon lights the point. So does an enterCount above
                // the server times: enterCount 3 against times 2 gives 1, but against times 3 it
                // does not.
                NetProtocol.IdTimes canUseTimes = ArrayUtils.Find(ref resp.times, it => it.dungeon_id == pair.Key);
                if (canUseTimes == null)
                {
                    return 1;
                }
                else
                {
                    int srTm = 0;

                    srTm += pair.Value[0].enterCount;
                    if (srTm > canUseTimes.times)
                    {
                        return 1;
                    }
                }
            }
        }
        return 0;
    }
}
