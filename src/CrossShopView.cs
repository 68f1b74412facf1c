/*
 * Shows the cross-fight probability shop as a paged list of MallShopItem rows, with a currency
 * readout and a paid refresh button. UpdatePanelInfo or UpdateData resets the panel and rebuilds
 * the first page through OnUpdatePanelInfo. That method fills the scroll view in CommonMallUpdate,
 * then sets up the page nav, whose callback sets the arrows in UpdateNavButton. The arrow handlers
 * change mallPageNav.CurrentPage and rebuild that page, so the nav's page number is the state
 * shared between clicks and rebuilds. Every MallManager query uses the same MallType, and the
 * refresh button either sends a refresh request or opens the charge panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;
using Config;

public class CrossShopView : Panel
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
    private Dictionary<int, Action<int, Action<int>>> updatePanelActionDict;
    private Dictionary<int, Action> changePanelActionDict;
    /// <summary>
    /// Mall type id passed to each MallManager query and, cast to short, to the refresh request.
    /// </summary>
    private int MallType = (int)MallConstants.MallConstantsType.CROSS_FIGHT_SHOP_TYPE;

    /// <summary>
    /// Looks the CurrencyOption up from the cloned prefab on every access rather than caching it.
    /// </summary>
    private CurrencyOption currencyView
    {
        get
        {
            return this.currencyCP.GetObject<CurrencyOption>();
        }
    }

    protected override void _Init()
    {
        // Registers this panel's prefab path under MallType with MallManager, then asks it for
        // this mall type's shop data.
        ManagerTemplate<MallManager>.instance.AddPlaneEx(this.MallType, "UI/Prefab/Dungeons/CrossShopPanel");
        ManagerTemplate<MallManager>.instance.GetProbabilityMallType(this.MallType);
        this.UpdateCurrency();
        this.UpdateRefreshInfo();
        // The arrows stay hidden until UpdateNavButton runs from the page nav callback and knows
        // the page count.
        this.left.gameObject.SetActive(false);
        this.right.gameObject.SetActive(false);
        // Decrements first, so OnUpdatePanelInfo rebuilds the page the nav now points at.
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
            // Compares the refresh price with the player's balance in the currency this shop
            // charges. If the player can afford it, a refresh request is sent; otherwise the
            // charge panel opens with the same prefab path registered in AddPlaneEx.
            int refreshCost = ManagerTemplate<MallManager>.instance.GetProbabilityRefreshCost(this.MallType);
            if (refreshCost <= ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ManagerTemplate<MallManager>.instance.GetProbabilityShopRefreshCostType(this.MallType)))
            {
                ProbabilityShopRefreshReq _data = new ProbabilityShopRefreshReq();
                _data.type = (short)this.MallType;
                ProtocolManager.instance.SendMessage((ushort)C2G.Cmd.CROSS_MATCH_PROBABILITY_SHOP_REFRESH, _data);
            }
            else
            {
                CloseParam closeParam = new CloseParam();
                closeParam.name = "UI/Prefab/Dungeons/CrossShopPanel";
                JumpChargePanel.Show(closeParam);
            }
        };
    }

    private void OnEnable()
    {
        // Starts a new one-second currency loop on every enable; Unity stops a MonoBehaviour's
        // coroutines when its GameObject is deactivated.
        StartCoroutine(playFun());

        this.UpdateCurrency();
        this.UpdateRefreshInfo();
        this.UpdateCurrency();
    }

    IEnumerator playFun()
    {
        // Never exits on its own; it ends only when Unity stops the coroutine.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            this.UpdateCurrency();
        }
    }

    /// <summary>
    /// Ignores the event id and rebuilds from the first page for any event.
    /// </summary>
    public override void UpdateData(int evenId)
    {
        this.UpdatePanelInfo();
    }

    /// <summary>
    /// Picks one of three states. A zero cost shows the free text with the button on. Otherwise,
    /// zero remaining refreshes disables the button with a red notice. Otherwise, it shows the
    /// cost, red when the player's balance in the cost currency is below it, followed by the
    /// currency name looked up as the cost type plus "_origin".
    /// </summary>
    private void UpdateRefreshInfo()
    {
        int refreshCost = ManagerTemplate<MallManager>.instance.GetProbabilityRefreshCost(this.MallType);
        if (refreshCost == 0)
        {
            this.txtCost.text = "[00ff00]本次刷新免费";
            this.btnRefresh.isEnabled = true;
        }
        else
        {
            int refreshCount = ManagerTemplate<MallManager>.instance.GetProbabilityShopRefreshCount(this.MallType);
            if (refreshCount == 0)
            {
                this.btnRefresh.isEnabled = false;
                this.txtCost.text = "[ff0000]今日刷新次数已用完";
            }
            else
            {
                string costColor = "[00ff00]";
                if (refreshCost > ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ManagerTemplate<MallManager>.instance.GetProbabilityShopRefreshCostType(this.MallType)))
                {
                    costColor = "[ff0000]";
                }
                this.txtCost.text = costColor + "本次刷新花费: " + ManagerTemplate<MallManager>.instance.GetProbabilityRefreshCost(this.MallType).ToString() + OTManager.Get(ManagerTemplate<MallManager>.instance.GetProbabilityShopRefreshCostType(this.MallType) + "_origin");
                this.btnRefresh.isEnabled = true;
            }
        }
    }

    private void CommonMallUpdate(int page, Action<int> onComplete)
    {
        this.UpdateCurrency();
        this.UpdateRefreshInfo();
        // FAKE_PAGES marks a first-time build and becomes REALLY_PAGES here, so the callback and
        // page nav receive a real page number.
        if (page == MallConstants.FAKE_PAGES)
        {
            page = MallConstants.REALLY_PAGES;
        }
        // Clears the previous page's items before adding the new ones.
        this.pageScrollView.Init();
        List<ProbabilityShopInfo> probabilityShopItemListInfo = ManagerTemplate<MallManager>.instance.GetProbabilityShopItemListInfo(this.MallType);
        // Stored so the nav callback can compute the page count from the full list, not just this
        // page.
        this.itemCount = probabilityShopItemListInfo.Count;
        List<ProbabilityShopInfo> pageData = ManagerTemplate<MallManager>.instance.GetPageData<ProbabilityShopInfo>(page, probabilityShopItemListInfo);
        pageData.ForEach(delegate (ProbabilityShopInfo e)
        {
            MallShopItem mallShopItem = this.pageScrollView.Add<MallShopItem>();
            // Each entry becomes one pooled MallShopItem filled with its info and ITEM_ROW_COUNT.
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
        // Hides the empty notice and disables both arrows while rebuilding; the nav callback later
        // sets them to match the new page.
        this.emptyLabel.gameObject.SetActive(false);
        this.left.isEnabled = false;
        this.right.isEnabled = false;
        page = (isFirst ? MallConstants.FAKE_PAGES : page);
        this.CommonMallUpdate(page, delegate (int currentPage)
        {
            // The page count comes from the full item count saved in CommonMallUpdate;
            // UpdateNavButton runs from the nav's callback.
            this.mallPageNav.Init(currentPage, ManagerTemplate<MallManager>.instance.GetPageCount(this.itemCount), MallConstants.REALLY_PAGES, delegate
            {
                this.UpdateNavButton();
            });
            // The empty notice shows only when the rebuilt page holds no items, compared against
            // ZERO_DIC.
            this.emptyLabel.gameObject.SetActive(this.pageScrollView.ItemCount == MallConstants.ZERO_DIC);
            this.pageScrollView.ForEach<MallShopItem>(delegate (MallShopItem f)
            {
                f.Active();
            });
        });
    }

    private void UpdateNavButton()
    {
        // MaxPage equal to REALLY_PAGES, the page every build starts from, means there is just one
        // page, so the arrows and nav are hidden.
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
        // Left is usable past the starting page. Right is usable while CurrentPage is at most
        // MaxPage - REALLY_PAGES, so on the last page it turns off whenever REALLY_PAGES is
        // positive.
        this.left.isEnabled = (this.mallPageNav.CurrentPage > MallConstants.REALLY_PAGES);
        this.right.isEnabled = (this.mallPageNav.CurrentPage <= this.mallPageNav.MaxPage - MallConstants.REALLY_PAGES);
    }

    internal void UpdateCurrency()
    {
        PlayerAllInfo me = PlayerManager.me;
        // Shows the player's cross_fight_point under the cross-fight currency type; the param
        // keeps isInvalid true, so the amount is not turned red for being unaffordable.
        this.currencyView.Init(CurrencyParam.Create(ConfigGroup.PLAYER_CURRENCY_CROSS_FIGHT_POINT, me.cross_fight_point), false, false, false);
    }

    private void MallChangePanel()
    {
        this.UpdateCurrency();
        this.left.gameObject.SetActive(true);
        this.right.gameObject.SetActive(true);
        this.mallPageNav.gameObject.SetActive(true);
        // Moves the list container back to its local origin before rebuilding from the first page.
        this.panelTransform.localPosition = new UnityEngine.Vector3(MallConstants.ZERO_DIC, MallConstants.ZERO_DIC, MallConstants.ZERO_DIC);
        // The arrows and nav shown above may be hidden again by UpdateNavButton once the page
        // count is known.
        this.OnUpdatePanelInfo(MallConstants.REALLY_PAGES, true);
    }

    /// <summary>
    /// Entry point for a full rebuild from outside the class.
    /// </summary>
    internal void UpdatePanelInfo()
    {
        this.MallChangePanel();
    }
}
