/*
 * Drives one dungeon-challenge entry in the dungeons view. Both challenge buttons call back into
 * DungeonsView with the stored floor. The claim action sends a first-pass reward request through
 * the facade and swaps to the common panel. The setters push text and visibility, and the strings
 * given to SetInfoEx are kept for the sweep call to the view.
 */
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using Config;
using NetProtocol;
using System.Collections.Generic;

public class TiaoZhanBT : MonoBehaviour
{
    public DungeonsView nView;
    public UILabel nJiYanLab;
    public UILabel nXiuWeiLab;
    public UIButton nTiaoZhanBt;
    DungeonTemplate mDungeonTemplate;
    public UILabel nTiaoZhanExStr1;
    public UILabel nTiaoZhanExStr0;
    public GameObject nOverDec;
    bool mIsCanShaoDang = false;
    int mTimece;
    int mFloor = 0;
    public GameObject nCommonPlane;
    public GameObject nFirstPlane;
    public GameObject nTempItemPos;
    public GameObject nLinQuBt;
    public UILabel nFirstDec;
    public GameObject nTiaoZhangEx;
    public GrayItem nGrayItem;
    public UILabel nTiaoZhanLeveDec;

    bool mIsShowLeveDec = true;
    /// <summary>
    /// Opens the view's reset panel.
    /// </summary>
    public void ClickResetBu(GameObject go)
    {
        nView.ShowResetPlane();
    }
   

    List<CommonItemSlot> mCommonItemSlotList = new List<CommonItemSlot>();

    public void SetInfoEx(string ci,string tiLi,string tempTiLi)
    {
        nCiShuStr = ci;
        nTiLiStr = tiLi;
        nTiaoZhanExStr0.text = tempTiLi;
        nTiaoZhanExStr1.text = tempTiLi;
    }

    string[] strLis = new string[] { "通关普通难度后可挑战", "通关普通难度后可挑战", "通关困难难度后可挑战" };
    public List<GameObject> nFirstSpr = new List<GameObject>();

    public void ClickLinQu()
    {
        DungeonFirstPassAwardReq dfpar = new DungeonFirstPassAwardReq();
        dfpar.dungeon = mDungeonTemplate.dungeonId;
        dfpar.layer = (short)mDungeonTemplate.dungeonLayer;
        // The request carries the template's dungeon id and layer and goes out under the
        // DUNGEONS_FIRSTREARD type of the dungeons command.
        Facade.Instance.SendNotification(DungeonsCommand.NAME, dfpar,"DUNGEONS_FIRSTREARD");

        nCommonPlane.SetActive(true);
        nFirstPlane.SetActive(false);

        // Condition type 1 is read as a level. A required 30 against player level 25 shows 30 plus
        // the unlock suffix; at level 30 or above the label is cleared.
        int lv = DungeonsManager.instance.getCondTypeValue(mDungeonTemplate, 1);
        if (lv > PlayerManager.me.lv)
        {
            nTiaoZhanLeveDec.text = lv.ToString() + "级开启";
            
        }
        else
        {
            nTiaoZhanLeveDec.text = string.Empty;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The main button and the extra challenge object share one handler.
        nTiaoZhanBt.GetComponent<UIEventListener>().onClick = OnClickTiaoZhanBT;
        this.nTiaoZhangEx.GetComponent<UIEventListener>().onClick = OnClickTiaoZhanBT;
    }

    void OnClickTiaoZhanBT(GameObject go)
    {
        nView.OnEnterDungeons(mFloor);
    }

    void OnClickShaoDangBT(GameObject go)
    {
        nView.ClickShaoDang(mFloor, mTimece, nCiShuStr, nTiLiStr);
    }

    /// <summary>
    /// Shows either the challenge button or the finished note, never both, and records whether the
    /// level hint may show.
    /// </summary>
    public void setInfoEx(bool isShow)
    {
        nTiaoZhanBt.gameObject.SetActive(isShow);
        mIsShowLeveDec = isShow;
        nOverDec.SetActive(!isShow);
    }

    public void setInfo(DungeonTemplate dt,
        bool isCanTiaoZhan, bool isCanShaoDang, int timece, int floor,int tiLi)
    {
        
    }

    public void UpdateState(string timeState)
    {
        
    }

    string nCiShuStr;
    string nTiLiStr;
    public GameObject nTiLiGameObject;
    public GameObject nTiLiGameObjectEx;

    /// <summary>
    /// Scans VIP levels 1 through 9 and returns the first one whose privilege 20 lookup is
    /// non-null, or 0 when none has it.
    /// </summary>
    private int getNoCDVipNum()
    {
        for (int vipLv = 1; vipLv < 10; vipLv++)
        {
            //查vip特权
            string noCD = VipManager.instance.GetVipPrivilege(vipLv, 20);
            if (null != noCD)
            {
                return vipLv;
            }
        }
        return 0;
    }


}
