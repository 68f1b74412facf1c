/*
 * Boss challenge panel. On first init it lists up to four daily open windows for the boss-home
 * scene type, highlighting the window that contains the current time. It also fills up to six
 * reward slots filtered by the player's career, in two rows of three. _Init refreshes the level-40
 * label each time the panel opens. EnterSecne checks that the scene is open and the player is at
 * least level 40 before sending the join notification, and each failed check shows a tip and
 * stops.
 */
using Config;
using System;
using PrireLin.Managers;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// boss挑战面板
/// </summary>
public class BossShowPlane : Panel
{
    public UILabel nTimeLab;

    private List<CommonItemSlot> mCommonItemSlot = new List<CommonItemSlot>();

    public GameObject tempItemPos;
    public UILabel nLeve;

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void ClosePlane()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/BossShowPanel", true);
    }
    /// <summary>
    /// 进入场景
    /// </summary>
    public void EnterSecne()
    {
        // The open check runs first, so a closed scene shows its tip even to a low-level player.
        if (!ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(4))
        {
            TipsManager.ShowTip(2342);
            return;
        }
        if (PlayerManager.me.lv < 40)
        {
            TipsManager.ShowTip(2341);
            return;
        }
        // The join request goes out as a PureMVC notification carrying the CAMPWAR_JOIN_REQ type
        // string.
        PureMVC.Patterns.Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ");
    }
    /// <summary>
    /// Formats a value as two zero-padded fields, "mm:ss". A negative value gives "00:00". Callers
    /// pass minutes of the day, so 510 gives mm 8 and ss 30, which is "08:30". 1439 gives "23:59".
    /// </summary>
    public string _getTimeStr(long timeTemp)
    {
        if (timeTemp < 0)
        {
            return "00:00";
        }
        long ss = timeTemp % 60;
        long mm = (timeTemp / 60) % 60;
        long hh = timeTemp / 3600;
        string ssStr = string.Empty; string mmStr = string.Empty; string hhStr = string.Empty;
        if (ss < 10)
        {
            ssStr = "0";
        }
        ssStr += ss.ToString();
        if (mm < 10)
        {
            mmStr = "0";
        }
        mmStr += mm.ToString();
        if (hh < 10)
        {
            hhStr = "0";
        }
        hhStr += hh.ToString();
        // Only the mm and ss parts make up the result.
        string timeStr = mmStr + ":" + ssStr;
        return timeStr;
    }
    protected override void _FirstInit()
    {
        //计算开始时间
        int curHour, curMinute, curSecond;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out curHour, out curMinute, out curSecond);
        // The current time in minutes since midnight, the same unit as the window bounds.
        int curTime = curHour * 60 + curMinute;
        ActiveSceneTemplate template = ManagerTemplate<DungeonsManager>.instance.GetSceneOpenTimeTemplate((int)DungeonsManager.Type.bossHome);
        nTimeLab.text = string.Empty;

        for (int i = 0; i < template.time.Count; i++)
        {
            // At most four windows are listed.
            if (i >= 4)
            {
                break;
            }
            // Times are stored as HHMM. For example 2030 becomes 20*60+30 = 1230 minutes.
            long startTime = template.time[i].openTime / 100 * 60 + (template.time[i].openTime % 100);
            long endTime = template.time[i].closeTime / 100 * 60 + (template.time[i].closeTime % 100);
            string color = "[aaaaaa]";
            // A window includes its start minute and excludes its end minute.
            if (startTime <= curTime && endTime > curTime)
            {
                color = "[44fd6c]";
            }
            nTimeLab.text += color + "每天" + _getTimeStr(startTime) + "-" + _getTimeStr(endTime) + "可参与[-]\n";
        }
        // Every cached slot is hidden before the rewards are refilled.
        for (int i = 0; i < mCommonItemSlot.Count; i++)
        {
            mCommonItemSlot[i].gameObject.SetActive(false);
        }

        int showRewardIndex = 0;
        for (int i = 0; i < template.frontData.Count; i++)
        {
            FunExString info = template.frontData[i];
            // valueStr holds a goods id. Ids with no goods config are skipped and do not take a
            // slot.
            Goodscfg goodsInfo = ItemManager.instance.GetGoodsCfg(long.Parse(info.valueStr));
            if (goodsInfo == null)
            {
                continue;
            }
            // A reward is kept if its career matches the player, is unlimited, or its key is "0".
            // This applies only while fewer than six have been shown.
            if ((goodsInfo.career == PlayerManager.me.career || goodsInfo.career == ConfigGroup.CAREER_UNLIMITED || info.keyStr == "0") && showRewardIndex < 6)
            {
            }
            else
            {
                continue;
            }

            // A new slot is made only when none exists for this index. x moves 100 per index, and
            // from index 3 on it shifts back 300 and down 100, so slots 3 to 5 sit under slots 0
            // to 2.
            if (mCommonItemSlot.Count <= showRewardIndex)
            {
                Vector3 localPos = tempItemPos.transform.localPosition;
                localPos.x += showRewardIndex * 100;
                if (showRewardIndex >= 3)
                {
                    localPos.x -= 300f;
                    localPos.y -= 100f;
                }
                CommonItemSlot commomItemSlotTemp = ManagerTemplate<UIManager>.instance.createItemSlot(tempItemPos, UIManager.ObjectType.OT_ITEM);
                commomItemSlotTemp.gameObject.transform.localPosition = localPos;
                mCommonItemSlot.Add(commomItemSlotTemp);
            }
            mCommonItemSlot[showRewardIndex].UpdateSlotWithNum(long.Parse(info.valueStr), new Vector3(80, 150, 0), -1, null, true);
            showRewardIndex++;
        }
    }

    protected override void _Init()
    {
        // The requirement shows red below level 40 and green at 40 or above.
        if (PlayerManager.me.lv < 40)
        {
            nLeve.text = "[ff0000]40级";
        }
        else
        {
            nLeve.text = "[44fd6c]40级";
        }
       
    }
}
