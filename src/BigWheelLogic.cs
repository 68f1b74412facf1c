/*
 * Decides whether the big wheel can be spun with the player's current balance and drives the
 * "BIG_WHEEL_ACTIVITY" red point from that answer. Every check reads the wheel response cached in
 * RewardManager.nNewBigWheelResp, whose currenct_type selects which balance is compared with
 * currenct_cost. UpdateBigWheelRedPoint() returns early while no response is cached, and only then
 * calls ShouldShowRedPoint. ShouldShowRedPoint dereferences the response without a null check, so
 * any other caller must make sure the response is loaded first.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BigWheelLogic
{
    public const int BIG_WHEEL_COIN_TYPE = 1;//优惠券
    public const int BIG_WHEEL_SCORE_TYPE = 2;//积分
    public const int BIG_WHEEL_FREE_TYPE = 3;//幸运赠送

    /// <summary>
    /// Item whose held count is the balance for coupon-type spins.
    /// </summary>
    private const long GOLD_TICKET_ITEM_ID = 341001L;
    /// <summary>
    /// Gold and bound-gold codes share the currenct_type numbering with the three public wheel
    /// types, so a single if/else chain covers all five.
    /// </summary>
    private const int MONEY_TYPE_GOLD = 4;
    private const int MONEY_TYPE_BINDGOLD = 5;

    public static void UpdateBigWheelRedPoint()
    {
        if (ManagerTemplate<RewardManager>.instance.nNewBigWheelResp == null)
        {
            return;
        }

        // A true answer lights the point; every other case goes to the int overload with 0.
        if (ShouldShowRedPoint())
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("BIG_WHEEL_ACTIVITY", true);
            return;
        }

        UpdateBigWheelRedPoint(0);
    }

    public static void UpdateBigWheelRedPoint(int result)
    {
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("BIG_WHEEL_ACTIVITY", result);
    }

    public static bool CanStartWheeling()
    {
        GetWheelInfoResp nBigWheelInfo = ManagerTemplate<RewardManager>.instance.nNewBigWheelResp;
        bool spendSucess = false;
        if (nBigWheelInfo != null)
        {
            if (nBigWheelInfo.currenct_type == BIG_WHEEL_COIN_TYPE)
            {
                // For example, a cost of 10 with 12 tickets held makes the spin affordable.
                if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(GOLD_TICKET_ITEM_ID) >= nBigWheelInfo.currenct_cost)
                {
                    spendSucess = true;
                }
            }
            else if (nBigWheelInfo.currenct_type == BIG_WHEEL_SCORE_TYPE)
            {
                if (nBigWheelInfo.integral >= nBigWheelInfo.currenct_cost)
                {
                    spendSucess = true;
                }
            }
            else if (nBigWheelInfo.currenct_type == MONEY_TYPE_BINDGOLD)
            {
                if (PlayerManager.me.bind_gold >= nBigWheelInfo.currenct_cost)
                {
                    spendSucess = true;
                }
            }
            else if (nBigWheelInfo.currenct_type == MONEY_TYPE_GOLD)
            {
                if (PlayerManager.me.gold >= nBigWheelInfo.currenct_cost)
                {
                    spendSucess = true;
                }
            }
            else if (nBigWheelInfo.currenct_type == BIG_WHEEL_FREE_TYPE)
            {
                // The free type reads the separate wheelLuckyInfo and treats its currenct_cost as
                // a server time in seconds: 1000 against a server time of 1200 gives -200, so the
                // spin is free now.
                long WheelLuckyTime = ManagerTemplate<RewardManager>.instance.wheelLuckyInfo.currenct_cost - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                if (WheelLuckyTime <= 0)
                    spendSucess = true;
                else
                    spendSucess = false;
            }
        }
        // A missing response or an unrecognised currency type leaves the result false.
        return spendSucess;
    }

    public static bool ShouldShowRedPoint()
    {
        GetWheelInfoResp nBigWheelInfo = ManagerTemplate<RewardManager>.instance.nNewBigWheelResp;
        // A gold-priced spin never lights the red point, even when the player can afford it.
        return nBigWheelInfo.currenct_type != MONEY_TYPE_GOLD && CanStartWheeling();
    }


}
