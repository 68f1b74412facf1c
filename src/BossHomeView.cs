/*
 * Shows the boss home panel and its entry point. EnterSecne checks that boss home is open and
 * unlocked, then opens the dungeons panel for the chapter it finds. SetInfo lists up to four
 * opening windows from the BossHome scene template and up to five reward slots filtered by career.
 * It also colours the level requirement, sets the fixed description, and marks the panel as
 * clicked before refreshing the daily highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class BossHomeView : UIViewBase {

    public UIButton nGO;
    public UILabel nLV;
    public UILabel nTime;
    public UILabel nContent;
    public GameObject nTempTrasPos;
    public GameObject nTipPos;
    private List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();
    
    public void EnterSecne()
    {
        // 999 is passed in and also checked below; when it comes back, the tip is shown instead of
        // the panel.
        int daId = ManagerTemplate<DungeonsManager>.instance.GetMaxChpaterFunEx(3, 999);
        // The IsOpenBossHome check runs first. On failure it shows tip 2342 and returns before the
        // chapter result is used.
        if (!ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(7))
        {
            TipsManager.ShowTip(2342);
            return;
        }
        if(daId == 999)
        {
            TipsManager.ShowTip("BOSS之家暂未解锁！");
        }else{
            // The panel argument is the chapter id followed by "#13"; for example, chapter 5 gives
            // "5#13".
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true, daId.ToString() + "#13", 0);
        }
        
    }

    public void SetInfo()
    {
        int daId = ManagerTemplate<DungeonsManager>.instance.GetMaxChapter(); 
        DungeonMainLineAward daData = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(daId);
        int hour, min, sec;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out hour, out min, out sec);
        // Current time in minutes since midnight; for example, 14:30 gives 870.
        int curTime = hour*60+min;

        ActiveSceneTemplate activeSceneTemplal = ManagerTemplate<DungeonsManager>.instance.GetSceneOpenTimeTemplate((int)ActSceneEnum.BossHome);
        nTime.text = string.Empty;
        for (int i = 0; i < activeSceneTemplal.time.Count; i++)
        {
            // At most four windows are shown, even if the template has more.
            if (i >= 4)
                break;
            // Open and close times are stored as HHMM and converted to minutes; for example, 1930
            // gives 19 * 60 + 30 = 1170.
            int beginTime = activeSceneTemplal.time[i].openTime / 100 * 60 + activeSceneTemplal.time[i].openTime % 100;
            int endTime = activeSceneTemplal.time[i].closeTime / 100 * 60 + activeSceneTemplal.time[i].closeTime % 100;
            string color = "[20ff00]";
            if (beginTime <= curTime && endTime > curTime)
            {
                color = "[20ff00]";
            }
            // Each window is wrapped in an NGUI colour tag and closed with [-], and the windows
            // are appended to the same label.
            nTime.text += color+TimeTool.GetTimeStr(beginTime) + "-" + TimeTool.GetTimeStr((endTime)) + "  [-]";
        }

        int trasCellIndex = 0;
        
        // All slots are hidden first, so slots left over from a previous call stay hidden.
        for (int i = 0; i < mTrasCommonItemSlotList.Count; i++)
        {
            mTrasCommonItemSlotList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < activeSceneTemplal.frontData.Count; i++)
        {
            FunExString funExs = activeSceneTemplal.frontData[i];
            
            // valueStr is parsed as a goods id, and Int64.Parse throws if it is not numeric.
            Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(System.Int64.Parse(funExs.valueStr));
            if (goodsCfg == null)
                continue;

            // Only goods matching the player's career, or unlimited ones, are shown, and only
            // while fewer than five slots are filled.
            if ((goodsCfg.career ==PlayerManager.me.career || goodsCfg.career ==ConfigGroup.CAREER_UNLIMITED) && trasCellIndex < 5)
            {

            }
            else
            {
                continue;
            }
            if (mTrasCommonItemSlotList.Count <= trasCellIndex)
            {
                Vector3 locpos = nTempTrasPos.transform.localPosition;
                // Each new slot is offset 107 units to the right per index.
                locpos.x = locpos.x + trasCellIndex * 107;
                CommonItemSlot item = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
                item.gameObject.transform.localPosition = locpos;
                mTrasCommonItemSlotList.Add(item);
            }


            mTrasCommonItemSlotList[trasCellIndex].UpdateSlotWithNum(System.Int64.Parse(funExs.valueStr), nTipPos.transform.localPosition + Vector3.left * 100, -1, mTrasCommonItemSlotList[trasCellIndex].txtItemName, true, -1,false);
            mTrasCommonItemSlotList[trasCellIndex].gameObject.SetActive(true);

            trasCellIndex ++;
        }

        // The "20级" requirement shows red below level 20 and green from level 20 up.
        if (PlayerManager.me.lv < 20)
        {
            nLV.text = "[ff0000]" + "20级";
        }else{
            nLV.text = "[20ff00]" + "20级";
        }
        nContent.text = "活动开启后，将出现一大波BOSS\n击杀BOSS有几率爆出宝物与极品道具\n活动区域为PK区域，请小心前往";

        // The click flag is set before UpdateShineFor_RiChang runs, so the refresh sees the panel
        // as viewed.
        ManagerTemplate<DungeonsManager>.instance.is_BSZJ_Click = true;
        ManagerTemplate<DungeonsManager>.instance.UpdateShineFor_RiChang();
    }
}
