/*
 * Fills the daily monster-invasion info view from daily activity config 2 and sends the request to
 * enter its scene. SetInfo builds the time-window text, or an all-day label when no windows are
 * configured. It lays out reward slots filtered by the player's career and colours the level
 * requirement using the open level cached in Awake. It then sets the dungeon manager's click flag
 * for this entry. EnterSecne checks that the activity is running and the function is unlocked
 * before sending the scene request through the PureMVC facade.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using NetProtocol;
using Config;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;

/// <summary>
/// 怪物入侵/黑龙入侵
/// </summary>
public class MonsterAttackView : UIViewBase {
    public UIButton nGO;
    public UILabel nLV, nTime, nContent;
    public GameObject tempItemPos;
    public GameObject nTipsPos;

    /// <summary>
    /// Level at which function 52 opens; read once in Awake and used by SetInfo for the level
    /// label.
    /// </summary>
    private int openLv;

    /// <summary>
    /// Cached reward slots, reused and extended across SetInfo calls and hidden at the start of
    /// each one.
    /// </summary>
    private List<CommonItemSlot> mCommonItemSlot = new List<CommonItemSlot>();


    private void Awake() {
        openLv = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(52);
    }

    #region EnterSecne
    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo() {
        CfgDailyActivity mCfgDailyActivity = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(2);
        string timeSgStr = string.Empty;
        // 时间
        if (mCfgDailyActivity.time.Count <= 0) { timeSgStr = "全天"; } else {
            for (int i = 0; i < mCfgDailyActivity.time.Count; i++) {
                // hhmm config values are converted to minutes, so 2030 becomes 20 * 60 + 30 =
                // 1230.
                int startTime = mCfgDailyActivity.time[i].openTime / 100 * 60 + mCfgDailyActivity.time[i].openTime % 100;
                int endTime = mCfgDailyActivity.time[i].closeTime / 100 * 60 + mCfgDailyActivity.time[i].closeTime % 100;
                string color = ColorConst.colorString05;
                int h, m, s, time;
                ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
                time = h * 60 + m;
                timeSgStr += color + TimeTool.GetTimeStr(startTime) + "-" + TimeTool.GetTimeStr(endTime) + "  [-]";
            }
        }
        nTime.text = ColorConst.colorString05 + "每日 " + timeSgStr;

        for (int i = 0; i < mCommonItemSlot.Count; i++) {
            mCommonItemSlot[i].gameObject.SetActive(false);
        }

        // 获利
        int shownCount = 0;
        for (int i = 0; i < mCfgDailyActivity.frontData.Count; i++) {
            FunExString reward = mCfgDailyActivity.frontData[i];
            // Reward entries carry the goods id as a string, and entries whose id has no goods
            // config are skipped.
            Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(long.Parse(reward.valueStr));
            if (cfg == null) { continue; }
            // A reward is shown if it matches the player's career, has no career limit, or its key
            // string is "0". Once five rewards are shown, every later entry is skipped.
            if (cfg.career == PlayerManager.me.career || cfg.career == ConfigGroup.CAREER_UNLIMITED || reward.keyStr == "0") {
                if (shownCount >= 5) { continue; }
            } else {
                continue;
            }

            if (mCommonItemSlot.Count <= shownCount) {
                Vector3 tampTemPos = tempItemPos.transform.localPosition;
                // New slots are spaced 110 units apart, starting from the template position.
                tampTemPos.x += shownCount * 110;
                CommonItemSlot tmpItem = ManagerTemplate<UIManager>.instance.createItemSlot(tempItemPos, UIManager.ObjectType.OT_ITEM);
                tmpItem.gameObject.transform.localPosition = tampTemPos;
                mCommonItemSlot.Add(tmpItem);
            }
            mCommonItemSlot[shownCount].UpdateSlotWithNum(long.Parse(reward.valueStr), new Vector3(80, 150, 0), -1, null, true);
            mCommonItemSlot[shownCount].gameObject.SetActive(true);
            ++shownCount;
        }

        // The label colour shows whether the player has reached the opening level.
        if (PlayerManager.me.lv < openLv) {
            nLV.text = ColorConst.colorStringA + openLv + "级";
        } else {
            nLV.text = ColorConst.colorString05 + openLv + "级";
        }
        nContent.text = mCfgDailyActivity.frontDesc;

        // 怪物攻城 界面检查
        ManagerTemplate<DungeonsManager>.instance.iS_GWGC_Click = true;
        ManagerTemplate<DungeonsManager>.instance.UpdateShineFor_RiChang();
    }

    public void EnterSecne() {
        // The activity counts as open only when the dungeon manager holds a status object with a
        // non-zero state; otherwise tip 2342 is shown and nothing is sent.
        Boolean iSOpen = ManagerTemplate<DungeonsManager>.instance.nCBSR != null && ManagerTemplate<DungeonsManager>.instance.nCBSR.state != 0;
        if (!iSOpen) { TipsManager.ShowTip(2342); return; }
        // This is checked after the open state, so a closed activity reports tip 2342 even to
        // players who also lack function 52.
        Boolean iSOpenSecne = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(52);
        if (!iSOpenSecne) { TipsManager.ShowTip(2341); return; }
        Facade.Instance.SendNotification(CampWarCommand.NAME, null, "MONSTATR_ATTACK_SCENCE_REQ");
    }
    #endregion
}
