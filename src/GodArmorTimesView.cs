/*
 * Selects the time-activity response for the ARMOR group's GodEquip_COST_TIMES_ID tab and, when
 * one exists, stores its activity id in actId.
 */
using NetProtocol;

public class GodArmorTimesView : TimeActivityCommonView
{
    protected void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp((int)ActivityReward.ActEnum.ARMOR,
                      (int)TimeActivityTabResult.GodEquip_COST_TIMES_ID);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
    
}
