/*
 * Shows a panel that restores stamina, either by using a held item or by exchanging gold currency
 * (the text calls it diamonds). Opening the panel through OnEnable or ShowPlane runs InitPlane,
 * which picks item mode when GetUseGoodID finds a held item and gold mode otherwise, then fills
 * that mode's labels. The OK button calls GetUseGoodID again to choose between UseSta and BuySta.
 * Gold mode stores its price row in sb, and BuySta reads that row. Both actions hide the panel
 * when they finish.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PureMVC.Patterns;

public class BuySTAView : UIViewBase
{
    public GameObject goodViewObj;
    public UILabel nTitle;
    public UILabel nCurAdd;
    public GameObject nItemPos;
    CommonItemSlot mSlot;

    public GameObject goldViewObj;
    public ClonePrefab nClonePrefab;
    public UILabel nTimece;
    public UILabel nMoenyLab;
    public UILabel txtGoldTitle;
    public UILabel txtGoldDesc;
    public UILabel txtGoldCount;
    public UILabel txtGoldAdd;
    public UILabel nCurTiLi;
    public UIButton nTb;

    StaBuy sb;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nTb).onClick = OnClickedOKBtn;
    }

    void OnClickedOKBtn(GameObject go)
    {
        // The mode is chosen again at click time, so the button acts on the inventory as it is
        // now, not as it was when the panel was drawn.
        if (GetUseGoodID() > 0)
        {
            UseSta();
        }
        else
        {
            BuySta();
        }
    }

    public void InitPlane()
    {
        int goodid = GetUseGoodID();
        goodViewObj.SetActive(goodid > 0);
        goldViewObj.SetActive(goodid <= 0);

        if (goodid > 0)
        {
            goodViewObj.SetActive(true);
            goldViewObj.SetActive(false);
            ShowGoodsInfo(goodid);
        }
        else
        {
            goodViewObj.SetActive(false);
            goldViewObj.SetActive(true);
            ShowGoldInfo();
        }

        nCurTiLi.text = "当前体力：（" + 0 + "/100）";
    }

    /// <summary>
    /// Item 201027 is checked before 201024, so when both are held 201027 is used. A return of 0
    /// means no usable item and selects gold mode.
    /// </summary>
    int GetUseGoodID()
    {
        if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(201027) > 0)
            return 201027;
        if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(201024) > 0)
            return 201024;
        return 0;
    }

    void ShowGoodsInfo(int itemID)
    {
        nTb.SetButtonLabel("使  用", true);
        List<InvGameItem> invLst = ManagerTemplate<ItemManager>.instance.SpecifyItem(itemID);

        // Indexing [0] relies on GetUseGoodID returning only an id whose count is above zero.
        InvGameItem iitem = invLst[0];

        // The slot is created once and then reused each time the panel opens, so later openings
        // only update its id and count.
        if (mSlot == null)
        {
            mSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nItemPos, UIManager.ObjectType.OT_ITEM);
            mSlot.border.gameObject.SetActive(true);
        }
        mSlot.UpdateSlotWithNum(itemID, Vector3.zero, ManagerTemplate<ItemManager>.instance.SpecifyItemCount(itemID));
        nTitle.text = "是否使用"+iitem.itemcfg.name+"恢复体力?";

        nCurAdd.text = iitem.itemcfg.otherValue.ToString();
    }

    void ShowGoldInfo()
    {
        nTb.SetButtonLabel("兑   换", true);
        // Past purchases index the price table, and the index is clamped to the last row. With a
        // 5-row table, times 2 selects row 2, while times 7 selects row 4.
        if (ManagerTemplate<DungeonsManager>.instance.nBuyStaResp.times >= ManagerTemplate<DungeonsManager>.instance.nBuyStaDataTbl.data.Count)
        {
            sb = ManagerTemplate<DungeonsManager>.instance.nBuyStaDataTbl.data[ManagerTemplate<DungeonsManager>.instance.nBuyStaDataTbl.data.Count - 1];
        }
        else
        {
            sb = ManagerTemplate<DungeonsManager>.instance.nBuyStaDataTbl.data[(int)ManagerTemplate<DungeonsManager>.instance.nBuyStaResp.times];
        }

        txtGoldDesc.text = "主线副本可以获得大量的经验和特殊材料，快快花费" + sb.price.val + "钻石兑换"+sb.point+"体力吧！";
        txtGoldTitle.text = "是否使用" + sb.price.val.ToString() + "钻石兑换体力?";

        txtGoldCount.text = sb.price.val.ToString();
        txtGoldAdd.text = sb.point.ToString();

        nClonePrefab.SetActive(true);
        nClonePrefab.GetObject<CurrencyOption>(true).Init(CurrencyParam.Create(ConfigGroup.PLAYER_CURRENCY_GOLD, PlayerManager.me.gold), false, false);

        nTimece.text = "剩余购买次数：" + GetCurBuyTimes();
    }

    public void ShowPlane()
    {
        OnEnable();
    }

    void OnEnable()
    {
        InitPlane();
    }

    /// <summary>
    /// Returns the VIP privilege-14 purchase limit minus the purchases already made. For example, a
    /// limit of "10" with times 3 gives 7. VIP 98 is read as level 1, and a null privilege counts
    /// as a limit of 0, so the result is zero or negative.
    /// </summary>
    int GetCurBuyTimes()
    {
        int vip = PlayerManager.me.vip;
        if (PlayerManager.me.vip == 98)
            vip = 1;
        string temp = ManagerTemplate<VipManager>.instance.GetVipPrivilege(vip, 14);
        int maxTiBuyTimes = 0;
        if (temp != null)
            maxTiBuyTimes = int.Parse(temp);
        return maxTiBuyTimes - ManagerTemplate<DungeonsManager>.instance.nBuyStaResp.times;
    }

    public void BuySta()
    {
        CloseParam cp = new CloseParam();
        cp.name = "UI/Prefab/Dungeons/DungeonsPanel";
        // sb is still null when the panel last opened in item mode, so the price row is loaded
        // here before it is read.
        if (sb == null)
            ShowGoldInfo();

        // Gold is checked before the remaining count. A shortfall shows a tip and the charge
        // panel, while an exhausted count shows the VIP panel. The purchase request is sent only
        // when both checks pass.
        if (sb.price.val > PlayerManager.me.gold)
        {
            TipsManager.ShowTip(2601);
            JumpChargePanel.Show(cp);
        }
        else if (GetCurBuyTimes() <= 0)
        {
            JumpVIPPanel.Show(TipsManager.GetTipsStrID(2602),cp);
        }
        else
        {
            Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BUY_STA");
        }
        // The panel is hidden in all three cases, including when another panel was opened.
        gameObject.SetActive(false);
    }

    public void UseSta()
    {
        // The item is looked up again, so the id used is the one with priority at the moment of
        // use.
        List<InvGameItem> invLst = ManagerTemplate<ItemManager>.instance.SpecifyItem(GetUseGoodID());

        InvGameItem iitem = invLst[0];
        if (iitem != null)
            ItemManager.UseItem(iitem.miteminfo.id, 1);
        gameObject.SetActive(false);
    }
}
