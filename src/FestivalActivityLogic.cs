/*
 * Shared red-point helpers for festival and time-limited activities. ShowLoginRedPoint refreshes
 * the feedback and holiday points at login. The toggle helpers clear points for tabs the player
 * has selected. timeActivityIsProcess turns a time-activity status into an in-progress flag, and
 * the break-egg and people-buy logic use it.
 */
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC;

public class FestivalActivityLogic
{
    public static void ShowLoginRedPoint()
    {
        FeedBackActivityLogic.UpdateRedPoint();
        //节日活动
        HolidayActivityLogic.UpdateRedPoint();
    }
    public static void UpdateRedPoint(int toggleIndex, int btnDefine, List<UIButton> btnList, string RedPointDefine)
    {
        // Short-circuit order matters: the button list is indexed only when toggleIndex equals
        // btnDefine.
        if (toggleIndex == btnDefine && btnList[toggleIndex].GetComponent<UIToggle>().value)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(RedPointDefine, false);
        }
    }

    public static void UpdateRedPoint(List<UIButton> btnList)
    {
        for (int i = 0; i < btnList.Count; i++)
        {
            if (btnList[i].GetComponent<UIToggle>().value)
            {
                // Each selected toggle's hint id names the once-state to disable.
                ManagerTemplate<RedPointManager>.instance.DisableOnceState(btnList[i].hint.id);
            }
        }
    }

    public static void UpdatePeopleBuyActivityRedPoint()
    {
        // Time activity type 9, subtype 16 gates the people-buy once-state.
        bool todayFirstOpenRecharge = timeActivityIsProcess(9, 16);
        if (todayFirstOpenRecharge)
        {
            ManagerTemplate<RedPointManager>.instance.openOnceState("PEOPLE_BUY_ACTIVITY");
        }
    }

    public static bool timeActivityIsProcess(int type, int subType)
    {
        TimeActivityInfoResp resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(type, subType);
        return timeActivityIsProcess(resp);
    }

    public static bool timeActivityIsProcess(TimeActivityInfoResp infoResp)
    {
        bool isProcess = false;
        if (infoResp != null)
        {
            // Statuses 0, 4 and 5 mean not in progress. Every other value, including ones not
            // listed, counts as in progress, so status 2 gives true. A null response gives false.
            switch (infoResp.time_act_info.status)
            {
                case 0:
                case 4:
                case 5:
                    break;
                default:
                    isProcess = true;
                    break;
            }
        }
        return isProcess;
    }
}
