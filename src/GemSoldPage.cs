/*
 * Collects gems picked for selling, shows them in a storage grid with a running total price, and
 * sends one sell request for all of them. AddSoldItem and RemoveSoldItem keep two lists in step,
 * keyed by item id. One holds the request entries with id and count; the other holds display
 * copies that also carry the count and a grid location. Both lists are replaced with empty ones
 * when the page is disabled or cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class GemSoldPage : Panel
{
    public UIButton btnClose;
    public UIButton btnQuickSold;
    public UILabel txtPrice;
    public UIItemStorage storage;
    public GameObject tipsPlace;
    /// <summary>
    /// Entries sent by the quick-sell request, one per item id.
    /// </summary>
    List<SellGoodsType> sellitemlist = new List<SellGoodsType>();
    /// <summary>
    /// Display copies in the order added; exposed through Itemlist.
    /// </summary>
    List<InvGameItem> itemlist = new List<InvGameItem>();

    protected override void _FirstInit()
    {
        this.txtPrice.text = "0";
        Pool.GetComponent<UIEventListener>(btnQuickSold).onClick = OnClickbtnQuickSold;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick = OnClickbtnClose;
    }

    void OnClickbtnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Gem/GemShopPanel", true);
        Facade.Instance.SendNotification("GEM_CLOSE_SOLD_PAGE");
    }

    public override void _RefreshPanel()
    {
        Facade.Instance.SendNotification("GEM_REF_SOLD_PAGE");
    }

    protected override void _OnDisable()
    {
        sellitemlist = new List<SellGoodsType>();
        itemlist = new List<InvGameItem>();
    }

    void OnClickbtnQuickSold(GameObject go)
    {
        // Nothing is sent while no item has been added.
        if (sellitemlist.Count <= 0)
        {
            return;
        }
        NetProtocol.GoodsSellGoodsReq sellinfo = new NetProtocol.GoodsSellGoodsReq();
        sellinfo.sell_goods_list = sellitemlist.ToArray();
        Facade.Instance.SendNotification(BackPackCommand.NAME, sellinfo, "BACKPACK_SELL_ITEMS");

    }

    public List<InvGameItem> Itemlist
    {
        get
        {
            return this.itemlist;
        }
    }

    public void AddSoldItem(TradeItem item)
    {
        // An item whose id is already listed is ignored, so adding it twice changes neither the
        // count nor the price.
        int slotReps = itemlist.FindIndex(e =>
        {
            return e.miteminfo.id == item.titem.miteminfo.id;
        });
        if (slotReps == -1)
        {
            SellGoodsType sellinfo = new SellGoodsType();
            sellinfo.id = item.titem.miteminfo.id;
            // tnum is narrowed to short, both here and for the display copy.
            sellinfo.num = (short)item.tnum;
            sellitemlist.Add(sellinfo);

            InvGameItem tItem = new InvGameItem(item.titem.miteminfo);
            // Looked up before Fill, so this is the first free slot of the grid as it stood before
            // the item was added.
            tItem.location = (short)FindEmptyLocation();
            tItem.total = (short)item.tnum;
            itemlist.Add(tItem);
            this.storage.isNeedPress3 = true;
            this.storage.Fill(itemlist, CommonItemSlot.ShowLevelType.strength, false);
            // The scroll is reset only when the first item goes in.
            if (itemlist.Count <= 1)
            {
                storage.ResetScrollView();
            }
            int price = CalTotalPrice(itemlist);
            string priceStr = string.Empty;
            priceStr = FormatPrice(price);
            this.txtPrice.text = priceStr;
        }
    }

    int FindEmptyLocation()
    {
        int location = 0;
        // Grid locations are 1-based; 0 is returned when every slot holds an item.
        for (int i = 1; i <= storage.slotlist.Count; i++)
        {
            if (storage.GetItem(i) == null)
            {
                location = i;
                break;
            }
        }
        return location;
    }

    public void RemoveSoldItem(InvGameItem item)
    {
        SellGoodsType reps = sellitemlist.Find(e =>
        {
            return e.id == item.miteminfo.id;
        });
        if (reps != null)
        {
            sellitemlist.Remove(reps);
        }
        // Missing ids are skipped in both lists, but the grid and the price are rebuilt either
        // way.
        int slotReps = itemlist.FindIndex(e =>
        {
            return e.miteminfo.id == item.miteminfo.id;
        });
        if (slotReps != -1)
        {
            itemlist.RemoveAt(slotReps);
        }
        this.storage.isNeedPress3 = true;
        this.storage.Fill(itemlist, CommonItemSlot.ShowLevelType.strength, false);
        int price = CalTotalPrice(itemlist);
        this.txtPrice.text = FormatPrice(price);
    }

    int CalTotalPrice(List<InvGameItem> list)
    {
        int price = 0;
        foreach (InvGameItem item in list)
        {
            // Each item adds sellPrice times its count, so 2 gems at 150 and 1 at 300 give 600.
            price += item.itemcfg.sellPrice * item.total;
        }
        return price;
    }

    string FormatPrice(int price)
    {
        string t = price.ToString();
        // Totals above 10000 are shown in units of ten thousand, rounded to two decimals, with the
        // text for the TENTHOUSAND key appended. 123456 becomes 12.35 plus that text, while
        // exactly 10000 stays "10000".
        if (price > Math.Pow(10, 4))
        {
            float stmpt = price / (float)Math.Pow(10, 4);

            t = Math.Round(stmpt, 2) + PrireLin.Managers.OTManager.instance.GetOT("TENTHOUSAND");
        }
        return t;
    }

    public void ClearQuickShop()
    {
        this.txtPrice.text = "0";
        sellitemlist = new List<SellGoodsType>();
        itemlist = new List<InvGameItem>();
        // Unlike add and remove, clearing fills the now-empty grid with isNeedPress3 turned off.
        storage.isNeedPress3 = false;
        storage.Fill(itemlist, CommonItemSlot.ShowLevelType.strength, false);
    }
}
