/*
 * Runs a quick-sell and recycle panel. Items added through AddSoldItem and RemoveSoldItem are
 * tracked in itemlist and sellitemlist, and each change recomputes the material preview shown in
 * storage, the currency yield shown as cloned currency widgets, the price label and the
 * resolve-experience slider. Materials and currencies come from each item's CraftManager decompose
 * recipe, scaled by its count. The sell button sends the ids of the queued items as a decompose
 * request through a PureMVC notification. OnEnable registers the resolve-experience response
 * listener, and OnDisable removes it and empties the lists, so each opening starts with nothing
 * queued.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Linq;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class QuickShopPage : UIViewBase
{
    public UIToggle toggle1; 
    public UIToggle toggle2;
    public UIToggle toggle3;
    public UIButton btnClose;
    public UIButton btnQuickSold;
    public UIButton btnQuickSeclet;
    public UIButton btnDetial;
    public UILabel txtPrice ;

    public UIItemStorage storage;
    public GameObject tipsPlace;
    public GameObject nCurrencyObj;

    public UIGrid nParentObj;
    public UISlider nSlider;
    public UILabel nSliderLabel;
    public UILabel nSliderExpValue;
    public GameObject recylceEffect;

    /// <summary>
    /// Parallel to itemlist by item id: one SellGoodsType per queued item, with its count cast to
    /// short.
    /// </summary>
    private List<SellGoodsType> sellitemlist = new List<SellGoodsType>();
    /// <summary>
    /// Items queued for selling, with one entry per distinct item id; their ids form the decompose
    /// request and their totals the price.
    /// </summary>
    private List<InvGameItem> itemlist = new List<InvGameItem>();
    /// <summary>
    /// Preview of the materials the queued items decompose into, with one entry per config id and
    /// summed totals; entries that reach zero are removed.
    /// </summary>
    private List<InvGameItem> pre_itemlist = new List<InvGameItem>();
    /// <summary>
    /// Pending currency yields keyed by type string; MymoneyS is a class, so the merge loops change
    /// these entries in place.
    /// </summary>
    private List<MymoneyS> CurrencyList = new List<MymoneyS>();

    /// <summary>
    /// Pool of cloned currency widgets, index-aligned with CurrencyOptList; clones are hidden
    /// rather than destroyed and are reused by later updates.
    /// </summary>
    private List<GameObject> CurrencyObjList = new List<GameObject>();
    private List<CurrencyOption> CurrencyOptList = new List<CurrencyOption>();

    /// <summary>
    /// Returns the live list rather than a copy, so callers see later additions and removals.
    /// </summary>
    public List<InvGameItem> Itemlist
    {
        get{ return itemlist;}
    }

    /// <summary>
    /// Listeners are wired once here, while OnEnable handles the reset on each opening; the
    /// currency template stays hidden except while cloning.
    /// </summary>
    void Start()
    {
        txtPrice.text = "0";
        Pool.GetComponent<UIEventListener>(btnQuickSold).onClick = OnClickbtnQuickSold;
        Pool.GetComponent<UIEventListener>(btnQuickSeclet).onClick = OnClickbtnQuickSelect;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
        Pool.GetComponent<UIEventListener>(btnDetial).onClick = OnClickbtnDetail;
        nCurrencyObj.SetActive(false);
        toggle1.onChange.Add(new EventDelegate(OnToggleChange1));
        toggle2.onChange.Add(new EventDelegate(OnToggleChange2));
        toggle3.onChange.Add(new EventDelegate(OnToggleChange3));
    }

    void OnClickbtnDetail(GameObject go)
    {

        TextTip.show(21);

    }

    void OnToggleChange1()
    {
        ToggleChange(1,toggle1.value);
    }

    void OnToggleChange2()
    {
        ToggleChange(2,toggle2.value);
    }

    void OnToggleChange3()
    {
        ToggleChange(3,toggle3.value);
    }

    void ToggleChange(int index,bool SelectedState)
    {
        // The payload is the toggle index (1 to 3) and the selection as 1 or 0; the event is
        // dispatched only when a toggle becomes selected, so deselecting sends nothing.
        object[] data = { index, !SelectedState ? 0 : 1 };
        if(SelectedState)
        EventManager.instance.DispatchEvent(EventManager.instance, "STORAGE_ONEKEY_SELL", data);
    }

    void OnClickbtnClose(GameObject go)
    {
        // Closes the panel through UIManager and notifies the backpack; OnDisable also sends this
        // same notification.
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/BackPack/QuickShopPanel", true);
        Facade.Instance.SendNotification("BACKPACK_CLOSE_QUICKSHOP");   
    }

    void _OnGetPlayerResolveExp(params object[] args)
    {
        // The response arrives as the second argument and is handed to CraftManager before the
        // null check.
        PlayerResolveExpResp type = args[1] as PlayerResolveExpResp;

        ManagerTemplate<CraftManager>.instance.SetPlayerResExp(type);

        if(type != null)
        {
            Playerlvcfg model = ManagerTemplate<PlayerManager>.instance.GetPlayerlvCfg(PlayerManager.me.lv, PlayerManager.me.career);
            if (model != null)
            {

                // A zero maximum would make the slider ratio divide by zero, so it is logged and
                // the display is left unchanged.
                if (model.maxResolveExp == 0)
                {
                    JZLog.LogError("最大经验配置为0");
                }
                else
                {
                    // Unlike UpdateSlider, this ratio is not capped at 1 and the remaining amount
                    // ignores pending currency from queued items.
                    nSlider.value = type.num / (float)model.maxResolveExp;
                    nSliderExpValue.text = type.num + "/" + model.maxResolveExp;
                    long value = model.maxResolveExp - type.num;
                    nSliderLabel.text = "[F5E091]还可以回收装备获得[-][30C65E]" + value + "[-][F5E091]经验[-]";
                }

            }
        }

    }

    void OnEnable()
    {
        // Added on every enable and removed in OnDisable, so the listener is active only while the
        // panel is shown.
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_RESOLVE_EXP_RESP, _OnGetPlayerResolveExp);
        Facade.Instance.SendNotification("BACKPACK_REF_QUICKSHOP");
        // Rebuilds the storage empty and shows the cached resolve experience before the toggles
        // are reset.
        UpdateGO();
        // Setting the toggles to false dispatches nothing, since ToggleChange only fires on
        // selection.
        toggle1.value = false;
        toggle2.value = false;
        toggle3.value = false;
        recylceEffect.SetActive(false);
        // Held true on the ItemManager while the panel is open; OnDisable sets it back to false.
        ManagerTemplate<ItemManager>.instance.isOpeningReciverPanel = true;
    }
   
    public void StartRecylceEffect()
    {
        // If the effect is already showing, it is switched off and back on one frame later so that
        // it is activated anew.
        if (!recylceEffect.activeInHierarchy)
            recylceEffect.SetActive(true);
        else
            StartCoroutine(YieldOne());
    }

    IEnumerator YieldOne()
    {
        recylceEffect.SetActive(false);
        yield return null;
        // The object may be destroyed during the one-frame wait, so Unity's null check guards the
        // reactivation.
        if (recylceEffect)
            recylceEffect.SetActive(true);
    }
   

    void UpdateGO()
    {
        // Builds one page of slots and fills them with an empty list, which clears any earlier
        // preview.
        int itemcurIndex = storage.pageSlotnum;
        storage.Build(itemcurIndex); 
        List<InvGameItem> pre_item = new List<InvGameItem>();
        storage.isNeedPress3 = true;
        storage.Fill(pre_item, CommonItemSlot.ShowLevelType.strength, false);
        storage.ResetScrollView();
        Playerlvcfg lvcfg = ManagerTemplate<PlayerManager>.instance.GetPlayerlvCfg(PlayerManager.me.lv, PlayerManager.me.career);
        if(lvcfg != null)
        {
            // Uses the resolve experience cached in CraftManager; the slider and labels are left
            // as they are until a response has been stored.
            PlayerResolveExpResp resp =  ManagerTemplate<CraftManager>.instance.GetPlayerResExp();
            if (resp != null)
            {
                nSlider.value = resp.num / (float)lvcfg.maxResolveExp;
                nSliderExpValue.text =  resp.num + "/" + lvcfg.maxResolveExp;
                long value = lvcfg.maxResolveExp - resp.num;
                nSliderLabel.text = "[F5E091]还可以回收装备获得[-][30C65E]" + value + "[-][F5E091]经验[-]";
                nSliderExpValue.text = resp.num + "/" + lvcfg.maxResolveExp;
            }
        }
    }

    void OnDisable()
    {
        Facade.Instance.SendNotification("BACKPACK_CLOSE_QUICKSHOP");
        // Fresh lists drop the selection, while the currency clones are only hidden so
        // UpdateCloneCurrency can reuse them.
        sellitemlist = new List<SellGoodsType>();
        itemlist = new List<InvGameItem>();
        pre_itemlist = new List<InvGameItem>();
        CurrencyList = new List<MymoneyS>();
        foreach (GameObject go in CurrencyObjList)
        {
            go.SetActive(false);
        }

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_RESOLVE_EXP_RESP, _OnGetPlayerResolveExp);
        ManagerTemplate<ItemManager>.instance.isOpeningReciverPanel = false;
    }


    void OnClickbtnQuickSold(GameObject go)
    {
        // An empty queue sends nothing; the lists are not cleared after sending.
        if (itemlist.Count > 0)
        {

            List<long> tidlist = new List<long>();
            foreach(InvGameItem item in itemlist)
            {
                // Each distinct item contributes its id once; the queued count is not part of the
                // request.
                tidlist.Add(item.miteminfo.id);
            }
            GoodsDecomposeReq req = new GoodsDecomposeReq();
            req.id = tidlist.ToArray();
            // Sent as the CRAFT_START_DECOMPOSE type of the CraftCommand notification; the effect
            // and sound start without waiting for a reply.
            Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_START_DECOMPOSE");
            StartRecylceEffect();
            MusicManager.instance.recycleMusic();
        }

    }

    void OnClickbtnQuickSelect(GameObject go)
    {
        // Selects the first two toggles and calls their handlers directly, dispatching the
        // selection event for indexes 1 and 2; the third toggle is left as it is.
        toggle1.value = true;
        toggle2.value = true;
        OnToggleChange1();
        OnToggleChange2();
    }

    public void UpdateSlider()
    {
        Playerlvcfg lvcfg = ManagerTemplate<PlayerManager>.instance.GetPlayerlvCfg(PlayerManager.me.lv, PlayerManager.me.career);
        if(lvcfg != null)
        {
            PlayerResolveExpResp resp = ManagerTemplate<CraftManager>.instance.GetPlayerResExp();
            if (resp != null)
            {
                long value = 0;
                // Sums all pending yields of the experience currency type across the queued items.
                foreach (MymoneyS curr in CurrencyList)
                {
                    if (curr.type == ConfigGroup.PLAYER_CURRENCY_EXP)
                    {
                        value += curr.value;
                    }
                }
                // The bar shows only the stored amount, capped at full; the pending sum lowers
                // just the remaining figure in the label.
                float initvalue = resp.num / (float)lvcfg.maxResolveExp;
                if (initvalue >= 1f)
                    initvalue = 1f;
                nSlider.value = initvalue;
                nSliderExpValue.text = resp.num + "/" + lvcfg.maxResolveExp;
                // Example: max 1000, stored 400 and pending 250 give 350; with pending 700 the
                // result is negative and is shown as 0.
                long dvalue = lvcfg.maxResolveExp - resp.num - value;
                if (dvalue <= 0)
                    dvalue = 0;
                nSliderLabel.text = "[F5E091]还可以回收装备获得[-][30C65E]" + dvalue + "[-][F5E091]经验[-]";
            }
        }
    }

    public void AddSoldItem(TradeItem item)
    {
        // Items are matched by instance id; an id that is already queued is ignored, and only the
        // slider refreshes.
        int index = itemlist.FindIndex(e => e.miteminfo.id == item.titem.miteminfo.id);
        if (index == (-1))
        {
            SellGoodsType itype = new SellGoodsType();
            itype.id = item.titem.miteminfo.id;
            // Counts are cast to short here and for the item total, so values above 32767 wrap.
            itype.num = (short)item.tnum;
            sellitemlist.Add(itype);

            InvGameItem itemtemp = new InvGameItem(item.titem.miteminfo);

            // The location is the first empty storage slot, or 0 if every slot is filled.
            itemtemp.location = (short)FindEmptyLocation();
            itemtemp.total = (short)item.tnum;
            itemlist.Add(itemtemp);
            if (CalDecomposeResult(itemtemp).Count > 0)
            {
                // Merges into the preview by config id: matched amounts are added to existing
                // entries and dropped from the new list, and the rest are appended. Example: the
                // preview has id 5 x3 and the result has id 5 x2 and id 7 x1, so the preview
                // becomes id 5 x5 plus id 7 x1.
                List<InvGameItem> tempdataitem = CalDecomposeResult(itemtemp);
                List<InvGameItem> curdataitem = new List<InvGameItem>();
                foreach (InvGameItem olditem in pre_itemlist)
                {
                    foreach (InvGameItem newitem in tempdataitem)
                    {
                        if (olditem.itemcfg.id == newitem.itemcfg.id)
                        {
                            olditem.total += newitem.total;
                            curdataitem.Add(newitem);
                        }
                    }
                }
                foreach (InvGameItem curitem in curdataitem)
                {
                    tempdataitem.Remove(curitem);
                }
                if (tempdataitem.Count > 0)
                {
                    pre_itemlist.AddRange(tempdataitem);
                }
                storage.isNeedPress3 = true;
                UpdatePreviewStorage(pre_itemlist);
                // The scroll view is reset only when this is the first queued item.
                if (itemlist.Count <= 1)
                {
                    storage.ResetScrollView();
                }
            }
            
            //获得回收货币
            if (CalDeCurrencyList(itemtemp).Count > 0)
            {
                // Uses the same merge as the materials, keyed by currency type string, so repeated
                // types build up in one entry.
                List<MymoneyS> tempdataCur = CalDeCurrencyList(itemtemp);
                List<MymoneyS> curdataCur = new List<MymoneyS>();
                foreach (MymoneyS oldCur in CurrencyList)
                {
                    foreach (MymoneyS newCur in tempdataCur)
                    { 
                        if (oldCur.type == newCur.type)
                        {
                            oldCur.value += newCur.value;
                            curdataCur.Add(newCur);
                        }
                    }
                }

                foreach (MymoneyS curitem in curdataCur)
                {
                    tempdataCur.Remove(curitem);
                }

                if (tempdataCur.Count > 0)
                {
                    CurrencyList.AddRange(tempdataCur);
                }

                UpdateCloneCurrency(CurrencyList);
            }

            // The price is recomputed from the whole queue rather than adjusted, then shortened by
            // FormatPrice.
            int price = CalTotalPrice(itemlist);
            string pricestr = string.Empty;
            pricestr = FormatPrice(price);
            txtPrice.text = pricestr;
        }
        // Runs even when the item was already queued.
        UpdateSlider();
    }

    void UpdatePreviewStorage(List<InvGameItem> previewitemlist)
    {
        // At least one page of slots is built, and more when the preview has more entries; preview
        // items get 1-based locations in list order.
        int itemcurIndex = previewitemlist.Count;

        if (itemcurIndex < storage.pageSlotnum)
        {
            itemcurIndex = storage.pageSlotnum;
        }
        storage.Build(itemcurIndex);

        List<InvGameItem> pre_item = new List<InvGameItem>();
        for (int i = 0; i < previewitemlist.Count; i++)
        {
            InvGameItem tempitem = new InvGameItem(previewitemlist[i].itemcfg.id,0, previewitemlist[i].total);
            tempitem.location = (short)(i + 1);
            pre_item.Add(tempitem);
        }
        storage.Fill(pre_item, CommonItemSlot.ShowLevelType.strength, false);
    }

    //找到袋子中第一个没有装备的位置
    int FindEmptyLocation()
    {
        int _location = 0;
        // Slots are numbered from 1, and the loop stops at the first empty one.
        for (int i = 1; i <= storage.slotlist.Count; i++)
        {
            if (storage.GetItem(i) == null)
            {
                _location = i;
                break;
            }
        }
        return _location;
    }

    public void RemoveSoldItem(InvGameItem item)
    {

        // Looks up the item by instance id in both lists; the materials and currency taken back
        // are recomputed from the passed item, so its total decides how much is subtracted.
        SellGoodsType removeitem = sellitemlist.Find(e => e.id == item.miteminfo.id);
        if (removeitem != null)
        {
            sellitemlist.Remove(removeitem);
        }

        int index = itemlist.FindIndex(e => e.miteminfo.id == item.miteminfo.id);

        if (index != (-1))
        {
            itemlist.RemoveAt(index);
            if (CalDecomposeResult(item).Count > 0)
            {
                List<InvGameItem> tempdataitem = CalDecomposeResult(item);
                List<InvGameItem> curdataitem = new List<InvGameItem>();
                foreach (InvGameItem olditem in pre_itemlist)
                {
                    foreach (InvGameItem newitem in tempdataitem)
                    {
                        if (olditem.itemcfg.id == newitem.itemcfg.id)
                        {
                            // An amount is subtracted only when it does not exceed the entry, so
                            // totals never go negative; entries that reach exactly zero are
                            // removed afterwards. Example: id 5 x5 minus x2 leaves x3, and minus
                            // x5 leaves 0, so the entry is dropped.
                            if (newitem.total <= olditem.total)
                                olditem.total -= newitem.total;
                        }
                    }
                }

                for (int i = 0; i < pre_itemlist.Count; i++)
                {
                    if (pre_itemlist[i].total == 0)
                    {
                        // Zero entries are collected first and removed after the loop, because
                        // removing while indexing pre_itemlist would shift the later entries.
                        curdataitem.Add(pre_itemlist[i]);
                    }
                }

                foreach (InvGameItem curitem in curdataitem)
                {
                    pre_itemlist.Remove(curitem);
                }
            }

            //处理货币数值
            if (CalDeCurrencyList(item).Count > 0)
            {
                List<MymoneyS> tempdataCur = CalDeCurrencyList(item);
                List<MymoneyS> curdataCur = new List<MymoneyS>();
                foreach (MymoneyS oldCur in CurrencyList)
                {
                    foreach (MymoneyS newCur in tempdataCur)
                    {
                        if (oldCur.type == newCur.type)
                        {
                            // The same rule holds for currencies: a value is lowered only if it
                            // covers the amount, and types that reach zero leave the list.
                            if (newCur.value <= oldCur.value)
                                oldCur.value -= newCur.value;
                        }
                    }
                }

                for (int i = 0; i < CurrencyList.Count; i++)
                {
                    if (CurrencyList[i].value == 0)
                    {
                        curdataCur.Add(CurrencyList[i]);
                    }
                }

                foreach (MymoneyS curitem in curdataCur)
                {
                    CurrencyList.Remove(curitem);
                }
            }
            // The preview, currency widgets and price are refreshed only when the item was found
            // in the queue.
            storage.isNeedPress3 = true;
            UpdatePreviewStorage(pre_itemlist);

            UpdateCloneCurrency(CurrencyList);

            int curprice = CalTotalPrice(itemlist);
            txtPrice.text = FormatPrice(curprice);
        }
        UpdateSlider();
    }

    int CalTotalPrice(List<InvGameItem> list)
    {
        int price = 0;
        foreach(InvGameItem item in list)
        {
            // Sums sell price times count; for example, entries priced 50 x3 and 20 x10 give 350.
            price = price + item.itemcfg.sellPrice * item.total;
        }
        return price;
    }

    string FormatPrice(int price)
    {
        string pricestr = price.ToString();
        // Only prices strictly above 10000 are shortened: 123456 becomes 12.35 followed by the
        // text for the TENTHOUSAND key, while 10000 stays as it is.
        if (price > System.Math.Pow(10, 4))
        {
            float newprice = (float)(price / System.Math.Pow(10, 4));
            pricestr = System.Math.Round(newprice,2) + OTManager.instance.GetOT("TENTHOUSAND");
        }

        return pricestr;
    }

    public void ClearQuickShop()
    {
        // Resets the queue and the price label; unlike OnDisable, it also clears isNeedPress3 and
        // leaves the storage display and the protocol listener untouched.
        txtPrice.text = "0";
        sellitemlist = new List<SellGoodsType>();
        itemlist = new List<InvGameItem>();
        pre_itemlist = new List<InvGameItem>();
        CurrencyList = new List<MymoneyS>();
        storage.isNeedPress3 = false;
        foreach (GameObject go in CurrencyObjList)
        {
            go.SetActive(false);
        }
    }


    //计算回收材料(耐久,镶嵌洞不回收)
    public List<InvGameItem> CalDecomposeResult(InvGameItem item)
    {
        // Returns an empty list when the item has no decompose recipe.
        List<InvGameItem> previewitemlist = new List<InvGameItem>();
        Resolvecfg itemRecipe = ManagerTemplate<CraftManager>.instance.GetDecomposeRecipe(item.itemcfg.id);
        if (itemRecipe == null)
        {
            return previewitemlist;
        }

        // Base materials: each recipe entry is multiplied by the item count and merged by goods
        // id, with the amount cast to short.
        foreach (MaterialType resolveid in itemRecipe.restoreGoods)
        {
            int reIndex = previewitemlist.FindIndex(e => e.itemcfg.id == resolveid.goodsId);
            if (reIndex != (-1))
            {
                previewitemlist[reIndex].total += (short)(resolveid.num * item.total);
            }
            else
            {
                InvGameItem tempInvItem = new InvGameItem(resolveid.goodsId, 0, (short)(resolveid.num * item.total));
                previewitemlist.Add(tempInvItem);
            }
        }

        // Spirit, strengthen and luck each add the materials of the recipe row whose level matches
        // the item's exactly; a level without a row adds nothing. Example: base goods 100 x2 per
        // unit with count 3 gives 6, and a spirit row adding goods 100 x1 per unit raises it to 9.
        if (item.miteminfo.spirit_lv > 0)
        {
            int spIndex = itemRecipe.restoreSpirit.FindIndex(e => e.level == item.miteminfo.spirit_lv);
            if (spIndex != (-1))
            {
                Config.StrengLuckType sprestore = itemRecipe.restoreSpirit[spIndex];
                foreach (MaterialType resolveid in sprestore.material)
                {
                    int reSpirIndex = previewitemlist.FindIndex(e => e.itemcfg.id == resolveid.goodsId);
                    if (reSpirIndex != (-1))
                    {
                        previewitemlist[reSpirIndex].total += (short)(resolveid.num * item.total);
                    }
                    else
                    {
                        InvGameItem tempInvItem = new InvGameItem(resolveid.goodsId, 0, (short)(resolveid.num * item.total));
                        previewitemlist.Add(tempInvItem);
                    }
                }
            }
        }

        if (item.miteminfo.strengthen > 0)
        {
            int strengIndex = itemRecipe.restoreStrengGoods.FindIndex(e => e.level == item.miteminfo.strengthen);
            if (strengIndex != (-1))
            {
                Config.StrengLuckType strengrestore = itemRecipe.restoreStrengGoods[strengIndex];
                foreach (MaterialType resolveid in strengrestore.material)
                {
                    int reStreIndex = previewitemlist.FindIndex(e => e.itemcfg.id == resolveid.goodsId);
                    if (reStreIndex != (-1))
                    {
                        previewitemlist[reStreIndex].total += (short)(resolveid.num * item.total);
                    }
                    else
                    {
                        InvGameItem tempInvItem = new InvGameItem(resolveid.goodsId, 0, (short)(resolveid.num * item.total));
                        previewitemlist.Add(tempInvItem);
                    }
                }
            }
        }

        if (item.luck > 0)
        {
            int luckIndex = itemRecipe.restoreLuckGoods.FindIndex(e => e.level == item.luck);
            if (luckIndex != (-1))
            {
                Config.StrengLuckType luckrestore = itemRecipe.restoreLuckGoods[luckIndex];
                foreach (MaterialType resolveid in luckrestore.material)
                {
                    int reluckIndex = previewitemlist.FindIndex(e => e.itemcfg.id == resolveid.goodsId);
                    if (reluckIndex != (-1))
                    {
                        previewitemlist[reluckIndex].total += (short)(resolveid.num * item.total);
                    }
                    else
                    {
                        InvGameItem tempInvItem = new InvGameItem(resolveid.goodsId, 0, (short)(resolveid.num * item.total));
                        previewitemlist.Add(tempInvItem);
                    }
                }
            }
        }

        return previewitemlist;
    }

    //计算获得货币
    public List<MymoneyS> CalDeCurrencyList(InvGameItem item)
    {
        List<MymoneyS> previewCurrencyList = new List<MymoneyS>();
        // The sell value goes first under the fixed type code 299990, and only when it is
        // positive.
        int price = item.itemcfg.sellPrice * item.total;
        if (price > 0)
        {
            MymoneyS ss = new MymoneyS();
            ss.value = price;
            ss.type = "299990";
            previewCurrencyList.Add(ss);
        }

        Resolvecfg itemRecipe = ManagerTemplate<CraftManager>.instance.GetDecomposeRecipe(item.itemcfg.id);
        if (itemRecipe == null)
        {
            return previewCurrencyList;
        }

        // Recipe currencies are scaled by the count; a type equal to an existing entry, including
        // the sell-value one, is added to that entry.
        foreach (MoneyType resolveid in itemRecipe.restoreCurrency)
        {
            int reIndex = previewCurrencyList.FindIndex(e => e.type == resolveid.type);
            if (reIndex != (-1))
            {
                previewCurrencyList[reIndex].value += (resolveid.value * item.total);
            }
            else
            {
                MymoneyS tempmymonyS = new MymoneyS();
                tempmymonyS.type = resolveid.type;
                tempmymonyS.value = resolveid.value * item.total;
                previewCurrencyList.Add(tempmymonyS);
            }
        }

        return previewCurrencyList;
    }

    //更新货币信息
    void UpdateCloneCurrency(List<MymoneyS> showCurrencys)
    {
        // Widgets are reused by index, and new ones are cloned from the template under nParentObj
        // only when the list grows past the pool.
        if (showCurrencys != null)
        {
            // The template is switched on so clones are created active, then switched off again at
            // the end.
            nCurrencyObj.gameObject.SetActive(true);
            int maxIndex = -1;
            for (int i = 0; i < showCurrencys.Count; i++)
            {
                CurrencyOption option = null;
                GameObject forclone = null;
                if (i >= CurrencyOptList.Count)
                {
                    GameObject go = NGUITools.AddChild(nParentObj.gameObject, nCurrencyObj);
                    option = go.GetComponentInChildren<ClonePrefab>().GetObject<CurrencyOption>(true);
                    forclone = go;
                    CurrencyOptList.Add(option);
                    CurrencyObjList.Add(go);
                }
                else
                {
                    option = CurrencyOptList[i];
                    forclone = CurrencyObjList[i];
                }
                // Only positive values set up and show a widget, and maxIndex remembers the last
                // one shown.
                if (showCurrencys[i].value > 0)
                {
                    maxIndex = i;
                    forclone.gameObject.SetActive(true);
                    CurrencyOptList[i].Init(CurrencyParam.Create(showCurrencys[i].type, showCurrencys[i].value), false, false, false);
                }
            }

            // Every pooled widget after the last positive entry is hidden, including those left
            // from a longer earlier list.
            for (int i = 0; i < CurrencyObjList.Count; i++)
            {
                if (maxIndex < i)
                {
                    CurrencyObjList[i].SetActive(false);

                }
            }
        }
        nCurrencyObj.gameObject.SetActive(false);
        // Repositions the grid so the visible widgets are laid out again.
        nParentObj.Reposition();
    }
}


/// <summary>
/// Currency type code and amount, used for the pending yield lists.
/// </summary>
public class MymoneyS
{
    public string type;
    public int value;
}
