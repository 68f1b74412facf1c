/*
 * Explains the underground palace activity and gates entry to it. setInfo fills in the opening
 * hours from the daily-activity config, highlighting a slot that contains the current time. It
 * also shows the required rebirth and character levels, the entry cost and up to five preview
 * rewards, and stores whether both level checks pass. The Go button reads those flags and enters
 * through DungeonsManager, so setInfo must run before it is clicked. If the palace config is
 * missing, setInfo stops after the description and the rebirth flag is not updated.
 */
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;

// 地宫宝藏 活动说明区
public class UndergroundPalacePanel : UIViewBase
{

    public UIButton btnGo;
    public UILabel needLv;
    public UILabel activeTime;
    public UILabel desc;
    public UILabel TxtEnterCondition;    //进入条件
    public GameObject nTempTrasPos;      //奖励模版位置
    public GameObject nTipPos;

    /// <summary>
    /// Set in setInfo; OnClickGo refuses entry while it is false.
    /// </summary>
    private bool _levelEnough;

    private bool _reincarnationEnough;

    /// <summary>
    /// Reward preview slots, reused across setInfo calls.
    /// </summary>
    private List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();
    public void setInfo(int dailyActivityType,int moduleType)
    {
        CfgDailyActivity csvDailyActivity = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(dailyActivityType);
        int csvUnlock = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(moduleType);
        _levelEnough = PlayerManager.me.lv >= csvUnlock;
        //展示时间
        if (csvDailyActivity.time.Count==0)
        {
            // An empty time list means the activity is open all day.
            activeTime.text = ColorConst.colorString05+"全天开放\n";
        }
        else
        {
            activeTime.text = "";
            for (int i = 0; i < csvDailyActivity.time.Count; i++)
            {
                // Times are stored as HHMM and converted to minutes of the day, so 1930 becomes
                // 19*60+30 = 1170.
                int start = csvDailyActivity.time[i].openTime / 100 * 60 + csvDailyActivity.time[i].openTime % 100;
                int end = csvDailyActivity.time[i].closeTime / 100 * 60 + csvDailyActivity.time[i].closeTime % 100;

                string color = ColorConst.colorString05;
                int h, m, s;
                ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
                int curTime = h * 60 + m;
                // A slot is highlighted when the current minute is in [start, end). For example,
                // 1170 to 1230 covers 19:45, which is 1185.
                if(start <= curTime && end > curTime){
                    color = ColorConst.colorStringA;
                }
                activeTime.text += color+"每日  " + TimeTool.GetTimeStr(start) + "-" + TimeTool.GetTimeStr(end);
            }
        }

        desc.text = csvDailyActivity.frontDesc;

        // The palace config comes from a fixed id; without it, the remaining fields stay unfilled.
        CfgUndergroundPalace data = ManagerTemplate<DungeonsManager>.instance.GetUndergroundPalaceData(4001);
        if (data == null)
        {
            Debug.LogError("didnt find underground palace dungeon cfg!!!");
            return;
        }

        _reincarnationEnough = PlayerManager.me.inner_lv >= data.innerLevel;
        // The rebirth level shows only when it is above 0, coloured colorStringA when not met. The
        // character level follows with the same colouring rule.
        needLv.text = data.innerLevel >0 ? (!_reincarnationEnough ? ColorConst.colorStringA : ColorConst.colorString05) + data.innerLevel + "级" : string.Empty;
        needLv.text += (csvUnlock <= PlayerManager.me.lv ? ColorConst.colorString05 : ColorConst.colorStringA) + csvUnlock + "级";

        //显示需要消耗道具
        if (data.cost.Count > 0)
        {
            // Only the amount of the first cost entry is shown.
            TxtEnterCondition.text = "[a3bed1]消耗钻石*"+data.cost[0].num+" (优先消耗绑定钻石,[44fd6c]开服前三天免费[-])";
        }
        else
        {
            TxtEnterCondition.text = "无消耗";
        }

        //增加前端奖励物品
        int mTransPosX = 0;
        // All preview slots are hidden first, so slots beyond this config's reward count stay
        // hidden.
        for (int i = 0; i < mTrasCommonItemSlotList.Count; i++)
              {
                  mTrasCommonItemSlotList[i].gameObject.SetActive(false);
              }
        for (int i = 0; i < csvDailyActivity.frontData.Count; i++)
        {
            if (mTrasCommonItemSlotList.Count <= mTransPosX)
            {
                
                Vector3 v3Move = nTempTrasPos.transform.localPosition;
                // New slots sit 110 units apart on x, so the fifth one (index 4) is at +440.
                v3Move.x += (mTransPosX * 110);
                CommonItemSlot itemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos,UIManager.ObjectType.OT_ITEM);
                itemSlot.gameObject.transform.localPosition = v3Move;
                mTrasCommonItemSlotList.Add(itemSlot);
            }
            // valueStr holds the goods id as a number, and long.Parse turns it into the slot's id.
            mTrasCommonItemSlotList[mTransPosX].UpdateSlotWithNum(long.Parse(csvDailyActivity.frontData[i].valueStr), nTipPos.transform.localPosition, -1, mTrasCommonItemSlotList[mTransPosX].txtItemName, true, -1, false);
            mTrasCommonItemSlotList[mTransPosX].gameObject.SetActive(true);
            // Breaking after index 4 is filled caps the preview at five slots.
            if (mTransPosX >= 4)
            {
                break;
            }
            mTransPosX++;
        }
    }
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnGo).onClick=OnClickGo;
    }

    void OnEnable()
    {
    }

    void OnClickGo(GameObject go)
    {
        // Level is checked before rebirth, so only one tip shows at a time.
        if (!_levelEnough)
        {
            TipsManager.ShowTip("角色等级不足");
            return;
        }
        if (!_reincarnationEnough)
        {
            TipsManager.ShowTip("角色转生等级不足");
            return;
        }

        ManagerTemplate<DungeonsManager>.instance.EnterUndergroundPalace();
    }
}
