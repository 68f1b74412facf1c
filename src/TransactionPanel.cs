/*
 * Runs the player's side of a two-party trade. It lists the player's unbound backpack and
 * gem-storage items in a loop scroll view with six items per row, lets the player put up to five
 * of them into their own slots, and mirrors the other party's five slots from TransactionManager
 * events. Clicking a list item opens TransactionSelectItemPage, which calls SelectItem back with
 * the chosen count; the panel then fills a free own slot, sends a push-goods request and marks the
 * item selected in the row data. Lock, unlock and confirm send trade states 1, 0 and 2, and
 * confirm is enabled only while both sides are locked. Listeners are added on enable and removed
 * on disable, which also sends a cancel request and restores item totals.
 */
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Config;

public class TransactionPanel : Panel {

    #region 编辑器部分

    public TransactionSelectItemPage SelectItemPage;
    
    public GameObject OtherPlayerLockPanel;

    public GameObject SelfLockPanel;

    public UIButton ClosePanelButton;

    public UIButton SortButton;

    public UIButton LockButton;

    public UILabel LockButtonLabel;

    public UIButton CheckButton;

    public UILabel OtherPlayerInfo;

    public LoopScrollView LoopView;
    
    /// <summary>
    /// The 5 here is only a capacity; RefreshOtherPlayerPageInfo indexes 0 to 4, so the list needs
    /// at least five entries assigned in the scene.
    /// </summary>
    public List<CommonItemSlot> OtherPlayerItemList = new List<CommonItemSlot>(5);

    /// <summary>
    /// As with the other player's list, the 5 is a capacity; RefreshSelfPageInfo and ResetUseItem
    /// index 0 to 4, so at least five slots must be assigned.
    /// </summary>
    public List<CommonItemSlot> SelfItemList = new List<CommonItemSlot>(5);
    #endregion

    /// <summary>
    /// True while the other party's last reported state is 1 or 2; read when the player locks to
    /// decide whether confirm can be enabled.
    /// </summary>
    private bool _otherPlayerBeenLock;

    /// <summary>
    /// Set when the player confirms and cleared on every enable.
    /// </summary>
    private bool _beenCheckTransaction;

    /// <summary>
    /// The list entry the player clicked, held from OnClickItem until the select page calls
    /// SelectItem; AddItemToSelfTransactionPage marks it selected, so it must still be set at that
    /// point.
    /// </summary>
    private TransactionItem _processItem;

    /// <summary>
    /// Handlers are assigned with =, so any earlier onClick on these buttons is replaced.
    /// </summary>
    protected override void _Start()
    {
        UIEventListener.Get(ClosePanelButton.gameObject).onClick = OnClickClosePanel;
        UIEventListener.Get(SortButton.gameObject).onClick = OnClickSortButton;
        UIEventListener.Get(LockButton.gameObject).onClick = OnClickLockButton;
        UIEventListener.Get(CheckButton.gameObject).onClick = OnClickCheckButton;
    }

    protected override void _OnEnable()
    {
        // Each listener added here is removed in _OnDisable, so every enable and disable pair
        // leaves no duplicate handlers.
        EventManager.instance.AddEventListener(
            TransactionManager.instance, "TRANSACTION_CANCEL", OnTransactionCancel, false, false);
        EventManager.instance.AddEventListener(
            TransactionManager.instance, "TRANSACTION_FINISH", OnTransactionFinish, false, false);
        EventManager.instance.AddEventListener(
            TransactionManager.instance, "TRANSACTION_ON_OTHER_PLAYER_CHANGE_GOODS", OnOtherPlayerChangeGoods, false, false);
        EventManager.instance.AddEventListener(
            TransactionManager.instance, "TRANSACTION_ON_OTHER_PLAYER_CHANGE_TRANSACTION_STATE", OnOtherPlayerChangeTransactionState, false, false);
        // The panel object is reused, so every open starts from the unlocked state with confirm
        // disabled.
        SelectItemPage.gameObject.SetActive(false);
        OtherPlayerLockPanel.SetActive(false);
        SelfLockPanel.SetActive(false);
        LockButton.isEnabled = true;
        CheckButton.isEnabled = false;
        // This label text also stores the lock state: OnClickLockButton compares against this
        // exact string.
        LockButtonLabel.text = "锁定交易";
        _beenCheckTransaction = false;
        _otherPlayerBeenLock = false;

        // The list is built with isInit at its default of true, so the scroll view is initialised
        // rather than updated.
        InitTransactionInfo();
        RefreshCanTransactionItemPageInfo();
        RefreshOtherPlayerPageInfo();
        RefreshSelfPageInfo();
    }

