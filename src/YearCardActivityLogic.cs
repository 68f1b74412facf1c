/*
 * Lights the investment and month/year card red points when function 68 is open and either card
 * has diamonds ready to claim. Claim state comes from VipManager's card info, indexed 1 for the
 * month card and 2 for the year card.
 */
using UnityEngine;

public class YearCardActivityLogic
{
    /// <summary>
    /// 买了月 年 卡
    /// </summary>
    public const int CARD_NOT_BUY = 0,CARD_HAD_BUY = 1;
    /// <summary>
    /// 领取月卡，年卡的钻石
    /// </summary>
    public const int CARD_NOT_REWARD = 0, CARD_CAN_REWARD = 1 , CARD_CAN_REWARD_NEXT =2 ,CARD_FINISH_REWARD = 3;

    private const int FUNC_MONTH_YEAR_CARD = 68;
    private const int MONTH_CARD = 1, YEAR_CARD = 2;

    public static void UpdateFestivalCardRedPoint(bool value = true)
    {
        bool t=ManagerTemplate<PlayerManager>.instance.isOpenUI(FUNC_MONTH_YEAR_CARD);
        if (t)
        {
            // The year card is not queried when the month card already qualifies.
            if (CardNeedRedPoint(MONTH_CARD) || CardNeedRedPoint(YEAR_CARD))
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_INVEST_REWARDS", true);
                // "YEAR_MONTH_CARD" is only switched on here; no branch writes false to it.
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("YEAR_MONTH_CARD", true);
            }
            else
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_INVEST_REWARDS", false);
            }
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_INVEST_REWARDS", false);
        }
    }

    static bool CardNeedRedPoint(int index)
    {
        NetProtocol.CardInfo t=ManagerTemplate<VipManager>.instance.GetVipCardInfo(index);
        // Only state 1 counts; states 2 (next) and 3 (finished) do not light the point.
        if (t.reward_state == CARD_CAN_REWARD)
        {
            return true;
        }
        return false;
    }
}
