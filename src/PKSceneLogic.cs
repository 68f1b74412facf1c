/*
 * Decides whether the PK scene can be joined and drives its red point. Joining needs the player at
 * the function's open level, a server stage of 1, and an activity time that the open-time helper
 * reports as joinable.
 */
using Config;
using UnityEngine;

public class PKSceneLogic
{
    public static bool IsPKSceneOpen()
    {
        if (PlayerManager.me.lv < ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(FunctionManager.FM_PKZW))
        {
            return false;
        }
        // No stage response yet counts as closed.
        if( ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp != null)
        {
            return ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp.stage == 1 ? true : false;
        }
        return false;
    }

    public static CfgDailyActivity GetPKSceneConfig() {
        return ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(DailyActivityId.PK_SCENE);
    }

    public static int GetPKSceneLevel() {
        return ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(FunctionManager.FM_PKZW);
    }

    public static bool IsLvOpen() {
        int lv = GetPKSceneLevel();
        return PlayerManager.me.lv >= lv;
    }

    /// <summary>
    /// 开启红点提醒
    /// </summary>
    public static bool SendPKRedPoint()
    {
        CfgDailyActivity cfgDailyActivity = GetPKSceneConfig();
        if (cfgDailyActivity != null)
        {
            bool bActivityCanJoin = false;
            // The helper reports joinability through the ref flag.
            ExctingPanel.GetActivityOpenTime(GetPKSceneConfig(), ref bActivityCanJoin);
            if (IsPKSceneOpen())
            {
                if (bActivityCanJoin && IsLvOpen())
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("PKZW_AVAILABLE", true);
                    return true;
                }
            }
            // Any failed condition clears the point; without a config the point is left as it was.
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("PKZW_AVAILABLE", false);
        }
        return false;
    }
}