    private void InitTransactionInfo()
    {
        // Falls back to a fixed caption when no link response is present.
        OtherPlayerInfo.text = TransactionManager.instance.LinkResp == null ? "对方交易栏" : TransactionManager.instance.LinkResp.name2;
    }
    // 对方交易状态改变
    private void OnOtherPlayerChangeTransactionState(params object[] args)
    {
        // The state comes from the manager's last RefreshStateResp, not from args; values other
        // than 0, 1 and 2 leave the panel unchanged.
        switch (TransactionManager.instance.RefreshStateResp.state)
        {
            case 0://未锁定
                OtherPlayerLockPanel.SetActive(false);
                _otherPlayerBeenLock = false;
                CheckButton.isEnabled = false;
                break;
            case 1://已锁定
                OtherPlayerLockPanel.SetActive(true);
                _otherPlayerBeenLock = true;
                // Confirm becomes available only if the player has also locked, which is shown by
                // the self lock overlay.
                CheckButton.isEnabled = SelfLockPanel.activeSelf;
                break;
            case 2://已最终确定
                OtherPlayerLockPanel.SetActive(true);
                _otherPlayerBeenLock = true;
                CheckButton.isEnabled = SelfLockPanel.activeSelf;
                TipsManager.ShowTip("对方已确定交易");
                break;
        }
    }
    // 对方交易物品改变
    private void OnOtherPlayerChangeGoods(params object[] args)
    {
        // RefreshOtherPlayerPageInfo first clears all five slots; goods are then placed by array
        // index, so goods[0] fills slot 0 and slots past the array length stay cleared.
        TransactionGoods[] listGoods = TransactionManager.instance.RefreshGoodsResp.goods;
        RefreshOtherPlayerPageInfo();
        for (int i = 0; i < listGoods.Length; i++)
        {
            TransactionGoods goods = listGoods[i];
            InvGameItem item = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(goods.info));
            item.total = goods.num;
            OtherPlayerItemList[i].isShowCountOne = true;
            OtherPlayerItemList[i].UpdateCommonItemSlot(item, true, false, false, CommonItemSlot.ShowLevelType.strength, true);
        }
    }
    // 交易成功
    private void OnTransactionFinish(params object[] args)
    {
        // Lists what the player received from the other party's slots. Each filled slot adds a
        // comma, the name and "(n)" only when its total is above 1, so totals 3 and 1 give
        // ",A(3),B".
        StringBuilder sb = new StringBuilder();
        sb.Append("本次交易获得物品 ：");
        for (int i = 0; i < OtherPlayerItemList.Count; i++)
        {
            if (OtherPlayerItemList[i].slotitem != null)
            {
                string num = OtherPlayerItemList[i].slotitem.total <= 1 ? string.Empty : "(" + OtherPlayerItemList[i].slotitem.total + ")";
                sb.Append("," + OtherPlayerItemList[i].slotitem.mitemcfg.goodsName + num);
            }
        }
        TipsManager.ShowTip(sb.ToString());
        UIManager.instance.CloseUIPanel(this, true);
    }

    private void OnTransactionCancel(params object[] args)
    {
        // The tip is selected by numeric id here, not by text.
        TipsManager.ShowTip(1001005);
        UIManager.instance.CloseUIPanel(this, true);
    }

    /// <summary>
    /// Runs on every close path, including finish and cancel, and sends a cancel request each time.
    /// </summary>
    protected override void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(TransactionManager.instance, "TRANSACTION_CANCEL", OnTransactionCancel);
        EventManager.instance.RemoveEventListener(TransactionManager.instance, "TRANSACTION_FINISH", OnTransactionFinish);
        EventManager.instance.RemoveEventListener(TransactionManager.instance, "TRANSACTION_ON_OTHER_PLAYER_CHANGE_GOODS", OnOtherPlayerChangeGoods);
        EventManager.instance.RemoveEventListener(TransactionManager.instance, "TRANSACTION_ON_OTHER_PLAYER_CHANGE_TRANSACTION_STATE", OnOtherPlayerChangeTransactionState);
        TransactionCancelReq req = new TransactionCancelReq();
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_CANCEL_REQ, req);
        // Own list items had their totals reduced when added, so they are restored to the owned
        // count.
        ResetUseItem();

        // Drops stored requests from the current partner (invoter_id equal to LinkResp.id2), then
        // dispatches the event so request listeners refresh.
        TransactionManager.instance.RequestInfoResps.RemoveAll(e => e.invoter_id == TransactionManager.instance.LinkResp.id2);
        EventManager.instance.DispatchEvent(TransactionManager.instance, "TRANSACTION_ON_GET_OTHER_PLAYER_REQ");
        LoopView.Clean();
    }

    /// <summary>
    /// Sorting is ignored while locked; otherwise the list is rebuilt with isInit false, keeping
    /// selection flags.
    /// </summary>
    private void OnClickSortButton(GameObject go)
    {
        if (SelfLockPanel.activeSelf)
        {
            return;
        }
        RefreshCanTransactionItemPageInfo(false);
    }

    private void OnClickClosePanel(GameObject go)
    {
        // Closing also runs _OnDisable, which sends its own cancel request.
        TransactionCancelReq req = new TransactionCancelReq();
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_CANCEL_REQ, req);
        UIManager.instance.CloseUIPanel(this, true);
    }

    private void OnClickLockButton(GameObject go)
    {
        // The lock state is read from the button label, which the branches below switch between
        // the two texts.
        if (LockButtonLabel.text == "锁定交易")
        {
            SendLockMessage();
            SelfLockPanel.SetActive(true);
            LockButtonLabel.text = "取消锁定";
            // Confirm is enabled only if the other party has already locked.
            CheckButton.isEnabled = _otherPlayerBeenLock;
        }
        else
        {
            SendUnLockMessage();
            SelfLockPanel.SetActive(false);
            LockButtonLabel.text = "锁定交易";
            CheckButton.isEnabled = false;
        }
    }

    private void OnClickCheckButton(GameObject go)
    {
        SendCheckMessage();
        _beenCheckTransaction = true;
        TipsManager.ShowTip(1001007);
        // Confirm stays disabled until a later state event or lock toggle enables it again.
        CheckButton.isEnabled = false;
    }

    private void OnClickItem(GameObject go)
    {
        // No items can be added while the player is locked.
        if (SelfLockPanel.activeSelf)
        {
            return;
        }
        // The click arrives from the item slot, so the TransactionItem is looked up on it or a
        // parent.
        _processItem = go.GetComponentInParent<TransactionItem>();
        if (_processItem == null)
        {
            return;
        }
        // Items already placed in an own slot cannot be picked again.
        if (_processItem.IsSelectItem)
        {
            return;
        }
        // Opens the quantity page, which later calls SelectItem with the chosen count.
        SelectItemPage.UpdatePanelInfo(_processItem.Item.slotitem);
    }

    public void SelectItem(InvGameItem item)
    {
        if (_processItem == null)
        {
            return;
        }
        // The return value is not checked, so the row update below runs even when all five own
        // slots are full.
        AddItemToSelfTransactionPage(_processItem);
        // refresh scrollview display
        LoopView.UpdateData(delegate(LoopScrollViewItemData _data)
        {
            TransactionScrollViewData mData = _data as TransactionScrollViewData;
            // Marks the item selected in each row that holds an entry with the same goods id.
            mData.SetSelectInfo(item, true);
            return 0;
        }, true, null);
        _processItem = null;
    }

    private void OnClickSelfTransactionItem(GameObject go)
    {
        CommonItemSlot item = go.GetComponent<CommonItemSlot>();
        if (item == null)
        {
            return;
        }
        // Restores the total to the owned count, undoing the subtraction made when the item was
        // added.
        item.slotitem.total = item.slotitem.miteminfo.total;
        //刷新背包Scrollview数据
        LoopView.UpdateData(delegate(LoopScrollViewItemData _data)
        {
            TransactionScrollViewData mData = _data as TransactionScrollViewData;
            // SetSelectInfo clears the selected flag in the row that holds the item and reports
            // whether it was found there.
            return !mData.SetSelectInfo(item.slotitem, false) ? -1 : 0;
        }, true, null);
        // The server request identifies the goods only by its location byte.
        SendCancelGoodsMessage(item.slotitem);
        item.ResetSlotStyle();
    }

    #region 刷新背包Scrollview数据
    private void RefreshCanTransactionItemPageInfo(bool isInit = true)
    {
        // Both lists are copied into a new list, so the filter and sort below do not reorder the
        // manager's lists.
        List<InvGameItem> mBackpackList = ItemManager.instance.BackpackList;
        List<InvGameItem> mGemList = ItemManager.instance.GemStorageList;
        List<InvGameItem> itemList = new List<InvGameItem>();
        for (int i = 0; i < mBackpackList.Count; i++)
        {
            itemList.Add(mBackpackList[i]);
        }
        for (int j = 0; j < mGemList.Count; j++)
        {
            itemList.Add(mGemList[j]);
        }
        // Only items whose bind value equals the unbind constant are offered for trade.
        List<InvGameItem> listCfg = itemList.FindAll(e => e.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_UNBIND);//可交易物品
        InitScrollViewDataLit(SortItemList(listCfg), isInit);
    }

    /// <summary>
    /// Sorts by config type, then groups items by typeDes and concatenates the groups in dictionary
    /// enumeration order. List.Sort is not stable, so items of equal type may change order. Items
    /// of different types that share a typeDes end up next to each other.
    /// </summary>
    private List<InvGameItem> SortItemList(List<InvGameItem> itemList)
    {
        itemList.Sort((a, b) => a.mitemcfg.type.CompareTo(b.mitemcfg.type));
        Dictionary<string, List<InvGameItem>> dic = new Dictionary<string, List<InvGameItem>>();
        List<InvGameItem> sortList = new List<InvGameItem>(itemList.Count);
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!dic.ContainsKey(itemList[i].mitemcfg.typeDes))
            {
                dic.Add(itemList[i].mitemcfg.typeDes, new List<InvGameItem>());
            }
            dic[itemList[i].mitemcfg.typeDes].Add(itemList[i]);
        }
        foreach (KeyValuePair<string, List<InvGameItem>> keyValuePair in dic)
        {
            sortList.AddRange(keyValuePair.Value);
        }
        return sortList;
    } 
    #endregion

    #region 刷新对方页面数据

    private void RefreshOtherPlayerPageInfo()
    {
        if (TransactionManager.instance.LinkResp != null)
        {
            OtherPlayerInfo.text = TransactionManager.instance.LinkResp.name2;
        }
        // Clears all five of the other party's slots; callers that have goods refill them
        // afterwards.
        for (int i = 0; i < 5; i++)
        {
            OtherPlayerItemList[i].ResetSlotStyle();
        }
    } 
    #endregion

    #region 刷新自己页面数据
    private void RefreshSelfPageInfo()
    {
        for (int i = 0; i < 5; i++)
        {
            SelfItemList[i].ResetSlotStyle();
        }
    }

    private void ResetUseItem()
    {
        for (int i = 0; i < 5; i++)
        {
            if (SelfItemList[i].slotitem != null)
            {
                SelfItemList[i].slotitem.total = SelfItemList[i].slotitem.miteminfo.total;
            }
        }
    }

    /// <summary>
    /// Puts the item in the first empty own slot and returns true, or shows a tip and returns false
    /// when all slots are full.
    /// </summary>
    private bool AddItemToSelfTransactionPage(TransactionItem addItem)
    {
        for (int i = 0; i < SelfItemList.Count; i++)
        {
            if (SelfItemList[i].slotitem == null)
            {
                // 绑定一个新的物品
                SelfItemList[i].isShowCountOne = true;
                SelfItemList[i].UpdateCommonItemSlot(addItem.Item.slotitem, false, false, false, CommonItemSlot.ShowLevelType.strength, true);
                SelfItemList[i].OnClickCommonItemSlot = OnClickSelfTransactionItem;
                _processItem.SetSelectState(true);
                // The push must come before the next line: GetTransactionGoods reads item.total as
                // the count being offered.
                SendAddGoodsMessage(addItem.Item.slotitem);
                // Leaves the list entry showing what remains. For example, with 10 owned and a
                // chosen total of 3, the request sends 3 and the total then becomes 10 - 3 = 7.
                addItem.Item.slotitem.total = addItem.Item.slotitem.miteminfo.total - addItem.Item.slotitem.total;
                return true;
            }
        }
        // Reached only when every own slot already holds an item.
        TipsManager.ShowTip("每次只能交易5件物品");
        return false;
    }
    #endregion

    #region 发送协议
    private TransactionGoods GetTransactionGoods(InvGameItem item)
    {
        TransactionGoods cur = new TransactionGoods();
        GoodsInfoList info = new GoodsInfoList();
        ClientGoodsInfo cInfo = item.miteminfo;
        // num is the chosen count, while info.total below is the full owned count from miteminfo.
        cur.num = item.total;
        cur.id = cInfo.id;
        cur.gid = cInfo.goods_id;
        // The location is narrowed to a byte; the cancel request uses the same byte to identify
        // the goods.
        cur.position = (byte)cInfo.location;
        info.id = cInfo.id;
        info.goods_id = cInfo.goods_id;
        info.total = cInfo.total;
        info.bind = cInfo.bind;
        info.location = cInfo.location;
        info.strengthen = cInfo.strengthen;
        info.lucky = cInfo.lucky;
        info.recommended_price = cInfo.recommended_price;
        info.spirit_lv = cInfo.spirit_lv;
        info.special_effect = cInfo.special_effect;
        info.rand_property_list = cInfo.rand_property_list;
        info.effect_temp = cInfo.effect_temp;
        cur.info = info;
        return cur;
    }

    private void SendAddGoodsMessage(InvGameItem item)
    {
        TransactionPushGoodsReq req = new TransactionPushGoodsReq();
        req.goods = GetTransactionGoods(item);
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_PUSH_GOODS_REQ, req);
    }

    private void SendCancelGoodsMessage(InvGameItem item)
    {
        TransactionCancelGoodsReq req = new TransactionCancelGoodsReq();
        req.postion = (byte)item.miteminfo.location;
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_CANCEL_GOODS_REQ, req);
    }

    private void SendCheckMessage()
    {
        // Sends state 2 (confirm); lock and unlock below send 1 and 0, the same codes handled in
        // OnOtherPlayerChangeTransactionState.
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_SET_STATE_REQ, new TransactionSetStateReq() { state = 2 });
    }

    private void SendLockMessage()
    {
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_SET_STATE_REQ, new TransactionSetStateReq() { state = 1 });
    }

    private void SendUnLockMessage()
    {
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_SET_STATE_REQ, new TransactionSetStateReq() { state = 0 });
    } 
    #endregion

    #region LoopScrollerView
    /// <summary>
    /// Splits items into rows of six, padding the last row with nulls. Row count is padded to five
    /// when there are five or fewer rows, so 13 items give 3 rows plus 2 empty ones. 0 items give
    /// five empty rows, and 31 items give 6 rows with no padding.
    /// </summary>
    private void InitScrollViewDataLit(List<InvGameItem> listCfg, bool isInit)
    {
        if (listCfg == null)
        {
            listCfg = new List<InvGameItem>();
        }

        LoopView.gameObject.SetActive(true);
        List<LoopScrollViewItemData> mList = new List<LoopScrollViewItemData>();
        int iOneSize = 6;
        int iCount = listCfg.Count;
        for (int i = 0; i < iCount; i++)
        {
            TransactionScrollViewData mTransactionData = new TransactionScrollViewData();
            TransactionScrollViewData.TransactionItemData[] arrayCfg = new TransactionScrollViewData.TransactionItemData[iOneSize];
            for (int j = i; j < iCount && j < i + iOneSize; j++)
            {
                arrayCfg[j - i] = new TransactionScrollViewData.TransactionItemData();
                arrayCfg[j - i].mItem = listCfg[j];
                arrayCfg[j - i].mIsSelect = false;
            }
            mTransactionData.SetData(arrayCfg);
            mList.Add(mTransactionData);
            // Together with the loop's i++, this steps one full row at a time. For
            // example, 13 items make rows starting at 0, 6 and 12, and the last row has one item.
            i = i + iOneSize - 1;
        }
        // 0 when there are more than five rows, which makes the padding loop below skip.
        int minRowCount = mList.Count <= 5 ? 5 : 0;
        for (int j = mList.Count; j < minRowCount; j++)
        {
            TransactionScrollViewData mTransactionData = new TransactionScrollViewData();
            TransactionScrollViewData.TransactionItemData[] arrayCfg = new TransactionScrollViewData.TransactionItemData[iOneSize];
            mTransactionData.SetData(arrayCfg);
            mList.Add(mTransactionData);
        }
        LoopView.SetItemMinNum(5);
        if (isInit)
        {
            LoopView.Init(mList, OnScrollViewItemInit, 0);
        }
        else
        {
            // Copies selection into the new rows: for each selected entry in the current rows,
            // Find stops at the first new row where SetSelectInfo matches the goods id.
            LoopView.UpdateData(delegate(LoopScrollViewItemData _data)
            {
                TransactionScrollViewData mTransactionData = _data as TransactionScrollViewData;
                TransactionScrollViewData.TransactionItemData[] arrayItem = mTransactionData.GetData();
                iCount = arrayItem.Length;
                for (int j = 0; j < iCount; j += 1)
                {
                    if (arrayItem[j] == null || !arrayItem[j].mIsSelect || arrayItem[j].mItem == null)
                    {
                        continue;
                    }
                    mList.Find(e =>
                    {
                        TransactionScrollViewData transactionData = e as TransactionScrollViewData;
                        return transactionData.SetSelectInfo(arrayItem[j].mItem, true);
                    });
                }
                return -1;
            }, true, null);
            // 如果选项个数不变就刷新数据，否则重新初始化列表
            if (LoopView.GetItemMaxCount() == mList.Count)
            {
                LoopView.UpdateData(delegate(LoopScrollViewItemData _data)
                {
                    TransactionScrollViewData mTransactionData = _data as TransactionScrollViewData;
                    TransactionScrollViewData mCacheTransactionData = mList[0] as TransactionScrollViewData;
                    mTransactionData.SetData(mCacheTransactionData.GetData());
                    mList.RemoveAt(0);
                    return 0;
                }, true, null);
            }
            else
            {
                LoopView.Init(mList, OnScrollViewItemInit, 0);
            }
        }
    }

    private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        //设置Item的数据
        TransactionScrollViewData mTransactionData = _data as TransactionScrollViewData;
        TransactionScrollView mTransactionLoopItem = item.mWidget.GetComponent<TransactionScrollView>(); ;
        mTransactionLoopItem.SetData(mTransactionData.GetData());
        for (int i = 0; i < mTransactionLoopItem.mListSlotItem.Count; i++)
        {
            // Only slots that hold an item get the click handler; empty padding slots stay
            // unclickable.
            if (mTransactionLoopItem.mListSlotItem[i].Item.slotitem != null)
            {
                mTransactionLoopItem.mListSlotItem[i].OnClickCommonItemSlot += OnClickItem;
            }
        }
    }
    #endregion
}
