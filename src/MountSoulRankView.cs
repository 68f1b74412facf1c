/*
 * Selects the time-activity response for the SOUlWING group's MountSoul_RANK_ID tab and, when one
 * exists, stores its activity id in actId.
 */
using NetProtocol;

public class MountSoulRankView : TimeActivityCommonView
{
    protected void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp((int)ActivityReward.ActEnum.SOUlWING,
                      (int)TimeActivityTabResult.MountSoul_RANK_ID);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
    
}
