/*
 * Drives the sell page: a paged grid of the player's unbound items from gem storage and the
 * backpack, and a list of the player's own auction listings. UpdateData is the entry point for
 * both refreshes, chosen by the UpdateType in args[0]. The storage refresh stores the filtered
 * list in mItemList, works out maxpage and currentPage, shows that page and rebuilds the page
 * toggles. Rows and toggles are cloned from templates under the template's parent and kept for
 * reuse, never destroyed. Paging comes from drags on storagePanel, and the reposition button
 * starts a once-a-second countdown through InvokeRepeating.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using System;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SellConfigView : UIViewBase,IViewDataUpdate
{
    public UIGrid gridAuctionList;
    public GameObject pageTogTemplate;
    public GameObject auctionItemTemplate;
    public UIGrid gridTogList;

    public UIButton btnReposition;
    public UILabel repositionLabel;

    public UIItemStorage storage;

    public UIToggle togCancelStorage;
    /// <summary>
    /// Page count from the last storage refresh; next-page navigation stops at it.
    /// </summary>
    int maxpage = 0;

    bool isReposition = false;

    public UIScrollView storagePanel;

    int cdSeconds = 0;

    List<AuctionItemView> auctionItemList = new List<AuctionItemView>();
    int currentPage = 1;
    int pageLength = 30;
    List<InvGameItem> mItemList = new List<InvGameItem>();
    List<UIToggle> pageTogItemList = new List<UIToggle>();



    //1 是调整后的回调会更新数据
    public enum UpdateType
    {
        UpdataStorage = 0,
        UpdateAuctionList
    }
    /// <summary>
    /// args[0] must be an UpdateType; for UpdateAuctionList, args[1] must be the
    /// List&lt;AuctionItemInfo&gt; to show, or the cast throws.
    /// </summary>
    public bool UpdateData(params object[] args)
    {
        UpdateType type = (UpdateType)args[0];
      
        if (type == UpdateType.UpdataStorage)
        {
            List<InvGameItem> tempitemList = new List<InvGameItem>();
            foreach (InvGameItem invGameItem in ManagerTemplate<ItemManager>.instance.GemStorageList)
            {
                tempitemList.Add(invGameItem);
            }
            foreach (InvGameItem invGameItem in ManagerTemplate<ItemManager>.instance.BackpackList)
            {
                tempitemList.Add(invGameItem);
            }

            // Only unbound items are listed; gem storage items are added first, so they lead the
            // paging order.
            List<InvGameItem> itemlist = tempitemList.FindAll(e => e.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_UNBIND);

            UpdateStoragePage(itemlist);
        }
        else if (type == UpdateType.UpdateAuctionList)
        {
            UpdateAcutionItemList((List<AuctionItemInfo>)args[1]);

            //自动整理的时候需要做点东西
            DelayUpdateStorage();
        }
        return true;
    }

    void DelayUpdateStorage() {
        // Sends a sort request for location 4 through the back-pack command, then rebuilds the
        // storage pages at once from the item manager's current lists.
        Facade.Instance.SendNotification(BackPackCommand.NAME, new GoodsSortReq { location = 4 }, "ARRANGE_BACKPACK");

        UpdateData(UpdateType.UpdataStorage);
    }

    void UpdateAcutionItemList(List<AuctionItemInfo> auctionSelfInfoList)
    {
        // The first call creates ten placeholder rows, so the list shows at least ten slots even
        // with fewer listings.
        if (auctionItemList.Count == 0)
        {
            for (int j = 0; j < 10; j++)
            {
                GameObject temp = NGUITools.AddChild(auctionItemTemplate.gameObject.transform.parent.gameObject, auctionItemTemplate);
                auctionItemList.Add(temp.GetComponent<AuctionItemView>());
                auctionItemList[j].gameObject.SetActive(true);
                auctionItemList[j].SetData(null);
            }
        }


        // Every row is cleared before filling; with 3 listings, rows 0–2 get data and rows 3–9
        // stay visible showing the empty placeholder.
        foreach (AuctionItemView itemView in auctionItemList)
        {
            itemView.gameObject.SetActive(true);
            itemView.SetData();
        }

        for (int i = 0; i < auctionSelfInfoList.Count; i++)
        {
            if (auctionItemList.Count <= i)
            {
                GameObject temp = NGUITools.AddChild(auctionItemTemplate.gameObject.transform.parent.gameObject, auctionItemTemplate);
                auctionItemList.Add(temp.GetComponent<AuctionItemView>());
            }

            auctionItemList[i].gameObject.SetActive(true);
            auctionItemList[i].SetData(auctionSelfInfoList[i]);
        }
        //grid重置
        gridAuctionList.Reposition();
    }


    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnReposition).onClick = OnClickBtnReposition;

        UpdateData(UpdateType.UpdataStorage);
        // The cached sellinfolist is drawn at once; OnEnable separately asks the server for a
        // fresh list.
        UpdateAcutionItemList(ManagerTemplate<AuctionManager>.instance.sellinfolist);


        storagePanel.onDragFinished_St = DragBackPack;
    }

    void OnEnable() {
       // The server request runs 0.2 seconds after enabling, through Invoke by method name.
       Invoke("GetSelfAuctionItemList",0.2f);
    }
    void GetSelfAuctionItemList() {
        ManagerTemplate<AuctionManager>.instance.GetSelfAuctionItemList();
    }

    private void OnClickBtnReposition(GameObject go)
    {
        ManagerTemplate<ItemManager>.instance.isClickReStorage = true;

        UpdateData(UpdateType.UpdataStorage);

        isReposition = true;

        // The first tick is queued rather than run here, so cdSeconds is already 11 when it runs.
        // The label then shows 10 down to 0, one per second, and the tick after that re-enables
        // the button.
        InvokeRepeating("RunCDTimes", 0, 1);

        cdSeconds = 11;
    }

    private void RunCDTimes()
    {
        if (isReposition)
        {
            btnReposition.isEnabled = false;
            if (cdSeconds > 0)
            {
                cdSeconds--;
                repositionLabel.text = cdSeconds + "秒";
                return;
            }
            else
            {
                btnReposition.isEnabled = true;
                repositionLabel.text = "整理";
            }
        }
        // CancelInvoke with no arguments stops every pending Invoke on this component, including a
        // queued GetSelfAuctionItemList call.
        CancelInvoke();
    }

    void DragBackPack(float m)
    {
        // Drags of 0.2 or less either way are ignored; a negative value goes to the next page, a
        // positive one to the previous.
        if (Math.Abs(m) > 0.2)
        {
            if (m < 0)
            {
                OnClickbtnNextPage(null);
            }
            else
            {
                OnClickbtnLastPage(null);
            }
            storagePanel.ResetPosition();
        }
    }


    public void UpdateStoragePage(List<InvGameItem> itemlist)
    {
        mItemList = itemlist;
        int num = mItemList.Count;
        // currentPage is kept as it is unless the item list shrinks past it; then it moves back
        // to the new maxpage.
        maxpage = SimpleCalculator.CalMaxPage(num, pageLength);
        // Math.Max keeps currentPage at 1 when maxpage is 0 or less.
        if (currentPage > maxpage) currentPage = Math.Max(maxpage, 1);

        ShowStoragePage(currentPage);

        // Toggles are rebuilt after the page is shown, so on the first refresh ShowStoragePage
        // finds no toggle to select yet.
        InitPageTogList(maxpage);
    }

    private void ShowStoragePage(int page)
    {
        //当前页，需要显示的数量，用来标记选中状态
        int currentNum = SimpleCalculator.WorkOutPageDataNum(page, pageLength, mItemList.Count);

        List<InvGameItem> showList = mItemList.GetRange((page - 1) * pageLength, currentNum);

        List<InvGameItem> setItemList = new List<InvGameItem>();
        int index = 1;
        foreach (InvGameItem item in showList)
        {
            // Each shown item is a new InvGameItem whose location is its 1-based position on this
            // page, so slots follow the page rather than the full list.
            InvGameItem cpItem = new InvGameItem(item.miteminfo);
            cpItem.location = (short)index;
            index += 1;
            setItemList.Add(cpItem);
        }

        togCancelStorage.value = true;

        this.storage.Build(currentNum);
        this.storage.Fill(setItemList,CommonItemSlot.ShowLevelType.strength,false);
        this.storage.ResetScrollView();

        //当前页面选中的状态
        if (pageTogItemList.Count > page - 1)
        {
            pageTogItemList[page - 1].value = true;
        }
    }
    /// <summary>
    /// 初始化翻页toggle列表
    /// </summary>
    private void InitPageTogList(int page)
    {
        //隐藏所有
        foreach (UIToggle tog in pageTogItemList)
        {
            tog.gameObject.SetActive(false);
        }
        //批量创建,反正不会少，也不销毁了
        for (int i = 0; i < page; i++)
        {
            if (pageTogItemList.Count <= i)
            {
                GameObject temp = NGUITools.AddChild(pageTogTemplate.gameObject.transform.parent.gameObject, pageTogTemplate);
                pageTogItemList.Add(temp.GetComponent<UIToggle>());
            }
            pageTogItemList[i].gameObject.SetActive(true);
        }
        this.gridTogList.Reposition();
    }



    //上一页被点击
    void OnClickbtnLastPage(GameObject go)
    {
        if (currentPage <= 1) return;
        currentPage--;
        ShowStoragePage(currentPage);
 
    }
    //下一页被点击
    void OnClickbtnNextPage(GameObject go)
    {
        if (currentPage >= maxpage) return;
        currentPage++;
        ShowStoragePage(currentPage);

    }



}
