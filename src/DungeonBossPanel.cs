/*
 * Boss panel for a main-line chapter. Init stores the chapter for later entry, loads the award
 * config of the next chapter, shows its boss textures and up to five career-matching reward slots,
 * and sets the time text. ClickEnterBossHome checks the opening time with DungeonsManager and
 * sends a boss-home enter notification for the stored chapter.
 */
using UnityEngine;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using NetProtocol;
using Config;

public class DungeonBossPanel : UIViewBase
{
    public UILabel nTime;
    public GameObject nTempItem;
    public List<TextureAssetLoader> nTexList;

    List<CommonItemSlot> mBossCommonItemSlotList = new List<CommonItemSlot>();

    private int mBossChapte;
    public void ClickEnterBossHome()
    {
        if(!ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(7))//7 boss 对应的时间节点
        {
            TipsManager.ShowTip("未到开启时间");
            return;
        }

        NetProtocol.DungeonMainLineTransferBossReq req = new NetProtocol.DungeonMainLineTransferBossReq();
        // The chapter comes from the last Init call and is narrowed to short for the request.
        req.chapter = (short)mBossChapte;
        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, "DUNGEONS_BOSSHOME_ENTER");
    }
    public void Init(string timeDec, int chpeat, bool isCanGo,int curChapterNum)
    {
        mBossChapte = chpeat;
        // The config is looked up for curChapterNum + 1, so chapter 4 shows entry 5.
        DungeonMainLineAward dungeonMainLineAward = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(curChapterNum+1);
        SceneTemplate cfgScene = ManagerTemplate<MapSceneManager>.instance.getMapInfo(dungeonMainLineAward.bossMap);

        string mMapName = "没有数据";
        if(cfgScene !=null)
        {
            mMapName = "[ffff00][b]" + cfgScene.sceneName;
        }
            int nCount = 0;


        // Everything is hidden first, so nothing from an earlier Init remains visible.
        foreach (var item in mBossCommonItemSlotList)
        {
            item.gameObject.SetActive(false);
        }

        foreach (var item in nTexList)
        {
            item.gameObject.SetActive(false);
        }

        //从配置表取怪物信息
        for(int j =0;j<dungeonMainLineAward.bossRes.Count;j++)
        {
            // Boss textures beyond the number of loaders are skipped.
            if(j>= nTexList.Count)
            {
                continue;
            }
            nTexList[j].gameObject.SetActive(true);

            string name = dungeonMainLineAward.bossRes[j];


            nTexList[j].SetAsset(name);
        }

        //解析排除法使用的装备
        for (int i=0;i< dungeonMainLineAward.bossAward.Count;i++)
        {
            Goodscfg cfgGoods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(dungeonMainLineAward.bossAward[i].type);
            if(cfgGoods == null)
            {
                continue;
            }
       
            // Only rewards for the player's career or for unlimited career are counted.
            if(cfgGoods.career != PlayerManager.me.career && cfgGoods.career !=ConfigGroup.CAREER_UNLIMITED)
            {
                continue;
            }

            if (nCount >= 5)
                continue;

            // Slots are created lazily from nTempItem, each 115 units further right, and reused on
            // later calls; at most 5 are filled. Example: 7 awards with 2 for another career fill
            // all 5.
            if (mBossCommonItemSlotList.Count <= nCount)
            { 
                Vector3 mPos = nTempItem.transform.localPosition;
                mPos.x += nCount * 115;

                CommonItemSlot itemSlotTemp = ManagerTemplate<UIManager>.instance.createItemSlot(nTempItem, UIManager.ObjectType.OT_ITEM);
         
                itemSlotTemp.gameObject.transform.localPosition = mPos;

                mBossCommonItemSlotList.Add(itemSlotTemp);
            }
            mBossCommonItemSlotList[nCount].UpdateSlotWithNum(dungeonMainLineAward.bossAward[i].type, Vector3.zero, -1);
            mBossCommonItemSlotList[nCount].gameObject.SetActive(true);
            mBossCommonItemSlotList[nCount].border.gameObject.SetActive(true);
            nCount++;

        }


        nTime.text = timeDec;
    }
}
