/*
 * Selects the time-activity response for the ARM group's GodWeapon_RANK_ID tab and, when one
 * exists, stores its activity id in actId.
 */
using NetProtocol;

public class GodWeaponRankView : TimeActivityCommonView
{
    protected void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp((int)ActivityReward.ActEnum.ARM,
                     (int)TimeActivityTabResult.GodWeapon_RANK_ID);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
    
}
