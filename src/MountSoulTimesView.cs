/*
 * Selects the time-activity response for the SOUlWING group's MountSoulCost_TIMES_ID tab and, when
 * one exists, stores its activity id in actId.
 */
using NetProtocol;

public class MountSoulTimesView : TimeActivityCommonView
{
    protected void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp((int)ActivityReward.ActEnum.SOUlWING,
                     (int)TimeActivityTabResult.MountSoulCost_TIMES_ID);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
   
}
