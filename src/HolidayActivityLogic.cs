/*
 * Holiday activity red points: online-time reward, festival feedback exchange, and two flags for
 * the shop and recharge tabs. An activity's visibility comes from its config row's [trailerTime,
 * disappearTime) window against server seconds. The feedback exchange also needs the [openTime,
 * closeTime) window and enough of any one cost item. UpdateRedPoint refreshes all four parts in a
 * fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class HolidayActivityLogic
{
    private static bool FIRST_FESTIVAL_SHOP_RED = true;
    private static bool FIRST_FESTIVAL_RECHARGE_RED = true;
    public static int ONLINE_ACT_INDEX = 0;
    /// <summary>
    /// Config id of the feedback exchange row in operateActivityConfigTbl.
    /// </summary>
    private static int FESTIVAL_FEEDBACK_ACT = 3;

    public static int FIRST_FESTIVAL_SHOP = 1;
    public static int HOLIDAY_FEEDBACK_ACT = 2;
    public static int FIRST_FESTIVAL_RECHARGE = 3;

    public static void UpdateRedPoint()
    {
        UpdateOnlineRedPoint();
        // The shop and recharge calls only reset their flags to true; they set no red point.
        UpdateFestivalShopRedPoint();
        UpdateFestivalRechargeRedPoint();
        UpdateFestivalFeedBackRedPoint();
    }
    public static void UpdateOnlineRedPoint()
    {
        // The other branch disables the once-state rather than writing false.
        if (isFestivalActIsHave(ONLINE_ACT_INDEX) && IsHasOnlineReward())
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("HOLIDAY_ONLINE_ACT",true);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.DisableOnceState("HOLIDAY_ONLINE_ACT");
        }
    }
    public static void UpdateFestivalShopRedPoint(bool value = true)
    {
        FIRST_FESTIVAL_SHOP_RED = value;
    }
    public static void UpdateFestivalRechargeRedPoint(bool value = true)
    {
        FIRST_FESTIVAL_RECHARGE_RED = value;
    }

    public static bool IsHasOnlineReward()
    {
        ActivityOnlineTimeQueryResp resp = ManagerTemplate<HolidayActivityManager>.instance.onlineActivityResponse;

        if (resp == null)
        {
            return false;
        }

        bool redPointShow = false;
        // A reward is claimable only if not everything is claimed (is_all is not 1), a reward row
        // exists for resp.index, and remaining_time is 0. For example, is_all 0, a known index and
        // remaining_time 0 give true.
        if (resp.is_all != 1)//领完了
        {
            Config.OperateActivityRewardData font = ManagerTemplate<NewActivityManager>.instance.operateActivityrewardTbl.data.Find(e => e.id == resp.index);
            if (font != null)
            {
                if (resp.remaining_time == 0)//可以领，这里用remaining_time
                {
                    redPointShow = true;
                }
            }
        }
        return redPointShow;
    }

    public static void UpdateFestivalFeedBackRedPoint()
    {
        if (ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl == null)
        {
            // With no config table loaded, the existing red point is left as it is.
            return;
        }
        //读取配置表，得到feedback的Index
        List<Config.OperateActivityData> OperateActivityDatalist = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;
        // Looks up the feedback row by its fixed id.
        Config.OperateActivityData operateActive = OperateActivityDatalist.Find(e => e.id == FESTIVAL_FEEDBACK_ACT);

        bool Open = false;
        int currentTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        // The open window includes openTime and excludes closeTime.
        if (currentTime >= operateActive.openTime && currentTime < operateActive.closeTime)
        {
            Open = true;
        }
        // The row must be inside both its open window and its display window before rewards are
        // checked.
        if (!Open || !ActivityIsOpen(operateActive))
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("HOLIDAY_FEEDBACK_ACT", false);
            return;
        }
        bool reach = false;
        // One cost item held in full is enough. For example, with costs A×5 (3 held) and B×1 (2
        // held), B sets reach. After that, reach short-circuits, so no more item lookups happen.
        for (int i = 0; i < operateActive.rewards.Count; i++)
        {
            int rewardIndex = operateActive.rewards[i];
            Config.Activitycomposecfg operateReward = ManagerTemplate<NewActivityManager>.instance.GetExchangeCfg(rewardIndex);
            for (int j = 0; j < operateReward.costGoods.Count; j++)
            {
                reach = reach || IsCanGetLoard(operateReward.costGoods[j]);
                if (reach)
                {
                    break;
                }
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("HOLIDAY_FEEDBACK_ACT", reach);
    }

    public static bool ActivityIsOpen(Config.OperateActivityData configData)
    {
        // Server seconds are cast to int before comparing.
        int currentTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

        // The window includes trailerTime and excludes disappearTime.
        if (configData.trailerTime <= currentTime && configData.disappearTime > currentTime)
        {
            return true;
        }
        return false;
    }

    private static bool IsCanGetLoard(Config.ComposeGoodsType cfg)
    {
        Config.Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.cfgId);
        // A goods id with no goods config never counts as affordable.
        if (goodsCfg != null)
        {
            int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.cfgId);
            if (count >= cfg.num)
            {
                return true;
            }
        }
        return false;
    }
    public static bool isFestivalActIsHave()
    {
        bool isFestivalActIsShow = false;
        if (ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl != null)
        {
            List<Config.OperateActivityData> configList = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;

            int currentTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            for (int i = 0; i < configList.Count; i++)
            {
                // Returns on the first row inside its display window.
                if (configList[i].trailerTime <= currentTime && configList[i].disappearTime > currentTime)
                {
                    isFestivalActIsShow = true;
                    break;
                }
            }
        }
        return isFestivalActIsShow;
    }

    public static bool isFestivalActIsHave(int index)
    {
        if (ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl == null)
        {
            return false;
        }
        List<Config.OperateActivityData> configList = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;
        int currentTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        for (int i = 0; i < configList.Count; i++)
        {
            // Returns true as soon as any row passes ActivityIsOpen.
            if (ActivityIsOpen(configList[i]))
            {
                return true;
            }
        }
        return false;
    }
}
