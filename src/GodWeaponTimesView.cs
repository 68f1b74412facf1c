/*
 * Selects the time-activity response for the ARM group's GodWeaponcost_TIMES_ID tab and, when one
 * exists, stores its activity id in actId.
 */
using NetProtocol;

public class GodWeaponTimesView : TimeActivityCommonView
{
    protected void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp((int)ActivityReward.ActEnum.ARM,
                      (int)TimeActivityTabResult.GodWeaponcost_TIMES_ID);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }   
}
