/*
 * Fills the dungeon start panel for the chosen dungeon and routes its buttons back to the parent
 * DungeonsView. Init must run before any click handler, because it sets mParent. Init shows the
 * earned stars, the best clear time, the player's power against the entry power and the pass
 * condition. It also shows the first-clear rewards not yet earned and the remaining entry count,
 * and it decides which sweep and reset buttons are shown. Item slots and currency slots are
 * created once, then grown through UIManager.getCloneList and reused on later Init calls. Entering
 * and both sweep actions reset DungeonsView's static selected chapter and level to their defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;

public class DungeonStartPanel : UIViewBase
{
    public BGTemplate nTempLate;
    public UILabel nSceneDec;
    public UILabel nTimeceDec;
    public UILabel nTiHao;
    public UILabel nCiShu;
    public GameObject nPosItem;
    public GameObject nVaulePos;
    public List<CurrencyOption> mCurrencyOptionSlot = new List<CurrencyOption>();
    DungeonsView mParent;
    public List<GameObject> nXings = new List<GameObject>();
    public UIButton nShaoDangMin;
    public UIButton nShaoDangMax;
    public UIButton nResetBt;

    public UILabel nVipDec;

    /// <summary>
    /// Init sets this to 0. Any nonzero value sends the max sweep to ShowStaPlane, but the min
    /// sweep goes there only when the value is exactly 1.
    /// </summary>
    int mBoolIsShop = 0;

    public UILabel nXingRewardDec;
    /// <summary>
    /// Indexed by a reward's wave, which is the star count whose first clear pays it. Entries 1 to
    /// 3 are the one-, two- and three-star first-clear labels, so waves must stay in the range 0 to
    /// 4.
    /// </summary>
    string[] bufsDec = {"" , "一星\n首通", "二星\n首通", "三星\n首通", "" };
    /// <summary>
    /// Indexed by boolIndex, so mCurNum must not be above 4.
    /// </summary>
    string[] bufRewardDec = { "首通奖励：", "首通奖励：", "首通奖励：", "" };

    List<CommonItemSlot> mCommonItemSlot = new List<CommonItemSlot>();

    public void CloseMySelf()
    {
        mParent.OnCloseStartPanel();
    }

    public void ResetBT()
    {
        mParent.ShowResetPlane();
    }

    public void ClickMaxShaoDang()
    {
        if (mBoolIsShop != 0)
        {
            mParent.ShowStaPlane();
        }else
        {
            // A max sweep asks the parent for 5 runs, and a min sweep asks for 1.
            mParent.ShowShaoDangPlane(5);

            DungeonsView.selectChapter = DungeonsView.defChapter;
            DungeonsView.selectLv      = DungeonsView.defLv;
        }
    }

    public void ClickMinShaoDang()
    {
        if (mBoolIsShop == 1)
        {
            mParent.ShowStaPlane();
        }else
        {
            mParent.ShowShaoDangPlane(1);
            DungeonsView.selectChapter = DungeonsView.defChapter;
            DungeonsView.selectLv      = DungeonsView.defLv;
        }
    }

    public void ClickEntDungeon()
    {
        mParent.OnEnterDungeons(0);

        DungeonsView.selectChapter = DungeonsView.defChapter;
        DungeonsView.selectLv = DungeonsView.defLv;
    }


    public void Init(DungeonsView view, int maxNumXing, int mCurNum, int mOpenType, string dungeonsSelectedSceneName, int dungeonsSelectedID, CurDungeonDataEx nCurData)
    {
        mBoolIsShop = 0;
        mParent = view;
        // Stars earned minus one, never below 0, so 0 stars and 1 star both use index 0, and 3
        // stars use index 2.
        int boolIndex = mCurNum - 1;
        if (boolIndex < 0)
            boolIndex = 0;

        // The first mCurNum star icons are shown and the rest are hidden.
        for (int i = 0; i < nXings.Count; i++)
        {
            if (i >= mCurNum)
            {
                nXings[i].SetActive(false);
            }
            else
            {
                nXings[i].SetActive(true);
            }
        }
        nTempLate.SetTitle(dungeonsSelectedSceneName);
        nXingRewardDec.text = bufRewardDec[boolIndex];

        // The template is chosen by both the dungeon id and boolIndex, so the data shown depends
        // on the current star count.
        DungeonTemplate mDungeonTemplate = ManagerTemplate<DungeonsManager>.instance.GetDungeonTemplateEx(dungeonsSelectedID, boolIndex);

        ManagerTemplate<DungeonsManager>.instance.nThreeTime = 0;
        NetProtocol.DungeonLayer dl = ManagerTemplate<DungeonsManager>.instance.getDungeonLayer(dungeonsSelectedID);
        // The fallback text, meaning not cleared, is used when there is no layer record for this
        // dungeon.
        string timeStr = "未通关";
        if (dl != null)
        {
            timeStr = ManagerTemplate<DungeonsManager>.instance.GetTimeStr(dl.time, false);
        }
        // The label holds three lines: the best time, the player's current power and the
        // template's entry power.
        nTimeceDec.text = timeStr + "\n";

        nTimeceDec.text += PlayerManager.me.power.ToString() + "\n";
        nTimeceDec.text += mDungeonTemplate.enterPower.ToString();

        //通关条件
        nSceneDec.text = mDungeonTemplate.passCondition;

        // The first item slot is created once with its border shown. getCloneList then grows the
        // list from it using the given offset and counts.
        if (mCommonItemSlot.Count <= 0)
        {
            mCommonItemSlot.Add(ManagerTemplate<UIManager>.instance.createItemSlot(nPosItem, UIManager.ObjectType.OT_ITEM));
            mCommonItemSlot[0].border.gameObject.SetActive(true);
        }
        ManagerTemplate<UIManager>.instance.getCloneList<CommonItemSlot>(mCommonItemSlot[0], nPosItem, new Vector3(100, -94, 0), 5, 2, mCommonItemSlot);

        if (mCurrencyOptionSlot.Count <= 0)
        {
            mCurrencyOptionSlot.Add(ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_CURRENCYOPTION, nVaulePos.transform.parent.gameObject, "") as CurrencyOption);
            mCurrencyOptionSlot[0].gameObject.transform.position = nVaulePos.transform.position;
        }
        ManagerTemplate<UIManager>.instance.getCloneList<CurrencyOption>(mCurrencyOptionSlot[0], nVaulePos, new Vector3(130, 0, 0), 2, 1, mCurrencyOptionSlot);
        
        //未通关的种类
        Dictionary<int, List<DungeonTypeNum>> noPassType = new Dictionary<int, List<Config.DungeonTypeNum>>();
        // The template's rewards keyed by their wave, the star count whose first clear pays them;
        // those of the stars already earned are removed, and the slots left over are reset.
        for (int i = 0; i < mDungeonTemplate.bossReward.Count; i++)
        {
            // Dictionary.Add throws if two bossReward entries share a wave.
            noPassType.Add(mDungeonTemplate.bossReward[i].wave, mDungeonTemplate.bossReward[i].items);
        }
        if (dl != null)
        {
            // Waves 1 to dl.layer are removed as already earned. For example, with layer 2 only
            // the three-star reward remains.
            for (int i = 0; i < dl.layer; i++)
            {
                if (noPassType.ContainsKey(i + 1))
                {
                    noPassType.Remove(i + 1);
                }
            }
        }
        int showNum= 0;
        foreach (var item in noPassType)
        {
            List<DungeonTypeNum> boolInfos = item.Value;
            for (int i = 0; i < boolInfos.Count; i++)
            {
                Goodscfg gc = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(boolInfos[i].type);
                // Items whose career is neither unlimited nor the player's own are skipped.
                if (gc.career != ConfigGroup.CAREER_UNLIMITED && gc.career != PlayerManager.me.career)
                    continue;

                // Items beyond the number of slots are dropped without being shown.
                if (showNum >= mCommonItemSlot.Count)
                    continue;

                JZLog.Log("-------" + boolInfos[i].type);
                mCommonItemSlot[showNum].gameObject.SetActive(true);
                mCommonItemSlot[showNum].UpdateSlotWithNum(boolInfos[i].type, new Vector3(0, 0, 1), boolInfos[i].num, null);
                mCommonItemSlot[showNum].txtItemName.gameObject.SetActive(true);
                mCommonItemSlot[showNum].SetTeShuEx(bufsDec[item.Key]);
                mCommonItemSlot[showNum].SetBackHei(false);
                showNum++;
            }
        }

        // The remaining slots stay active but are reset to an empty style with no label.
        for (int  i= showNum; i < mCommonItemSlot.Count; i++)
        {
            mCommonItemSlot[i].gameObject.SetActive(true);
            mCommonItemSlot[i].ResetSlotStyle();
            mCommonItemSlot[i].SetTeShuEx();
            mCommonItemSlot[i].SetBackHei(false);
        }
        
       
        //次数
        nResetBt.gameObject.SetActive(false);
        // The buttons are reset to enabled and visible here before the checks below narrow them
        // down.
        nShaoDangMax.isEnabled = true;
        nShaoDangMin.isEnabled = true;
        nVipDec.text = "";
        nShaoDangMin.gameObject.SetActive(true);
        nShaoDangMax.gameObject.SetActive(true);
        // A player with no VIP level and no buff with cfgID 10017 gets the VIP1 sweep notice and
        // both sweep buttons hidden.
        if (PlayerManager.me.vip <= 0)
        {
            if (ManagerTemplate<PlayerManager>.instance.MyBuff().FindIndex(e => e.cfgID == 10017) == -1)
            {
                nVipDec.text = "VIP1开启扫荡";
                nShaoDangMin.gameObject.SetActive(false);
                nShaoDangMax.gameObject.SetActive(false);
            }
        }

        // With zero stars the sweep buttons stay visible but are disabled.
        if (mCurNum <= 0)
        {
            nShaoDangMax.isEnabled = false;
            nShaoDangMin.isEnabled = false;
        }

        int cishu = 0;
        string ss = "[44fd6c]";
        if (null != mDungeonTemplate)
        {
            if ((mDungeonTemplate.enterCount - ManagerTemplate<DungeonsManager>.instance.getDungeonCiShu(dungeonsSelectedID)) <= 0)
            {
                ss = "[ff0000]";
            }
            // Remaining entries are the template's enterCount minus the count used, shown as
            // remaining/total, for example 2/5.
            cishu = (mDungeonTemplate.enterCount - ManagerTemplate<DungeonsManager>.instance.getDungeonCiShu(dungeonsSelectedID));
            nCiShu.text = cishu.ToString() + "/" + mDungeonTemplate.enterCount.ToString();
        }

        // If the template is null, cishu stays 0, so this branch also runs then. The reset button
        // takes the place of the sweep buttons and the VIP notice is cleared.
        if (cishu <= 0)
        {
            nVipDec.text = "";
            nResetBt.gameObject.SetActive(true);
            nShaoDangMin.gameObject.SetActive(false);
            nShaoDangMax.gameObject.SetActive(false);
            ss = "[ff0000]";
        }
        mParent.isPlayLast = true;
    }
}
