/*
 * Reports whether the single-recharge activity should be visible. It checks the cached
 * NewActivityManager response for any entry whose a_state is 2, 3 or 4.
 */
using UnityEngine;
using NetProtocol;

public class SingleRechargeLogic
{
    private const int ACT_STATE_ACTIVITY = 2;
    private const int ACT_STATE_END_DELAY_SHOW = 3;
    private const int ACT_STATE_OUT_TIME_SHOW = 4;

    public static void UpdateRedPoint()
    {

    }
    public static bool isSingleRechargeIsHave()
    {
        bool isSingleRechargeIsShow = false;
        SingleChargeActivityInfoResp Resp = ManagerTemplate<NewActivityManager>.instance.nSingleChargeResp;
        if (Resp != null)
        {
            // Stops at the first visible entry; a null response gives false.
            for (int i = 0; i < Resp.continue_recharge_info.Length; i++)
            {
                if (Resp.continue_recharge_info[i].a_state == ACT_STATE_ACTIVITY ||
                    Resp.continue_recharge_info[i].a_state == ACT_STATE_END_DELAY_SHOW ||
                    Resp.continue_recharge_info[i].a_state == ACT_STATE_OUT_TIME_SHOW)
                {
                    isSingleRechargeIsShow = true;
                    break;
                }
            }
        }
        return isSingleRechargeIsShow;
    }
}
