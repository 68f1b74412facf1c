/*
 * Shows the world boss activity entry: level requirement, daily time windows, description, up to
 * five reward item slots, and buttons to join or open the damage-reward panel. The level
 * requirement comes from GetFmOpenLv(63). The reward button's hint follows the damage-reward state
 * and is refreshed whenever rows raise UPDATE_WORLDBOSS_REWARD_REDPOINT while this view is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WorldBossView : UIViewBase {

    public UILabel nLV;

    public UILabel nTime;

    public UILabel nContent;

    public GameObject nTempTrasPos;

    public GameObject nTipPos;

    public UIButton nGo;

    public UIButton btnGetReward;

    List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();

    void Start() {
        Pool.GetComponent<UIEventListener>(nGo).onClick = GoToSabek;
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnGetReward;
    }

    void OnEnable() {
        // The listener is added on enable and removed on disable, so hint updates arrive only
        // while the view is active.
        PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_WORLDBOSS_REWARD_REDPOINT", UpdateRedPoint);
    }
    void OnDisable() {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "UPDATE_WORLDBOSS_REWARD_REDPOINT", UpdateRedPoint);
    }

    void OnGetReward(GameObject go) {
        if(PlayerManager.me.lv >= ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(63)) {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/WorldBossRewardPanel");
        } else {
            TipsManager.ShowTip("等级不足!");
        }
    }

    void GoToSabek(GameObject go) {
        Config.CfgDailyActivity sjbs = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(3);
        int lv = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(63);

        // Joining requires both the activity to be open and the player's level to reach the
        // requirement; it then sends CampWarCommand with type CAMPWAR_JOIN_REQ.
        if (ManagerTemplate<DungeonsManager>.instance.isWorldBossOpened) {
            if (PlayerManager.me.lv >= lv) {
                Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ");
            } else {
                TipsManager.ShowTip("等级不足，无法进入!");
            }
        } else {
            TipsManager.ShowTip("活动暂未开启!");
        }
    }

    public void SetInfo() {
        Config.CfgDailyActivity sjbs = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(3);
        int lv = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(63);

        if (sjbs != null) {
            int h, min, s = 0;
            ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out min, out s);
            // Current time in minutes since midnight, for comparison with the config windows.
            int curtime = (h * 60 + min);

            string lvStr = ColorConst.colorString05;
            if (PlayerManager.me.lv < lv) {
                lvStr = ColorConst.colorStringA;
            }
            // An open level of 0 is shown as no level limit.
            if (lv == 0) { //大于该等级无限制
                nLV.text = ColorConst.colorString05 + "无限制[-]";
            } else {
                nLV.text = lvStr + lv.ToString() + "级[-]";
            }
            nContent.text = ColorConst.colorStringA + sjbs.frontDesc;

            nTime.text = string.Empty;
            for (int i = 0; i < sjbs.time.Count; i++) {
                // openTime and closeTime are HHMM numbers, so 2030 becomes 20 * 60 + 30 = 1230
                // minutes.
                int start = (sjbs.time[i].openTime / 100) * 60 + (sjbs.time[i].openTime % 100);
                int end = (sjbs.time[i].closeTime / 100) * 60 + (sjbs.time[i].closeTime % 100);

                string timestr = ColorConst.colorString05;
                if (start <= curtime && end > curtime) {
                    timestr = ColorConst.colorStringA;
                }
                nTime.text += TimeTool.GetTimeStr(start) + "-" + TimeTool.GetTimeStr(end) + " ";
            }

            nTime.text = ColorConst.colorString05 + "每日 " + nTime.text + "  [-]";


            int num = 0;
            Vector3 v;
            CommonItemSlot slot;
            // All slots are hidden first and reused; only those filled below are shown again.
            for (int i = 0; i < mTrasCommonItemSlotList.Count; i++) {
                mTrasCommonItemSlotList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < sjbs.frontData.Count; i++) {
                // A new slot is created when needed, placed 110 units further right per position
                // from the template anchor.
                if (mTrasCommonItemSlotList.Count <= num) {
                    v = nTempTrasPos.transform.localPosition;
                    v.x += num * 110;
                    
                    slot = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos,UIManager.ObjectType.OT_ITEM);
                    slot.gameObject.transform.localPosition = v;
                    mTrasCommonItemSlotList.Add(slot);
                }
                mTrasCommonItemSlotList[num].UpdateSlotWithNum(long.Parse(sjbs.frontData[i].valueStr), nTipPos.transform.localPosition, -1, mTrasCommonItemSlotList[num].txtItemName);
                mTrasCommonItemSlotList[num].gameObject.SetActive(true);
                // The break comes after filling position 4, so at most five rewards are shown.
                if (num >= 4) {
                    break;
                }
                num++;
            }
            // Opening this info marks the activity as clicked and refreshes the daily-activity
            // shine.
            ManagerTemplate<DungeonsManager>.instance.iS_SJBS_Click = true;
            ManagerTemplate<DungeonsManager>.instance.UpdateShineFor_RiChang();
        }
        UpdateShineFor_SJBS();
    }

    void UpdateRedPoint(params object[] args) {
        UpdateShineFor_SJBS();
    }

    private void UpdateShineFor_SJBS() {
        // Becomes true when any reward in the last response has status 1, meaning claimable.
        bool noRewardCanGet = false;
        if(ManagerTemplate<DungeonsManager>.instance.GetSJBSRewardResp != null) {
            foreach(NetProtocol.WbDmaType item in ManagerTemplate<DungeonsManager>.instance.GetSJBSRewardResp.rewards) {
                if(item.status == 1) {
                    noRewardCanGet = true;
                    break;
                }
            }
        }
        if(noRewardCanGet && PlayerManager.me.lv >= ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(63)) {
            btnGetReward.hint.status = 1;
        } else {
            btnGetReward.hint.status = 0;
        }
    }

}
