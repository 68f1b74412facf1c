/*
 * Shows a transfer panel for one chapter and line of the main dungeon, then requests the transfer.
 * showTranPlane stores the line and chapter, reads the award config for the next chapter, asks the
 * server for that scene's boss count, and fills the boss name, texture, level and award slots. It
 * also starts UpdateBossEx, which polls DungeonsManager every frame to update the boss status
 * label. EnterTrans sends the stored chapter and line, so showTranPlane must run first.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Config;

public class DungeonTransPanel : UIViewBase
{
    public GameObject nTempTrasPos;
    public BGTemplate nTemp;

    public UILabel nTransBossLable;
    public TextureAssetLoader nTranBossTex; 
    public UILabel nTranBossLv;
    public UILabel nTranBossSta;
    /// <summary>
    /// mLine and mCurChpterNum are written by showTranPlane and read by EnterTrans.
    /// </summary>
    private int mLine = 0;
    private int mCurChpterNum = 0;
    /// <summary>
    /// Item slots are created only when needed and kept here for reuse on later calls.
    /// </summary>
    private List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();
    public void EnterTrans()
    {
        NetProtocol.DungeonMainLineTransferReq lDungeonMainLineTransferReq = new NetProtocol.DungeonMainLineTransferReq();
        // Adds one to the stored chapter number, as showTranPlane does for the award lookup, then
        // narrows it to short.
        lDungeonMainLineTransferReq.chapter = (short)(this.mCurChpterNum + 1);
        lDungeonMainLineTransferReq.line = (short)mLine;
        Facade.Instance.SendNotification(DungeonsCommand.NAME,
            lDungeonMainLineTransferReq, "DUNGEONS_TRANS");
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/DungeonsPanel");
    }
    public void showTranPlane(string name, bool isSuo, int line, int curChapterNum)
    {
        this.mLine = line;
        this.mCurChpterNum = curChapterNum;
        Config.DungeonMainLineAward DungeonMainLineAwardcfg = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(curChapterNum + 1);
        NetProtocol.MapBossCountReq lMapBossCountReq = new NetProtocol.MapBossCountReq();
        lMapBossCountReq.scene_id = DungeonMainLineAwardcfg.sceneId;
        // The answer is not read here; UpdateBossEx later reads the boss count from
        // DungeonsManager.
        Facade.Instance.SendNotification(DungeonsCommand.NAME,
                       lMapBossCountReq, "DUNGEONS_BOSSNUMEX");

        Config.MonData mon = ManagerTemplate<MapSceneManager>.instance.GetSceneMonsterInfo(DungeonMainLineAwardcfg.mapBossid,DungeonMainLineAwardcfg.sceneId);
        nTransBossLable.text = mon.name;
        string avatar = DungeonMainLineAwardcfg.mapBossres;
        nTranBossTex.SetAsset(avatar);

        // When the monster has no commonDropHonor entries, the level label shows "99"; otherwise
        // it shows the first entry's value.
        if (mon.commonDropHonor.Count == 0)
        {
            nTranBossLv.text = "99";
        }
        else
        {
            nTranBossLv.text = mon.commonDropHonor[0].value.ToString();
        }
        nTranBossSta.text = "更新中...";
        StartCoroutine(UpdateBossEx());

        int count = 0;
        // Hides every pooled slot first, so slots left from a previous chapter stay hidden unless
        // refilled below.
        for (int i = 0; i < mTrasCommonItemSlotList.Count; i++)
        {
            mTrasCommonItemSlotList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < DungeonMainLineAwardcfg.award.Count; i++)
        {
            Config.Goodscfg awardCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(DungeonMainLineAwardcfg.award[i].type);
            if (awardCfg == null)
                continue;
            // Skips awards for other careers, and skips matching awards once six slots are filled.
            if (awardCfg.career == PlayerManager.me.career || awardCfg.career == ConfigGroup.CAREER_UNLIMITED)
            {
                if (count >= 6)
                    continue;
            }
            else
            {
                continue;
            }
            if (mTrasCommonItemSlotList.Count <= count)
            {
                // Lays slots out in rows of three: counts 0–2 sit at x+0, 110 and 220. Count 3
                // gets x+330−330 = 0 and y−115, which starts a second row.
                Vector3 pos = nTempTrasPos.transform.localPosition;
                pos.x += count * 110;
                if (count >= 3)
                {
                    pos.x -= 330;
                    pos.y -= 115;
                }
                CommonItemSlot it = ManagerTemplate<UIManager>.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
                it.gameObject.transform.localPosition = pos;
                mTrasCommonItemSlotList.Add(it);
            }
            mTrasCommonItemSlotList[count].UpdateSlotWithNum(DungeonMainLineAwardcfg.award[i].type);
            mTrasCommonItemSlotList[count].border.gameObject.SetActive(true);
            mTrasCommonItemSlotList[count].gameObject.SetActive(true);
            count++;
        }
        nTemp.SetTitle(name);
    }

    IEnumerator UpdateBossEx()
    {
        // Waits 0.3 seconds before the first check.
        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            // While the count container is null, the status label keeps its placeholder text; the
            // loop runs every frame for as long as the coroutine is alive.
            if (ManagerTemplate<DungeonsManager>.instance.nMapBossExCount != null)
            {
                // A positive count gives the green not-killed text, and zero gives the yellow
                // killed text. A negative count restores the placeholder.
                if (ManagerTemplate<DungeonsManager>.instance.getBossExCount(ConfigGroup.MON_TYPE_BOSS) > 0)
                {
                    nTranBossSta.text = "[44fd6c]未击杀[-]";
                }
                else if (ManagerTemplate<DungeonsManager>.instance.getBossExCount(ConfigGroup.MON_TYPE_BOSS) == 0)
                {
                    nTranBossSta.text = "[ffff00]已击杀[-]";
                }
                else
                {
                    nTranBossSta.text = "更新中...";
                }
            }
            yield return 0;
        }
    }
}
