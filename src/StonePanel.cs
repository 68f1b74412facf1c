/*
 * Runs the gem inlay view for one equipment column. The top row of five StoneBt sockets comes from
 * the column's GemstoneColumnInfo and mosaic config. The bottom shows backpack gems ten to a page,
 * and an action button inlays, replaces or removes a gem. UpdateItem is the entry point: it
 * records the column, rebuilds both rows, refreshes the preview slot and replays the last click.
 * ClickBt keeps the selected socket and backpack gem and writes the button text and cost. It can
 * also open tips, whose button runs ClickStoneBT to send the request. PlayerManager's gem info
 * must already be loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class StonePanel : UIViewBase
{
    public StoneBt nTempSteonBt;
    public UnityEngine.GameObject nPosMyItem;
    public UnityEngine.GameObject nBackPosItem;
    public UILabel nTiShiLab;
    public UILabel nBtName;
    public UnityEngine.GameObject nMyItemSpr;
    public UnityEngine.GameObject nBackItemSpr;
    /// <summary>
    /// Column currently shown, sent as the column in tear-down and mosaic requests.
    /// </summary>
    int mCurslotType;
    InvGameItem mCurGoodId;
    /// <summary>
    /// Backpack gem chosen for inlaying. It is null after a socket click, or when the gem was not
    /// allowed.
    /// </summary>
    InvGameItem nInvGameItem;
    List<StoneBt> mMyStoneList = new List<StoneBt>();
    List<StoneBt> mBackStoneList = new List<StoneBt>();
    /// <summary>
    /// The selected socket and the selected backpack cell. The socket stays selected across
    /// UpdateItem, because the socket cells are reused.
    /// </summary>
    StoneBt mCurClickStoneBt;
    StoneBt mCurBackBt;
    public GameObject tipPos0;
    public GameObject tipPos2;
    public GameObject helpPos;

    int mCurSelectType = -1; //1 穿装备  0背包

    /// <summary>
    /// Zero-based page of backpack gems.
    /// </summary>
    int mCurYe = 0;
    public UILabel nYe;
    public UIButton nBt;
    public bool isHaveGoods()
    {
        return mCurGoodId != null;
    }
    void OnEnable()
    {
        // Without gem info nothing is drawn. Otherwise column 1 is shown with the item from
        // getMyEquip(1), or with no item if nothing is equipped.
        if (ManagerTemplate<PlayerManager>.instance.nGemstoneInfoResp == null) return;
        if (ManagerTemplate<ItemManager>.instance.EquipList.Count > 0)
        {
            UpdateData(1, ManagerTemplate<ItemManager>.instance.getMyEquip(1));
        }
        else
        {
            UpdateData(1, null);
        }
    }

    private void ClickTpe(int i)
    {
        // Forwards the direction and mCurSelectType to the RoleInfoView inside RoleComPanel, if
        // that panel and view exist.
        RoleComPanel nRole = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (nRole)
        {
            RoleInfoView nRoleInfo = nRole.GetComponentInChildren<RoleInfoView>();
            if (nRoleInfo != null)
            {
                nRoleInfo.UpdateCome((byte)i, mCurSelectType);
            }

        }
    }

    public void ClickSBL()
    {
        ClickTpe(1);
    }
    public void ClickSBR()
    {
        ClickTpe(2);
    }


    public void ClickHelp()
    {
        TextTip.show("[44fd6c]" + "                                   " + "镶嵌玩法介绍" + "[-]",
        "1、宝石镶嵌后不会掉落；\n" +
        "  2、每次镶嵌需要花费少许绑定金币" + "\n" +
        "  3、可以通过熔炉将低级宝石升阶到更高级宝石" + "\n" +
        "  4、每个装备位都需要角色达到一定等级才能开启宝石镶嵌" + "\n" +
        "  5、没有穿戴装备时，即使在该装备位上镶嵌了宝石，也是不生效的" + "\n" +
        "  6、除元素宝石外，每个装备位只能镶嵌同一种颜色的宝石1个" + "\n" +
        "  7、提升所穿的装备品质，可以激活该装备位的额外镶嵌孔" + "\n" +
        "  8、每一种宝石都有多种属性选择，请自由选择搭配" + "\n\n" ).gameObject.transform.localPosition = Vector3.zero;
    }

    public void UpdateData(int id, InvGameItem goodid, int num = -1)
    {
        // A num above -1 replaces mCurSelectType. id 0 redraws the current column with its stored
        // item.
        if (num > -1) mCurSelectType = num;
        if (id == 0) {
            UpdateItem(mCurslotType, mCurGoodId);
        }
        else
        {
            UpdateItem(id, goodid);
        }
    }

    void ClickTipsBt(string key, NewNormalTips nnt)
    {
        // The tip button runs the same action as the main button, then closes the tips.
        ClickStoneBT();
        
        ManagerTemplate<UIManager>.instance.CloseTips();
    }
    public void ClickStoneBT()
    {
        if (mCurClickStoneBt != null)
        {
            // A filled socket with no backpack gem chosen sends a tear-down. Any chosen gem sends
            // a mosaic, which also covers replacement. Nothing is sent while no socket is
            // selected.
            if (mCurClickStoneBt.mGCI.goods_id != 0 && nInvGameItem == null)
            {
                TearDownGemstoneReq tearReq = new TearDownGemstoneReq();
                tearReq.cell = this.mCurClickStoneBt.mGCI.cell;
                tearReq.column = (short)mCurslotType;
                ProtocolManager.instance.SendMessage(CommandCode.TEAR_DOWN_GEMSTONE_REQ, tearReq);
                MusicManager.instance.mosaicStoneMusic();
            }
            else if (nInvGameItem != null)
            {
                MosaicGemstoneReq emReq = new MosaicGemstoneReq();
                emReq.cell = this.mCurClickStoneBt.mGCI.cell;
                emReq.column = (short)mCurslotType;
                emReq.goodsid = this.nInvGameItem.miteminfo.id;
                ProtocolManager.instance.SendMessage(CommandCode.MOSAIC_GEMSTONE_REQ, emReq);
                MusicManager.instance.mosaicStoneMusic();
            }
        }
    }

    /// <summary>
    /// 更新界面石头
    /// </summary>
    private void UpdateStone(List<StoneGoodsSubtype> type)
    {
        var allInBackBag = new List<InvGameItem>();
        // Every backpack item returned by the type query is listed, and the socket's allowed types
        // only affect the flag passed to each cell.
        allInBackBag.AddRange(ManagerTemplate<ItemManager>.instance.getTypeItem(31, 0));

        int count = 1;
        if (allInBackBag.Count > 0)
        {
            // Page count: 0 items gives 1, 10 gives 1, 11 gives 2.
            count = (allInBackBag.Count - 1) / 10 + 1;
        }

        for (int i = 0; i < mBackStoneList.Count; i++)
        {
            mBackStoneList[i].Clear();
        }

        // If items disappeared and the current page now starts past the end, it steps back one
        // page. For example, page 1 with 10 items goes to page 0.
        if (mCurYe * 10 >= allInBackBag.Count && mCurYe > 0)
        {
            mCurYe--;
        }

        nYe.text = ((mCurYe + 1) + "/" + count);

        int num = 0;
        for (int i = 0; i < allInBackBag.Count; i++)
        {
            // Only indices mCurYe×10 to mCurYe×10+9 are shown, filling backpack cells from 0. This
            // needs at least ten cells.
            if (i >= (mCurYe * 10) && i < ((mCurYe + 1) * 10))
            {
                // isClick is true when the gem's subtype matches none of the selected socket's
                // allowed types, and is passed to StoneBt.SetInfo as isEndble. mCurClickStoneBt is
                // set by ClickBt before this runs.
                bool isClick = true;
                for (int j = 0; j < mCurClickStoneBt.mGCMC.gemstoneType.Count; j++)
                {
                    if (allInBackBag[i].itemcfg.subtype == mCurClickStoneBt.mGCMC.gemstoneType[j].type)
                    {
                        isClick = false;
                    }
                }
                mBackStoneList[num++].SetInfo(0, allInBackBag[i], false, isClick);
            }
        }

    }

    public void ClickBt(StoneBt sb, bool isShowTips, bool isEndble = true)
    {
        NewNormalTips nnt;

        List<long> idList = new List<long>();
        // A cell with a socket record is a socket. Otherwise the click came from a backpack gem.
        if (sb.mGCI != null)
        {
            mCurClickStoneBt = sb;
            //点击宝石更新背包宝石
            UpdateStone(mCurClickStoneBt.mGCMC.gemstoneType);
            
            // An empty socket gets the inlay text and the mosaic cost. A filled socket gets the
            // remove text and the tear-down cost. A missing cost entry reads as no cost with
            // costNum 0.
            if (mCurClickStoneBt.mGCI.goods_id == 0)
            {
                nBtName.text = "镶 嵌";
                string cost = "无消耗";
                int costNum = 0;
                if (sb.mGCMC.mosaicCost.Count > 0)
                {
                    costNum = sb.mGCMC.mosaicCost[0].value;
                    cost = costNum + "";
                }

                // The colour tag depends on whether the player's coin covers costNum.
                string color = "[ff0000]";
                if (PlayerManager.me.coin >= costNum)
                {
                    color = "[44fd6c]";
                }

                // Costs of 10000 or more are shown in units of ten thousand with one decimal, so
                // 25000 becomes "2.5万".
                if (costNum >= (10000))
                {
                    float len = (float)costNum / (float)10000;
                    cost = len.ToString("#0.0") + "万";
                }
                nTiShiLab.text = "[f4a100]镶嵌消耗        [-]" + color + cost;
            }
            else
            {
                string cost = "无消耗";
                int costNum = 0;
                if (sb.mGCMC.tearDownCost.Count > 0)
                {
                    costNum = sb.mGCMC.tearDownCost[0].value;
                    cost = costNum + "";
                }
                if (costNum >= (10000))
                {
                    float len = (float)costNum / (float)10000;
                    cost = len.ToString("#0.0") + "万";
                }

                string color = "[ff0000]";
                if (PlayerManager.me.coin >= costNum)
                {
                    color = "[44fd6c]";
                }
                nBtName.text = "拆 除";
                nTiShiLab.text = "[f4a100]拆除消耗        [-]" + color + cost;
                if (isShowTips)
                {
                    idList.Add(sb.mGCI.goods_id);
                }
            }
            // Selecting a socket clears any backpack selection.
            mCurBackBt = null;
            nInvGameItem = null;
        }
        else
        {
            mCurBackBt = sb;
            nInvGameItem = sb.mInvGameItem;
            // A disallowed gem becomes the selected cell but not the inlay candidate.
            if (!isEndble) nInvGameItem = null;

            if (mCurClickStoneBt != null)
            {
                // A filled socket plus a chosen gem turns the action into a replace with the
                // mosaic cost. An empty socket plus a gem keeps the inlay text set by the earlier
                // socket click.
                if (mCurClickStoneBt.mGCI.goods_id != 0 && nInvGameItem != null)
                {
                    nBtName.text = "替 换";
                    string cost = "无消耗";
                    int costNum = 0;
                    if (mCurClickStoneBt.mGCMC.mosaicCost.Count > 0)
                    {
                        costNum = mCurClickStoneBt.mGCMC.mosaicCost[0].value;
                        cost = costNum + "";
                    }
                    if (costNum >= (10000))
                    {
                        cost = ((float)costNum / (float)10000).ToString("#0.0") + "万";
                    }

                    string color = "[ff0000]";
                    if (PlayerManager.me.coin >= costNum)
                    {
                        color = "[44fd6c]";
                    }

                    nTiShiLab.text = "[f4a100]替换消耗        [-]" + color + cost;
                }

                if (mCurClickStoneBt.mGCI.goods_id != 0)
                {
                    if (isShowTips && nInvGameItem != null)
                    {
                        idList.Add(mCurClickStoneBt.mGCI.goods_id);
                    }
                }
            }
            if (nInvGameItem != null)
            {
                if (isShowTips)
                {
                    idList.Add(nInvGameItem.itemcfg.id);
                }
            }

        }
        nBt.isEnabled = true;
        nnt = null;
        // Tip ids run in this order: the socket's gem, then the backpack gem. Each id after the
        // first adds a comparison against the first id, and the tip shows the last id. In a
        // replace, the new gem is shown compared with the current one.
        if (idList.Count > 0)
        {
            nnt = ManagerTemplate<UIManager>.instance.CreateTips();
        }
        for (int i = 1; i < idList.Count; i++)
        {
            nnt.AddCompare(new InvGameItem(idList[0]), "佩戴后属性");
        }
        if (nnt != null)
        {
            if (nBt.isEnabled)
                nnt.CreateBtList(new string[] { nBtName.text }, new string[] { "btName" }, ClickTipsBt);
            nnt.ShowTips(idList[idList.Count - 1]);
        }

        if (mCurClickStoneBt != null)
        {
            // The button is disabled if either is_open or is_valid is 0, or if an empty socket has
            // no gem chosen.
            if (mCurClickStoneBt.mGCI.is_open * mCurClickStoneBt.mGCI.is_valid == 0)
            {
                nBt.isEnabled = false;
            }
            else if ((mCurClickStoneBt.mGCI.goods_id == 0) && (nInvGameItem == null))
            {
                nBt.isEnabled = false;
            }

        }
    }

    /// <summary>
    /// Linear search for the column whose byte value equals type. It returns null when none
    /// matches.
    /// </summary>
    public GemstoneColumnInfo getInfo(int type)
    {
        GemstoneInfoResp nGsir = ManagerTemplate<PlayerManager>.instance.nGemstoneInfoResp;
        for (int i = 0; i < nGsir.gemstone_column_info.Length; i++)
        {
            if (nGsir.gemstone_column_info[i].column == (byte)type) return nGsir.gemstone_column_info[i];
        }
        return null;
    }

    public void CreateMyStone()
    {
        // The column must exist in the gem info, since its cells are read unguarded below.
        GemstoneColumnInfo gci = getInfo(mCurslotType);
        for (int i = 0; i < mMyStoneList.Count; i++)
        {
            mMyStoneList[i].Clear();
        }
        // Socket cells are created once and reused on later calls.
        if (mMyStoneList.Count == 0)
        {
            mMyStoneList = ManagerTemplate<UIManager>.instance.getCloneList<StoneBt>(nTempSteonBt, nPosMyItem, new Vector3(110, 0, 0), 5, 1);
        }
        for (int i = 0; i < mMyStoneList.Count; i++)
        {
            mMyStoneList[i].gameObject.SetActive(true);
            mMyStoneList[i].SetBackSpr(nMyItemSpr, i, this);
            // Socket i is paired with mosaic config row i.
            mMyStoneList[i].SetInfoEx(gci.cells[i], ManagerTemplate<PlayerManager>.instance.nCfgGemstoneCellMosaicTbl.data[i]);
        }
    }
    public void CreateBackStone()
    {
        for (int i = 0; i < mBackStoneList.Count; i++)
        {
            mBackStoneList[i].Clear();
        }
        if (mBackStoneList.Count == 0)
        {
            // Backpack cells are also created once. Each starts with a fixed goods id and no item
            // until UpdateStone refills them.
            mBackStoneList = ManagerTemplate<UIManager>.instance.getCloneList<StoneBt>(nTempSteonBt, nBackPosItem, new Vector3(110, -92, 0), 5, 2);
        }
        for (int i = 0; i < mBackStoneList.Count; i++)
        {
            mBackStoneList[i].gameObject.SetActive(true);
            mBackStoneList[i].SetBackSpr(nBackItemSpr, 100, this);
            mBackStoneList[i].SetInfo(207005, null);
        }
    }
    void OnDisable()
    {
        // Sends -1 as the position when the view closes. UpdateItem sends the column number.
        EventManager.instance.DispatchEvent(EventManager.instance, "STONE_POS", -1);
    }

    public void UpdateItem(int type, InvGameItem goodid)
    {
        EventManager.instance.DispatchEvent(EventManager.instance, "STONE_POS", type);
        mCurslotType = type;
        mCurGoodId = goodid;
        CreateMyStone();
        CreateBackStone();
        // The template cell doubles as the preview of the equipped item, with tips enabled.
        nTempSteonBt.Clear();
        nTempSteonBt.SetInfo(0, goodid, true, true);
        // Replays the last socket click without tips, so the cost text, backpack page and button
        // state reflect the refreshed data.
        if (mCurClickStoneBt != null)
        {
            ClickBt(mCurClickStoneBt, false);
        }
    }
}
