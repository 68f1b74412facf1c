/*
 * Runs the backpack window. On each enable it refreshes money, rebuilds the 24-slot storage grid,
 * shows the used/max cell count and sends BACKPACK_IS_READY; the grid's build callback then fills
 * the pages with the player's items, sorted by location. Button handlers switch the shared
 * RoleComPanel between role view, quick shop and NPC quick shop, send sort and cell-purchase
 * requests through the PureMVC facade, and open recharge or VIP panels. Buying a cell takes two
 * steps: OnClickbtnAddCellPlace picks the price and currency and stores them in Buginfo/Bugtype,
 * then OnClickbtnBuyCell checks that stored price before sending the request.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using Config;

public class BackPackPanel : UIViewBase {

    public UIButton btnClose;
    
    public UIButton btnCloseQuickShop;

    public UIButton btnQuickShop;
    public UIButton btnExitQShop;
    public UIButton btnSort;
    public UIButton btnVipStorage;

    public UILabel txtStorageUsage;

    public UILabel btnSortLabel;

    public MoneyInfo moneyInfo;

    public UIScrollView storagePanel;

    public FakeStorage fakestorage;
    public BackpackStorage bStorage;
    public GameObject tipsPlace;
    public PageController nPageController;

    public UIButton btnAddCellPlace;
    public GameObject AddCellPlace;
    public GameObject BuyOper;
    public GameObject UplvOper;
    public UIButton btnCloseAddCellPlace;
    public UIButton btnBuyCell;
    public UIButton btnCharge;
    public UIButton btnUPVIP;
    public UILabel txtAddCellHint;

    /// <summary>
    /// Price and currency chosen for the next cell by OnClickbtnAddCellPlace. OnClickbtnBuyCell
    /// reads them, so the buy dialog must have been opened first.
    /// </summary>
    int Buginfo;
    string Bugtype;

    /// <summary>
    /// Seconds left on the sort button's cooldown, counted down once per second by RunCDTimes.
    /// </summary>
    int cdSeconds = 0;
    bool isReposition = false;

    void Start()
    {
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        UIEventListener.Get(btnSort).onClick = OnClickbtnSort;

        UIEventListener.Get(btnQuickShop).onClick = OnClickbtnQuickShop;
        UIEventListener.Get(btnExitQShop).onClick = OnClickbtnExitQuickShop;

        // The add-cell button opens the recharge panel; the buy-cell dialog is reached from the
        // fake locked slots through ClickAddNewMode.
        UIEventListener.Get(btnAddCellPlace).onClick = OnClickbtnCharge;
        UIEventListener.Get(btnCloseAddCellPlace).onClick = OnClickbtnCloseAddCellPlace;
        UIEventListener.Get(btnBuyCell).onClick = OnClickbtnBuyCell;
        UIEventListener.Get(btnCharge).onClick = OnClickbtnCharge;
        UIEventListener.Get(btnUPVIP).onClick = OnClickbtnUPVIP;
        UIEventListener.Get(btnVipStorage).onClick = OnClickbtnVipStorage;

        // The grid's pages are filled only from this callback, after Build has created the slots.
        bStorage.OnBuildFinish = OnBStorageBuildFinish;
		
		// Swipes on the scroll view become page flips in DragBackPack.
		storagePanel.onDragFinished_St=DragBackPack;
    }
    /// <summary>
    /// Handler given to every fake slot after a build, so clicking a locked slot opens the buy-cell
    /// dialog.
    /// </summary>
    private void ClickAddNewMode()
    {
        OnClickbtnAddCellPlace(null);
    }

    /// <summary>
    /// m is the drag amount reported when a drag ends; only drags larger than 0.27 in either
    /// direction flip a page, and the scroll view then snaps back. For example, m = -0.4 calls
    /// DelegatePage(true), m = 0.5 calls DelegatePage(false) and m = 0.1 does nothing.
    /// </summary>
    void DragBackPack(float m)
    {
        if(Math.Abs(m)>0.27f)
        {
            bool _type;
            if(m<0)
            {
                _type=true;
            }
            else
            {
                _type=false;
            }
            nPageController.DelegatePage(_type);
            storagePanel.ResetPosition();
        }

    }

    void OnEnable()
    {
        UpdateGO();
    }

    void OnBStorageBuildFinish(GameObject go)
    {
        // This is the ItemManager's own list, so the sort reorders it for every other reader too.
        List<InvGameItem> _items = ItemManager.instance.BackpackList;
        _items.Sort(new ItemManager.SortItemByLoc());
        bStorage.UpdateStoragePage(_items);
        foreach (FakeSlot _it in fakestorage._slotlist)
        {
            _it.ClickFakeBt = ClickAddNewMode;
        }
    }

    void OnClickbtnCloseAddCellPlace(GameObject go)
    {
        AddCellPlace.SetActive(false);
    }
    void OnClickbtnAddCellPlace(GameObject go)
    {
        // Nothing happens once vip_cell has reached VipManager.VIP_MAX_LV.
        if (ItemManager.backpackInfo.vip_cell < VipManager.VIP_MAX_LV)
        {
            int maxPlace = ItemManager.backpackInfo.vip_cell + 1;
            // A cell level can be bought only when the player's vip exceeds the current vip_cell;
            // otherwise, or when vip is 98, the player is sent to the VIP panel with the needed
            // level maxPlace in the hint.
            if (PlayerManager.me.vip <= ItemManager.backpackInfo.vip_cell || PlayerManager.me.vip == 98)
            {
                string ot = OTManager.instance.GetOT("BACKPACK_BUY_CELL_HINT1", new string[] { "[ff0000]" + maxPlace.ToString() });
                JumpVIPPanel.Show(ot, null);
            }
            else if (PlayerManager.me.vip > ItemManager.backpackInfo.vip_cell && PlayerManager.me.vip != 98)
            {
                AddCellPlace.SetActive(true);
                UplvOper.SetActive(false);
                BuyOper.SetActive(true);
                Cellbuycfg cellCfg = ItemManager.instance.GetCellbuyCfg(ItemManager.backpackInfo.vip_cell + 1);
                string cellnum = cellCfg.buyNum.ToString();
                int cost = 0;
                string costtype = string.Empty;
                // Both prices come from the config row for the next cell level, which lists a
                // bind-gold price and a gold price.
                int g1gold = cellCfg.buyGold.Find(cl => cl.type == ConfigGroup.PLAYER_CURRENCY_BIND_GOLD).num;
                int gold = cellCfg.buyGold.Find(cl => cl.type == ConfigGroup.PLAYER_CURRENCY_GOLD).num;
                cost = g1gold;
                costtype = ConfigGroup.PLAYER_CURRENCY_BIND_GOLD;
                // Bind gold is the default currency; gold is used only when bind gold falls short
                // and gold covers its own price. With a bind-gold price of 50, a gold price of 20,
                // bind_gold 30 and gold 25, the cost becomes 20 gold; with gold 10 it stays 50
                // bind gold, even though neither is enough.
                if (PlayerManager.me.bind_gold < g1gold && PlayerManager.me.gold >= gold)
                {
                    cost = gold;
                    costtype = ConfigGroup.PLAYER_CURRENCY_GOLD;
                }
                string ot = string.Empty;
                Buginfo = cost;
                Bugtype = costtype;
                // The price gets one colour tag when affordable and another when not; the dialog
                // is already open either way.
                if (PlayerManager.instance.GetPlayerMoney(costtype) >= cost)
                {
                    ot = OTManager.instance.GetOT(costtype, new string[] { "[44fd6c]" + cost.ToString() });
                }
                else
                {
                    ot = OTManager.instance.GetOT(costtype, new string[] { "[ff0000]" + cost.ToString() });
                }
                txtAddCellHint.text = OTManager.instance.GetOT("BACKPACK_BUY_CELL_HINT2", new string[] { "[44fd6c]" + cellnum + "[-]", ot });
            }
        }
    }

    /// <summary>
    /// Uses the price and currency stored by OnClickbtnAddCellPlace. If the player cannot pay, the
    /// dialog closes and the charge panel opens with a return parameter naming RoleComPanel.
    /// </summary>
    void OnClickbtnBuyCell(GameObject go)
    {
        if (PlayerManager.instance.GetPlayerMoney(Bugtype) < Buginfo)
        {
            AddCellPlace.SetActive(false);
            CloseParam param = new CloseParam();
            param.name = "UI/Prefab/BackPack/RoleComPanel";
            param.funEx = "4";
            JumpChargePanel.Show(param);
            
        }
        else
        {
            GoodsBuyCellReq vo1 = new GoodsBuyCellReq();
            // Requests the next cell level; the reply is handled by BackPackCommand, not here.
            vo1.vip_cell = (byte)(ItemManager.backpackInfo.vip_cell + 1);
            Facade.Instance.SendNotification(BackPackCommand.NAME, vo1, "BACKPACK_BUY_CELL");
            AddCellPlace.SetActive(false);
        }
    }

    /// <summary>
    /// Opens recharge with the same RoleComPanel return parameters used when a cell purchase cannot
    /// be paid.
    /// </summary>
    void OnClickbtnCharge(GameObject go)
    {
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/BackPack/RoleComPanel";
        param.funEx = "4";
        UIManager.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, param);
    }

    void OnClickbtnUPVIP(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Vip/VipPanel", true);
    }

    public void GoToVipStorage()
    {
        OnClickbtnVipStorage(null);
    }

    /// <summary>
    /// If the NPC quick shop is showing, RoleComPanel goes back to its role view; otherwise the
    /// quick shop and role view are hidden and the NPC quick shop is shown. Nothing happens when
    /// RoleComPanel is not open.
    /// </summary>
    void OnClickbtnVipStorage(GameObject go)
    {
        RoleComPanel roleComPanel = UIManager.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (roleComPanel)
        {
            if (roleComPanel.nNpcQuickShopClone.gameObject.activeInHierarchy)
            {
                roleComPanel.nNpcQuickShopClone.SetActive(false);
                roleComPanel.nRoleViewClone.SetActive(true);
            }
            else
            {
                roleComPanel.nQuickShopClone.SetActive(false);
                roleComPanel.nRoleViewClone.SetActive(false);
                roleComPanel.nNpcQuickShopClone.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sends the sort request and starts an 11-second cooldown on the sort button.
    /// </summary>
    private void OnClickbtnSort(GameObject go)
    {
        ItemManager.instance.isClickReStorage = true;
        Facade.Instance.SendNotification(BackPackCommand.NAME, new GoodsSortReq { location = 4 }, "ARRANGE_BACKPACK");

        isReposition = true;
        InvokeRepeating("RunCDTimes", 0, 1.0f);
        cdSeconds = 11;
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. While cdSeconds counts down the button stays
    /// disabled and shows the seconds left. Starting from 11, the label shows 10 down to 0; the
    /// tick after that re-enables the button, restores its text and falls through to CancelInvoke.
    /// </summary>
    void RunCDTimes()
    {
        if (isReposition)
        {
            btnSort.isEnabled = false;
            if (cdSeconds > 0)
            {
                cdSeconds--;
                btnSortLabel.text = cdSeconds + "秒";
                return;
            }
            btnSort.isEnabled = true;
            btnSortLabel.text = "整理";
        }
        // CancelInvoke with no name stops every Invoke pending on this component, not only
        // RunCDTimes.
        CancelInvoke();
    }

    System.Collections.IEnumerator ReactiveSortFunction()
    {
        yield return new WaitForSeconds(10);
    }

    /// <summary>
    /// Closes any NPC shop, then restores RoleComPanel to its role view; when RoleComPanel is not
    /// open, a standalone QuickShopPanel is closed instead.
    /// </summary>
    void OnClickbtnExitQuickShop(GameObject go)
    {
        if (UIManager.instance.isPanelShow("UI/Prefab/Npc/ShopPanel"))
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Npc/ShopPanel", true);
        }
        RoleComPanel roleComPanel = UIManager.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (roleComPanel)
        {
            roleComPanel.nRoleViewClone.SetActive(true);
            roleComPanel.nQuickShopClone.SetActive(false);
            roleComPanel.nNpcQuickShopClone.SetActive(false);
        }
        else if (UIManager.instance.isPanelShow("UI/Prefab/BackPack/QuickShopPanel"))
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/BackPack/QuickShopPanel", true);
        }
    }

    /// <summary>
    /// Closes any NPC shop, then shows the quick shop inside RoleComPanel if that panel exists.
    /// Otherwise it opens a standalone QuickShopPanel, or, when the warehouse panel is showing,
    /// closes the warehouse instead.
    /// </summary>
    void OnClickbtnQuickShop(GameObject go)
    {
        if (UIManager.instance.isPanelShow("UI/Prefab/Npc/ShopPanel"))
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Npc/ShopPanel", true);
        }
        RoleComPanel roleComPanel = UIManager.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (roleComPanel)
        {
            roleComPanel.nRoleViewClone.SetActive(false);
            roleComPanel.nNpcQuickShopClone.SetActive(false);
            roleComPanel.nQuickShopClone.SetActive(true);
        }
        else if (!UIManager.instance.isPanelShow("UI/Prefab/Warehourse/WareHousePanel"))
        {
            UIManager.instance.ShowUIPanel("UI/Prefab/BackPack/QuickShopPanel", false);
        }
        else
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Warehourse/WareHousePanel", true);
        }
    }

    /// <summary>
    /// In trade mode the add-cell and quick-shop buttons are disabled and the quick-shop button is
    /// replaced by the exit button. UpdateGO sets non-trade mode again on every enable.
    /// </summary>
    public void SetBackpackExtendFunc(bool intrade)
    {
        btnAddCellPlace.isEnabled = !intrade;
        btnQuickShop.isEnabled = !intrade;
        btnExitQShop.gameObject.SetActive(intrade);
        btnQuickShop.gameObject.SetActive(!intrade);
    }

    /// <summary>
    /// Hiding the backpack also closes the shop panels it may have opened and hides the buy-cell
    /// dialog.
    /// </summary>
    protected void OnDisable()
    {
        if (UIManager.instance.isPanelShow("UI/Prefab/Npc/ShopPanel"))
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Npc/ShopPanel", true);
        }
        if (UIManager.instance.isPanelShow("UI/Prefab/BackPack/QuickShopPanel"))
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/BackPack/QuickShopPanel", true);
        }
        if (AddCellPlace != null)
        {
            AddCellPlace.SetActive(false);
        }

    }
    public void UpdateMoneyInfo(PlayerAllInfo playerdata)
    {
        moneyInfo.UpdateMoneyInfo(playerdata);
    }

    /// <summary>
    /// The close button does nothing while the trade panel is showing; otherwise closing happens
    /// 0.1 seconds later in _close.
    /// </summary>
    void OnClickClose(GameObject go)
    {
        if (!UIManager.instance.isPanelShow("UI/Prefab/Trade/TradePanel"))
        {
            Invoke("_close", 0.1f);
        }
    }
    void _close()
    {
        // Closing goes through the BACKPACK_SHOW_PANEL notification rather than disabling this
        // object directly, and any open warehouse is closed with it.
        Facade.Instance.SendNotification("BACKPACK_SHOW_PANEL");
        if (UIManager.instance.isPanelShow("UI/Prefab/Warehourse/WareHousePanel"))
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Warehourse/WareHousePanel", true);
        }
    }
    /// <summary>
    /// Runs on every enable, so money, slots and the usage label are rebuilt each time the backpack
    /// opens.
    /// </summary>
    void UpdateGO()
    {
        UpdateMoneyInfo(PlayerManager.me);
        // Builds 24 slots; items are placed by OnBStorageBuildFinish once the build reports back.
        bStorage.Build(24);
        txtStorageUsage.text = ItemManager.backpackInfo.use_cell.ToString() + "/" + ItemManager.backpackInfo.max_cell.ToString();
        SetBackpackExtendFunc(false);
        // Sent last, after the grid build has started and the labels are set.
        EventManager.instance.DispatchEvent(EventManager.instance, "BACKPACK_IS_READY");
    }
}
