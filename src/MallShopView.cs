/*
 * Mall window with four tab headers in one toggle group, each mapped to a mall protocol panel
 * number and to a pair of actions. Checking a header stores the header index and panel number,
 * disables the group and runs the tab's change action, which either asks MallCommand for fresh
 * data or loads the tab through its update action. Each update action fills pageScrollView and
 * reports the page it used, and that callback sets up mallPageNav, the empty label and the nav
 * buttons and re-enables the group. UpdatePanelInfo is the outside entry for reloading a panel.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using System;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using System.Collections;
using System.IO;
using PrireLin;
using JsonFx.Json;

public class MallShopView : Panel
{
    public PoolViewItem pageScrollView;
    public MallPageNav mallPageNav;
    public ClonePrefab bindCoinCP;
    public ClonePrefab bindGoldCP;
    public ClonePrefab goldCP;
    public UIButton left;
    public UIButton right;
    public UIButton recharge;
    public UILabel desc;
    public Transform panelTransform;
    public UILabel emptyLabel;
    public List<MallShopHeader> mallShopHeaderList;
    public int CurrentPanel
    {
        get
        {
            return currentPanel;
        }
        private set
        {
            // Every write keeps the old panel in lastPanel; UpdatePanelInfo compares against it to
            // tell a tab change from a reload.
            lastPanel = currentPanel;
            currentPanel = value;
        }
    }
    private int LastPanel
    {
        get
        {
            return lastPanel;
        }
    }
    private int lastPanel = -1;
    //正在显示商品列表的索引页签
    //非常非常重要
    private int CurrentPanelIndex
    {
        get
        {
            return currentPanelIndex;
        }
        set
        {
            currentPanelIndex = value;
        }
    }
    private int currentPanelIndex;
    private int currentPanel;
    //当前显示数量
    private int itemCount;
    //索引页签的key对应商城协议的panel
    private Dictionary<int, int> buttonDict;
    //商城协议的panel索引页签的key
    private Dictionary<int, int> buttonIndexDict;
    /// <summary>
    /// Keyed by header index; each update takes a page, or -1 to let the tab choose its first page,
    /// and calls back with the page it showed.
    /// </summary>
    private Dictionary<int, Action<int, Action<int>>> updatePanelActionDict;
    private Dictionary<int, Action> changePanelActionDict;
    private int toggleGroup;
    private CurrencyOption bindCoin
    {
        get
        {
            return bindCoinCP.GetObject<CurrencyOption>();
        }
    }
    private CurrencyOption bindGold
    {
        get
        {
            return bindGoldCP.GetObject<CurrencyOption>();
        }
    }
    private CurrencyOption gold
    {
        get
        {
            return goldCP.GetObject<CurrencyOption>();
        }
    }
    protected override void _Init()
    {
        InitHeaderConfig();
        // Header 3, which is protocol panel 7, is shown only when player UI 50 is open; _FunPanel
        // applies the same check.
        mallShopHeaderList[buttonIndexDict[7]].gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.isOpenUI(50));
        toggleGroup = mallShopHeaderList[0].group;
        ToggleBase.Register<MallShopHeader>(toggleGroup, e => 
        { 
            // A header's position in the list is its index, so mallShopHeaderList order must match
            // the header indexes used in InitHeaderConfig.
            int index = mallShopHeaderList.FindIndex(f=>f == e.currentCheckedObject);
            CurrentPanelIndex = index;
            CurrentPanel = buttonDict[CurrentPanelIndex];
            OnChangePanel();
        });

        if (GetFunType() == string.Empty)
        {
            // With no function type, header 0 is checked once the coroutine has yielded a frame.
            StartCoroutine(DefaultTrigger());
        }
        UpdateCurrency();
        // The navigator's CurrentPage setter decides the resulting page, and the list is then
        // reloaded for that page.
        Pool.GetComponent<UIEventListener>(left).onClick = e => { mallPageNav.CurrentPage--; OnUpdatePanelInfo(mallPageNav.CurrentPage); };
        Pool.GetComponent<UIEventListener>(right).onClick = e => { mallPageNav.CurrentPage++; OnUpdatePanelInfo(mallPageNav.CurrentPage); };
        Pool.GetComponent<UIEventListener>(recharge).onClick = e => 
        { 
            CloseParam param = new CloseParam();
            param.name = "UI/Prefab/Mall/ShopPanel";
            // The header index travels as text, the same form _FunPanel parses back into a header.
            param.funEx = CurrentPanelIndex.ToString();
            Facade.Instance.SendNotification("recharge_show_panel", param);
        };
    }

    IEnumerator DefaultTrigger()
    {
        yield return 1;
        mallShopHeaderList[0].Trigger();
    }

    private void OnChangePanel()
    {
        // The group stays disabled until an update action's callback in OnUpdatePanelInfo enables
        // it, so headers cannot be switched in the middle of a load.
        ToggleBase.Disable(toggleGroup);
        desc.text = ManagerTemplate<MallManager>.instance.GetMalLDesc(CurrentPanel);
        changePanelActionDict[CurrentPanelIndex].Invoke();

    }

    //初始化几个功能面板对应的字典
    private void InitHeaderConfig()
    {
        // Maps header index to protocol panel; buttonIndexDict below is its inverse, and every
        // header index also needs entries in both action maps, or the lookups throw
        // KeyNotFoundException.
        buttonDict = new Dictionary<int, int>();
        buttonDict[0] = 0;
        buttonDict[1] = 5;
        buttonDict[2] = 6;
        buttonDict[3] = 7;

        buttonIndexDict = new Dictionary<int, int>();
        buttonIndexDict[0] = 0;
        buttonIndexDict[5] = 1;
        buttonIndexDict[6] = 2;
        buttonIndexDict[7] = 3;

        changePanelActionDict = new Dictionary<int, Action>();
        changePanelActionDict[0] = LimitLevelChangePanel;
        changePanelActionDict[1] = MallChangePanel;
        changePanelActionDict[2] = MallChangePanel;
        changePanelActionDict[3] = MythChangePanel;
        updatePanelActionDict = new Dictionary<int, Action<int, Action<int>>>();
        updatePanelActionDict[0] = LimitLevelUpdate;
        updatePanelActionDict[1] = DayDiscountUpdate;
        updatePanelActionDict[2] = LimitTimeUpdate;
        updatePanelActionDict[3] = MythUpdate;
    }

    public override void _FunPanel(string funType)
    {
        // funType is a header index, not a protocol panel; 3 falls back to 0 when UI 50 is closed.
        int type = int.Parse(funType);
        if (type == 3 && !ManagerTemplate<PlayerManager>.instance.isOpenUI(50))
        {
            type = 0;
        }
        mallShopHeaderList[type].Trigger();
    }


    //特价商品
    private void LimitLevelUpdate(int page, Action<int> onComplete)
    {
        pageScrollView.Init();
        List<LevelSaleGoods> resultList = new List<LevelSaleGoods>();
        int lastLevel = -1;
        int pageCount = 0;
        // Goods are grouped by level: each time the level changes, the previous run is padded with
        // shopid -1 placeholders up to a multiple of six. For example, seven goods at level 10
        // then one at level 20: the count wraps at six and is 1 at the change, so five
        // placeholders follow, giving 13 entries.
        ManagerTemplate<MallManager>.instance.GetLevelSaleList().ForEach(e =>
        {
            if (lastLevel == -1)
            {
                lastLevel = e.level;
            }

            if (lastLevel == e.level)
            {
                resultList.Add(e);
                pageCount++;
                if (pageCount >= 6)
                {
                    pageCount = 0;
                }
            }
            else
            {
                while (pageCount < 6 && pageCount > 0)
                {
                    LevelSaleGoods undataItem = new LevelSaleGoods();
                    undataItem.shopid = -1;
                    resultList.Add(undataItem);
                    pageCount++;
                }
                pageCount = 0;
                resultList.Add(e);
                pageCount++;
            }
            lastLevel = e.level;
        });

        // itemCount includes the placeholders, so the page count matches the padded list.
        itemCount = resultList.Count;
        page = FindValidPage(resultList, page);
        resultList = ManagerTemplate<MallManager>.instance.GetPageData(page, resultList);

        resultList.ForEach(e => 
        {
            // Placeholders take a slot in GetPageData's page but add no item.
            if (e.shopid == -1)
            {
                return;
            }
            MallShopItem item = pageScrollView.Add<MallShopItem>();
            item.SetInfo(e, CurrentPanelIndex);
        });
        pageScrollView.Reposition();
        if (onComplete != null)
        {
            onComplete(page);
        }
    }

    private int FindValidPage(List<LevelSaleGoods> resultList, int page)
    {
        // Page -1 means choose: the first page holding a non-placeholder, unbought good at or
        // below the player's level; failing that, the first page with an unbought good above it;
        // failing both, page 1. Pages are scanned until GetPageData returns an empty list. For
        // example, at player level 30, with page 1 all bought, page 2 holding an unbought level 40
        // good and page 3 empty, it returns 2.
        if (page != -1)
        {
            return page;
        }
        int level = PlayerManager.me.lv;
        page = 1;

        List<LevelSaleGoods> list;
        bool flag;
        int no = -1;
        while (true)
        {
            flag = false;
            list = ManagerTemplate<MallManager>.instance.GetPageData(page, resultList);
            if (list.Count == 0)
            {
                if (no != -1)
                {
                    return no;
                }
                return 1;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].shopid == -1)
                {
                    continue;
                }
                if (list[i].is_buy != 0)
                {
                    continue;
                }
                if (list[i].level > level)
                {
                    if (no == -1)
                    {
                        no = page;
                    }
                    continue;
                }
                flag = true;
                break;
            }
            if (flag)
            {
                return page;
            }
            page++;
        }
    }

    private void CommonMallUpdate(int page, Action<int> onComplete)
    {
        if (page == -1)
        {
            page = 1;
        }
        pageScrollView.Init();
        // Data comes from MallManager for the current protocol panel; a requested page past the
        // end falls back to page one's goods.
        MallShoplistResp data = ManagerTemplate<MallManager>.instance.GetData(CurrentPanel);
        itemCount = data.list.Length;
        List<MallShopInfo> list = ManagerTemplate<MallManager>.instance.GetPageData(page, data.list);
        if (list.Count == 0)
        {
            list = ManagerTemplate<MallManager>.instance.GetPageData(1, data.list);
        }
        list.ForEach(e => 
        {
            MallShopItem item = pageScrollView.Add<MallShopItem>();
            item.SetInfo(e, CurrentPanelIndex);
        });
        pageScrollView.Reposition();
        if (onComplete != null)
        {
            onComplete(page);
        }
    }

    private void DayDiscountUpdate(int page, Action<int> onComplete)
    {
        CommonMallUpdate(page, onComplete);
    }

    private void LimitTimeUpdate(int page, Action<int> onComplete)
    {
        CommonMallUpdate(page, onComplete);
    }

    private void MythUpdate(int page, Action<int> onComplete)
    {
        // The myth tab adds no goods here; it only resets the list and reports page 1 or the page
        // it was given.
        if (page == -1)
        {
            page = 1;
        }
        pageScrollView.Init();
        pageScrollView.Reposition();
        if (onComplete != null)
        {
            onComplete(page);
        }
    }
    
    internal void UpdatePanelInfo(int panel)
    {
        // Does nothing unless this panel's header is the checked one.
        if (!mallShopHeaderList[buttonIndexDict[panel]].GetComponent<UIToggle>().value)
        {
            return;
        }
        int page = mallPageNav.CurrentPage;
        int last = LastPanel;
        CurrentPanel = panel;
        CurrentPanelIndex = buttonIndexDict[panel];
        // A panel other than the last one loaded opens on its default page, while the same panel
        // keeps mallPageNav's current page. For example, after the header handler switches from 5
        // to 6, LastPanel is 5, so UpdatePanelInfo(6) loads from the start.
        if (panel != last)
        {

            OnUpdatePanelInfo(1, true);
        }
        else
        {
            OnUpdatePanelInfo(page);
        }

    }
    private void OnUpdatePanelInfo(int page, bool isFirst = false)
    {
        // Marks the current panel as loaded, which later UpdatePanelInfo calls compare against.
        lastPanel = currentPanel;
        emptyLabel.gameObject.SetActive(false);
        // The nav buttons stay off until UpdateNavButton, given to mallPageNav as its page-changed
        // callback, turns them back on.
        left.isEnabled = false;
        right.isEnabled = false;
        // A first load passes -1 so that the update action picks its own starting page.
        page = isFirst ? -1 : page;
        updatePanelActionDict[CurrentPanelIndex](page, (currentPage) =>
        {
            mallPageNav.Init(currentPage, 
                ManagerTemplate<MallManager>.instance.GetPageCount(itemCount),
                1, 
                () => UpdateNavButton());
            emptyLabel.gameObject.SetActive(pageScrollView.ItemCount == 0);
            pageScrollView.ForEach<MallShopItem>(f => f.Active());
            ToggleBase.Enable(toggleGroup);
        });
    }

    private void UpdateNavButton()
    {
        left.isEnabled = mallPageNav.CurrentPage > 1;
        // Right is on while another page follows: on page 2 of 3 it is on, on page 3 of 3 it is
        // off.
        right.isEnabled = mallPageNav.CurrentPage <= mallPageNav.MaxPage - 1;
    }

    internal void UpdateCurrency()
    {
        PlayerAllInfo playerInfo = PlayerManager.me;
        gold.Init(CurrencyParam.Create(ConfigGroup.PLAYER_CURRENCY_GOLD, playerInfo.gold));
    }

    //初始化商品列表
    private void MallChangePanel()
    {
        left.gameObject.SetActive(true);
        right.gameObject.SetActive(true);
        mallPageNav.gameObject.SetActive(true);
        panelTransform.localPosition = new Vector3(0, 0, 0);
        // With stale data a mall_page_info_req goes to MallCommand and the list is not drawn here;
        // otherwise the cached data loads at the default page.
        if (ManagerTemplate<MallManager>.instance.IsDirty(CurrentPanel))
        {
            Facade.Instance.SendNotification(MallCommand.NAME, CurrentPanel, "mall_page_info_req");
        }
        else
        {
            OnUpdatePanelInfo(1, true);
        }
        
    }

    private void LimitLevelChangePanel()
    {
        left.gameObject.SetActive(true);
        right.gameObject.SetActive(true);
        mallPageNav.gameObject.SetActive(true);
        panelTransform.localPosition = new Vector3(0, 0, 0);
        OnUpdatePanelInfo(1, true);
    }

    //初始化商品列表
    private void MythChangePanel()
    {
        left.gameObject.SetActive(false);
        right.gameObject.SetActive(false);
        mallPageNav.gameObject.SetActive(true);
        // The myth tab has no arrows and lowers the list panel by 30 units, while the other tabs
        // reset it to zero.
        panelTransform.localPosition = new Vector3(0, -30, 0);
        OnUpdatePanelInfo(1, true);
    }

    
}
