/*
 * Shows the dungeon point shop as a paged list of MallShopItem rows with a refresh button, using
 * MallManager's dungeon shop queries rather than a mall type id. UpdatePanelInfo resets the panel
 * and rebuilds from the first page via OnUpdatePanelInfo. That method fills the scroll view in
 * CommonMallUpdate, then sets up the page nav, whose callback sets the arrows in UpdateNavButton.
 * The arrow handlers change mallPageNav.CurrentPage and rebuild that page, so the nav's page
 * number is shared between clicks and rebuilds.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class DungeonPointShopView : Panel
{
    public PoolViewItem pageScrollView;
    public MallPageNav mallPageNav;
    public ClonePrefab currencyCP;
    public UIButton left;
    public UIButton right;
    public UIButton btnRefresh;
    public UILabel txtCost;
    public Transform panelTransform;
    public UILabel emptyLabel;
    private int itemCount;
    private Dictionary<int, int> buttonDict;
    private Dictionary<int, int> buttonIndexDict;
    private Dictionary<int, Action<int, Action<int> >> updatePanelActionDict;
    private Dictionary<int, Action> changePanelActionDict;

    private CurrencyOption currencyView
    {
        get
        {
            return this.currencyCP.GetObject<CurrencyOption>();
        }
    }

    protected override void _Init()
    {
        // Asks MallManager for the dungeon shop data; the arrows are not hidden here and keep
        // their prefab state until UpdateNavButton runs.
        ManagerTemplate<MallManager>.instance.GetDungeonShopInfo();
        this.UpdateCurrency();
        this.UpdateRefreshInfo();
        Pool.GetComponent<UIEventListener>(this.left).onClick = e =>
        {
            this.mallPageNav.CurrentPage--;
            this.OnUpdatePanelInfo(mallPageNav.CurrentPage);
        };
        Pool.GetComponent<UIEventListener>(this.right).onClick = e =>
        {
            this.mallPageNav.CurrentPage++;
            this.OnUpdatePanelInfo(mallPageNav.CurrentPage);
        };
        Pool.GetComponent<UIEventListener>(this.btnRefresh).onClick = e =>
        {
            // Refreshes through MallManager when the player's balance in the refresh currency
            // covers the price; otherwise it opens the charge panel with this panel's prefab path.
            int refreshCost = ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCost();
            if (refreshCost <= ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCostType()))
            {
                ManagerTemplate<MallManager>.instance.RefreshDungeonShopInfo();
            }
            else
            {
                CloseParam closeParam = new CloseParam();
                closeParam.name = "UI/Prefab/Arena/DungeonPointShopPanel";
                JumpChargePanel.Show(closeParam);
            }
        };
    }

    private void OnEnable()
    {
        this.UpdateCurrency();
        this.UpdateRefreshInfo();
        // Calls UpdateCurrency by name every ONE_DIC seconds after an initial ONE_DIC delay; each
        // enable schedules another repeat.
        base.InvokeRepeating("UpdateCurrency", MallConstants.ONE_DIC, MallConstants.ONE_DIC);
    }

    private void UpdateRefreshInfo()
    {
        // Picks one of three states. A zero cost shows the free text with the button on.
        // Otherwise, zero remaining refreshes disables the button with a red notice. Otherwise,
        // the cost is shown, red when the player's balance is below it, followed by the cost
        // currency name looked up as its type plus "_origin".
        int refreshCost = ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCost();
        if (refreshCost == 0)
        {
            this.txtCost.text = "[00ff00]本次刷新免费";
            this.btnRefresh.isEnabled = true;
        }
        else
        {
            int refreshCount = ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCount();
            if (refreshCount == 0)
            {
                this.btnRefresh.isEnabled = false;
                this.txtCost.text = "[ff0000]今日刷新次数已用完";
            }
            else
            {
                string costColor = "[00ff00]";
                if (refreshCost > ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCostType()))
                {
                    costColor = "[ff0000]";
                }
                this.txtCost.text = costColor + "本次刷新花费: " + ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCost().ToString() + OTManager.Get(ManagerTemplate<MallManager>.instance.GetDungeonShopRefreshCostType() + "_origin");
                this.btnRefresh.isEnabled = true;
            }
        }
    }

    private void CommonMallUpdate(int page, Action<int> onComplete)
    {
        this.UpdateCurrency();
        this.UpdateRefreshInfo();
        // FAKE_PAGES marks a first build and becomes REALLY_PAGES, so later steps get a real page
        // number.
        if (page == MallConstants.FAKE_PAGES)
        {
            page = MallConstants.REALLY_PAGES;
        }
        this.pageScrollView.Init();
        List<ProbabilityShopInfo> dungeonShopItemListInfo = ManagerTemplate<MallManager>.instance.GetDungeonShopItemListInfo();
        // Saved so the nav's page count uses the full list, not just this page.
        this.itemCount = dungeonShopItemListInfo.Count;
        List<ProbabilityShopInfo> pageData = ManagerTemplate<MallManager>.instance.GetPageData<ProbabilityShopInfo>(page, dungeonShopItemListInfo);
        pageData.ForEach(delegate (ProbabilityShopInfo e)
        {
            MallShopItem mallShopItem = this.pageScrollView.Add<MallShopItem>();
            mallShopItem.SetDungeonMallInfo(e, MallConstants.ITEM_ROW_COUNT);
        });
        this.pageScrollView.Reposition(false);
        if (onComplete != null)
        {
            onComplete(page);
        }
    }

    private void OnUpdatePanelInfo(int page, bool isFirst = false)
    {
        // Hides the empty notice and disables both arrows while rebuilding; UpdateNavButton later
        // sets them from the new page.
        this.emptyLabel.gameObject.SetActive(false);
        this.left.isEnabled = false;
        this.right.isEnabled = false;
        page = (isFirst ? MallConstants.FAKE_PAGES : page);
        this.CommonMallUpdate(page, delegate (int currentPage)
        {
            this.mallPageNav.Init(currentPage, ManagerTemplate<MallManager>.instance.GetPageCount(this.itemCount), MallConstants.REALLY_PAGES, delegate
            {
                this.UpdateNavButton();
            });
            // The empty notice shows only when the rebuilt page holds no items.
            this.emptyLabel.gameObject.SetActive(this.pageScrollView.ItemCount == MallConstants.ZERO_DIC);
            this.pageScrollView.ForEach<MallShopItem>(delegate (MallShopItem f)
            {
                f.Active();
            });
        });
    }

    private void UpdateNavButton()
    {
        // MaxPage equal to the starting page REALLY_PAGES means one page, so the arrows and nav
        // are hidden.
        if (this.mallPageNav.MaxPage == MallConstants.REALLY_PAGES)
        {
            this.left.gameObject.SetActive(false);
            this.right.gameObject.SetActive(false);
            this.mallPageNav.gameObject.SetActive(false);
            return;
        }
        this.left.gameObject.SetActive(true);
        this.right.gameObject.SetActive(true);
        this.mallPageNav.gameObject.SetActive(true);
        // Left works past the starting page; right works while CurrentPage is at most MaxPage -
        // REALLY_PAGES.
        this.left.isEnabled = (this.mallPageNav.CurrentPage > MallConstants.REALLY_PAGES);
        this.right.isEnabled = (this.mallPageNav.CurrentPage <= this.mallPageNav.MaxPage - MallConstants.REALLY_PAGES);
    }

    internal void UpdateCurrency()
    {
        NetProtocol.PlayerAllInfo me = PlayerManager.me;
    }

    private void MallChangePanel()
    {
        this.left.gameObject.SetActive(true);
        this.right.gameObject.SetActive(true);
        this.mallPageNav.gameObject.SetActive(true);
        // Resets the list container to its local origin before rebuilding from the first page.
        this.panelTransform.localPosition = new UnityEngine.Vector3(MallConstants.ZERO_DIC, MallConstants.ZERO_DIC, MallConstants.ZERO_DIC);
        this.OnUpdatePanelInfo(MallConstants.REALLY_PAGES, true);
    }

    internal void UpdatePanelInfo()
    {
        this.MallChangePanel();
    }
}
