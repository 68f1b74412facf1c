/*
 * Fills a random-event info view from the first row of the random event content table. It shows
 * the level label, up to four daily time windows and up to five reward item slots. Item slots are
 * created lazily beside a template position and kept in a list. Each SetInfo call first hides
 * every cached slot, then reuses or extends the list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using NetProtocol;
using Config;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 天降随机怪
/// </summary>
public class LuckyPlayer : UIViewBase {
    public UILabel nLV, nTime, nContent;
    public GameObject nTempTrasPos, nTipPos;
    /// <summary>
    /// Reward slots created so far; they are reused across SetInfo calls and the list only grows
    /// here.
    /// </summary>
    private List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();

    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo() {
        RandomEventContentTbl mRandomEventContentTbl = ConfigDataManage.getInstance().RandomEventContentTbl;
        nLV.text = string.Format("[00ff00]{0}[-]", mRandomEventContentTbl.data[0].lv);
        // 时间
        nTime.text = string.Empty;
        int h, m, s, time;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
        // Current time of day in minutes since midnight, the same unit as the converted window
        // bounds below.
        time = h * 60 + m;
        for (int i = 0; i < mRandomEventContentTbl.data[0].time.Count; i++) {
            if (i >= 4) { break; }
            // Config times are packed as hhmm, so 1930 becomes 19 * 60 + 30 = 1170 minutes.
            int startTime = mRandomEventContentTbl.data[0].time[i].openTime / 100 * 60 + mRandomEventContentTbl.data[0].time[i].openTime % 100;
            int endTime = mRandomEventContentTbl.data[0].time[i].endTime / 100 * 60 + mRandomEventContentTbl.data[0].time[i].endTime % 100;
            string color = "[20ff00]";
            if (time >= startTime && time < endTime) { color = "[20ff00]"; }
            nTime.text += color + TimeTool.GetTimeStr(startTime) + "-" + TimeTool.GetTimeStr(endTime) + "  [-]";
        }

        // 获利
        int num = 0;
        for (int j = 0; j < mTrasCommonItemSlotList.Count; j++) {
            mTrasCommonItemSlotList[j].gameObject.SetActive(false);
        }

        for (int i = 0; i < mRandomEventContentTbl.data[0].reward.Count; i++) {
            if (mTrasCommonItemSlotList.Count <= num) {
                Vector3 temptrasPos = nTempTrasPos.transform.localPosition;
                // Each new slot sits 157 units further right than the template, so the slot at
                // index 2 is offset by 314.
                temptrasPos.x += num * 157;
                CommonItemSlot trasItem = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
                trasItem.gameObject.transform.localPosition = temptrasPos;
                mTrasCommonItemSlotList.Add(trasItem);
            }
            mTrasCommonItemSlotList[num].UpdateSlotWithNum(mRandomEventContentTbl.data[0].reward[i].id, nTipPos.transform.localPosition + Vector3.left * 100, -1, mTrasCommonItemSlotList[num].txtItemName, true);
            mTrasCommonItemSlotList[num].gameObject.SetActive(true);
            // Returns once the slot at index 4 is filled, so at most five rewards are shown even
            // if the table lists more.
            if (num >= 4) { return; }
            ++num;
        }
    }
}
