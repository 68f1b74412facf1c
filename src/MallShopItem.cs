/*
 * Fills one pooled shop-row view from one of several server record types and wires its buy button
 * to a purchase dialog. Each Set method shows or hides the level and bought markers, builds a
 * CommonItem for the item slot, writes a limit or level text, and feeds the paid price and the
 * base price to the two CurrencyOption widgets. It also stores whether buying is allowed in flag.
 * The click handler, rebuilt on every Set call, opens ShopItemDialog with quantity bounds,
 * currency options and an extra parameter that the dialog hands back to its buy callback. That
 * callback then sends the request through the PureMVC facade or a MallManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 商城道具
/// </summary>
public class MallShopItem : PoolViewShowItem
{
    /// <summary>
    /// 物品格子
    /// </summary>
    public ClonePrefab itemCP;

    /// <summary>
    /// oPriceCP shows the price actually paid: discounted, no icon, right pivot. dPriceCP shows the
    /// base price, struck through with the "[s]" bbcode when a discount applies.
    /// </summary>
    public ClonePrefab oPriceCP;
    public ClonePrefab dPriceCP;

    /// <summary>
    /// 物品名称
    /// </summary>
    public UILabel itemName;

    /// <summary>
    /// 其他信息（最大数量或者等级）
    /// </summary>
    public UILabel otherInfo;

    /// <summary>
    /// Shown only when the player's level is below the goods' required level.
    /// </summary>
    public UISprite levelLimit;

    /// <summary>
    /// Shown when the record reports the goods as already bought.
    /// </summary>
    public UISprite hasBuy;
    public UILabel dicountLabel;

    /// <summary>
    /// The single-price layouts in SetClashMallInfo and SetDungeonMallInfo hide dPriceObj and move
    /// cPriceObj and cPriceOption.
    /// </summary>
    public GameObject dPriceObj;
    public GameObject cPriceObj;
    public GameObject cPriceOption;

    public UIButton buy;
    public Color opriceColor;
    public Color dpriceColor;
    /// <summary>
    /// 折扣提示
    /// </summary>
    public GameObject DiscountHint;
    public UILabel DiscountHintDesc;

    /// <summary>
    /// Applied to the paid and base price widgets together with the two colors above.
    /// </summary>
    public int opriceFontSize;
    public int dpriceFontSize;
    /// <summary>
    /// Each access resolves the component again through the ClonePrefab rather than caching it.
    /// </summary>
    private CommonItemSlot item
    {
        get { return itemCP.GetObject<CommonItemSlot>(); }
    }

    private CurrencyOption oPrice
    {
        get { return oPriceCP.GetObject<CurrencyOption>(); }
    }

    private CurrencyOption dPrice
    {
        get { return dPriceCP.GetObject<CurrencyOption>(); }
    }
    /// <summary>
    /// Holds the last computed buy permission. It starts true, so the button is enabled until a Set
    /// call decides otherwise.
    /// </summary>
    private bool flag = true;
    /// <summary>
    /// Re-applies the stored permission to the button without recomputing it from any record.
    /// </summary>
    public void Active()
    {
        buy.isEnabled = flag;
    }
    void OnEnable()
    {

    }
    /// <summary>
    /// Only currency[0] drives the display, so an empty currency array throws here. Example: value
    /// 200 with discount 80 gives 200*80=16000, shown as 160 after the /100. The label reads 80/10
    /// = 8 with the discount suffix, and 200 appears struck through.
    /// </summary>
    internal void SetInfo(NetProtocol.LevelSaleGoods levelSaleGoods,int pageIndex)
    {
        // 物品格子
        CommonItem citem = new CommonItem(levelSaleGoods.goods.g, (int)(short)levelSaleGoods.goods.n);
        citem.itemNameLabel = itemName;
        citem.isGradientItemName = true;
        citem.isNeedTips = true;
        citem.isShowItemName = true;
        item.UpdateCommonItemSlot(citem);

        // 其他信息 （最大可购买数量）
        string colorString = "00ff13";
        // The level is shown in green, or in red when the player is under the required level. In
        // that case the button is also disabled below.
        bool hasLevelLimit = PlayerManager.me.lv < levelSaleGoods.level;
        if (hasLevelLimit)
            colorString = "ff0000";
        otherInfo.text = "[" + colorString + "]Lv " + levelSaleGoods.level;
        levelLimit.gameObject.SetActive(hasLevelLimit);
        int orginalValue = levelSaleGoods.currency[0].value;
        int discount =GetDiscountValue(orginalValue,levelSaleGoods.discount);
        if (levelSaleGoods.discount != 100)
        {
            dicountLabel.text = (levelSaleGoods.discount/10)+"折";
        }
        else
        {
            dicountLabel.text = string.Empty;
        }
        // GetDiscountValue keeps the percentage factor, so dividing by 100 gives the paid amount.
        // Integer division drops any fraction.
        CurrencyParam oParam = CurrencyParam.Create(levelSaleGoods.currency[0].type, discount / 100);
        oParam.maskColor = opriceColor;
        oParam.fontSize = opriceFontSize;
        oParam.showIcon = false;
        oParam.pricePivot = UIWidget.Pivot.Right;
        oPrice.Init(oParam);
        // The base price keeps its icon and is struck through only when the discount is not 100.
        CurrencyParam dParam = CurrencyParam.Create(levelSaleGoods.currency[0].type, orginalValue);
        dParam.maskColor = dpriceColor;
        dParam.showIcon = true;
        dParam.fontSize = dpriceFontSize;
        if (levelSaleGoods.discount != 100)
        {
            dParam.bbcode = "[s]";
        }
        dPrice.Init(dParam);

        hasBuy.gameObject.SetActive(levelSaleGoods.is_buy != 0);

        // Buying is allowed only when the goods are not yet bought and the level requirement is
        // met.
        flag = (levelSaleGoods.is_buy == 0) && (!hasLevelLimit);
        buy.isEnabled = flag;

        // Assigning onClick replaces the previous handler, so a reused row never keeps the lambda
        // from an earlier record.
        Pool.GetComponent<UIEventListener>(buy).onClick = (obj) =>
        {
            List<string> showCurrencyList = new List<string>();
            List<ShopItemCurrency> enableCurrencyList = new List<ShopItemCurrency>();
            // Every currency is offered in the dialog. Each amount is value times discount without
            // the /100 used for display, and each is paired with 100 as the last Create argument.
            for (int i = 0; i < levelSaleGoods.currency.Length; i++)
            {
                showCurrencyList.Add(levelSaleGoods.currency[i].type);
                int cprice =GetDiscountValue(levelSaleGoods.currency[i].value, levelSaleGoods.discount);
                enableCurrencyList.Add(ShopItemCurrency.Create(levelSaleGoods.currency[i].type, cprice, levelSaleGoods.currency[i].no, 100));
            }
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/Mall/ShopPanel";
            closeParam.funEx = pageIndex.ToString();
            ShopItemDialog.Show(ShopItemDialogParams.Create().SetGoodsID(levelSaleGoods.goods.g).SetNum(1).SetMinNum(1).SetMaxNum(1).SetItemNum(levelSaleGoods.goods.n).SetShowCurrencyList(showCurrencyList).SetEnableCurrencyList(enableCurrencyList).SetExParams(levelSaleGoods.shopid).SetCloseParam(closeParam).SetOnBuy((shopItemEvent) =>
            {
                // 购买
                LevelSaleBuyReq req = new LevelSaleBuyReq();
                // exParams comes back as the shopid set through SetExParams. optionData is
                // narrowed to a byte for the request.
                req.shopid = (long)shopItemEvent.exParams;
                req.no = (byte)shopItemEvent.optionData;
                Facade.Instance.SendNotification(MallCommand.NAME, req, "level_goods_buy_req");
            }));
        };
    }
    /// <summary>
    /// Returns the product still scaled by the percentage: 200 and 80 give 16000, and callers
    /// divide by 100 where they display it.
    /// </summary>
    private int GetDiscountValue(int value,int discount)
    {
        return (value * discount);
    }
    /// <summary>
    /// pageIndex 2 treats the goods as single units: the slot count is -1 and prices are per unit.
    /// Other pages multiply both prices by max_count. Example: value 50, discount 90, max_count 3
    /// gives discount 4500, a paid price of 4500*3/100=135, and a base price of 150.
    /// </summary>
    internal void SetInfo(NetProtocol.MallShopInfo mallShopInfo,int pageIndex)
    {
        levelLimit.gameObject.SetActive(false);
        hasBuy.gameObject.SetActive(false);
        CommonItem citem;
        if (pageIndex == 2) {
            citem = new CommonItem(mallShopInfo.goods_id, -1);
        } else {
            citem = new CommonItem(mallShopInfo.goods_id, (int)(short)mallShopInfo.max_count);
        }
        citem.itemNameLabel = itemName;
        citem.isGradientItemName = true;
        citem.isShowItemName = true;
        citem.isNeedTips = true;
        item.UpdateCommonItemSlot(citem);
        string colorString = "00ff13";
        // colorString is used only by the unlimited text below. The limited text carries no color
        // tag.
        if (mallShopInfo.max_count == 0)
            colorString = "ff0000";
        int minCout = mallShopInfo.max_count;
        int maxCout = mallShopInfo.max_count;
        // A remaining count of 99 or more counts as unlimited and lets the dialog pick 1 to 99.
        // Otherwise min and max both equal max_count, so the quantity is fixed.
        if (mallShopInfo.person_rules.remaincount >= 99)
        {
            otherInfo.text = "[" + colorString + "]无限制";
            minCout = 1;
            maxCout = 99;
        }
        else
        {
            otherInfo.text = ("限购"+ mallShopInfo.person_rules.remaincount + "个");
        }
        WhichCurrencys currency = mallShopInfo.which_currencys[0];
        int discount = currency.currency_value*currency.currency_discount;
        // The discount label is written only when the discount differs from 100.
        if (currency.currency_discount != 100){
            dicountLabel.text = ""+(currency.currency_discount / 10)+"折";
        }

        CurrencyParam oParam;
        CurrencyParam dParam;
        if (pageIndex == 2) {
            oParam = CurrencyParam.Create(currency.currency_type, (discount * 1/ 100));
            dParam = CurrencyParam.Create(currency.currency_type, (currency.currency_value * 1));
        } else {
            dParam = CurrencyParam.Create(currency.currency_type, (currency.currency_value * mallShopInfo.max_count));
            oParam = CurrencyParam.Create(currency.currency_type, (discount * mallShopInfo.max_count / 100));
        }
        oParam.maskColor = opriceColor;
        oParam.fontSize = opriceFontSize;
        oParam.showIcon = false;
        oParam.pricePivot = UIWidget.Pivot.Right;       
        oPrice.Init(oParam);       
        
        dParam.maskColor = dpriceColor;
        dParam.fontSize = dpriceFontSize;
        // Here the base price is struck through even when no discount applies.
        dParam.bbcode = "[s]";       
        dPrice.Init(dParam);

        // Buying is blocked only when the personal remaining count is exactly 0.
        flag = (mallShopInfo.person_rules.remaincount != 0);
        buy.isEnabled = flag;

        Pool.GetComponent<UIEventListener>(buy).onClick = (obj) => {
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/Mall/ShopPanel";
            closeParam.funEx = pageIndex.ToString();
            // The tuple carries the shop id and the chosen currency's number back to the buy
            // callback. The enabled currency amount is value times discount, paired with 100.
            ShopItemDialog.Show(ShopItemDialogParams.Create().SetGoodsID(mallShopInfo.goods_id).SetMaxNum(maxCout).SetMinNum(minCout).SetNum(minCout).SetShowCurrencyList(new string[] { currency.currency_type }).SetEnableCurrencyList(new ShopItemCurrency[] { ShopItemCurrency.Create(currency.currency_type, discount, null, 100) }).SetExParams(Tuple<long, byte>.Create(mallShopInfo.id,currency.no)).SetCloseParam(closeParam).SetOnBuy((shopItemEvent) => {
                Tuple<long, byte> exParam = (Tuple<long, byte>)shopItemEvent.exParams;
                // 购买
                MallBuyshopReq req = new MallBuyshopReq();
                req.shopid = exParam.Item1;
                req.number = shopItemEvent.num;
                req.currency_no = exParam.Item2; 
                Facade.Instance.SendNotification(MallCommand.NAME, req, "mall_buy_req");
            }));
        };

    }
    /// <summary>
    /// Used for a single-price layout. The undiscounted base value is shown in the paid-price
    /// widget, the base-price object is hidden, and the remaining price is moved.
    /// </summary>
    public void SetClashMallInfo(MallShopInfo mallShopInfo,int pageIndex)
    {
        levelLimit.gameObject.SetActive(false);
        hasBuy.gameObject.SetActive(false);
        CommonItem citem;
        citem = new CommonItem(mallShopInfo.goods_id, -1);
        citem.itemNameLabel = itemName;
        citem.isShowItemName = true;
        citem.isGradientItemName = true;
        citem.isNeedTips = true;
        item.UpdateCommonItemSlot(citem);
        string colorString = "00ff13";
        if (mallShopInfo.max_count == 0)
            colorString = "ff0000";
        int minCout = mallShopInfo.max_count;
        int maxCout = mallShopInfo.max_count;
        if (mallShopInfo.person_rules.remaincount >= 99)
        {
            otherInfo.text = "无限制";
            minCout = 1;
            maxCout = 99;
        }
        else
        {
            otherInfo.text = "限购" + mallShopInfo.person_rules.remaincount + "次";
        }
        WhichCurrencys currency = mallShopInfo.which_currencys[0];
        int discount = currency.currency_value * currency.currency_discount;
        if (currency.currency_discount != 100)
        {
            dicountLabel.text = "" + (currency.currency_discount / 10) + "折";
        }
        CurrencyParam dParam;
        dParam = CurrencyParam.Create(currency.currency_type, (currency.currency_value * 1));
        dParam.maskColor = opriceColor;
        dParam.pricePivot = UIWidget.Pivot.Right;
        oPrice.Init(dParam);
        // cPriceObj is placed 30 units above where dPriceObj sits, and cPriceOption is moved to x
        // -45.
        cPriceOption.transform.localPosition = new Vector3(-45, 0, 0);
        dPriceObj.gameObject.SetActive(false);
        cPriceObj.gameObject.transform.localPosition = dPriceObj.gameObject.transform.localPosition + Vector3.up * 30;
        
        flag = (mallShopInfo.person_rules.remaincount != 0);
        buy.isEnabled = flag;

        Pool.GetComponent<UIEventListener>(buy).onClick = (obj) => {
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/Mall/ShopPanel";
            closeParam.funEx = pageIndex.ToString();
            // Unlike SetInfo, the currency number in the tuple is always 1, not taken from the
            // currency entry.
            ShopItemDialog.Show(ShopItemDialogParams.Create().SetGoodsID(mallShopInfo.goods_id).SetMaxNum(maxCout).SetMinNum(minCout).SetNum(minCout).SetShowCurrencyList(new string[] { currency.currency_type }).SetEnableCurrencyList(new ShopItemCurrency[] { ShopItemCurrency.Create(currency.currency_type, discount, null, 100) }).SetExParams(Tuple<long, byte>.Create(mallShopInfo.id, 1)).SetCloseParam(closeParam).SetOnBuy((shopItemEvent) => {
                Tuple<long, byte> exParam = (Tuple<long, byte>)shopItemEvent.exParams;
                // 购买
                MallBuyshopReq req = new MallBuyshopReq();
                req.shopid = exParam.Item1;
                req.number = shopItemEvent.num;
                req.currency_no = exParam.Item2;
                Facade.Instance.SendNotification(MallCommand.NAME, req, "mall_buy_req");
            }));
        };
    }

    /// <summary>
    /// Shows one undiscounted price using the same single-price layout as SetClashMallInfo. The
    /// button is enabled only when status is 0.
    /// </summary>
    public void SetDungeonMallInfo(NetProtocol.ProbabilityShopInfo mallShopInfo, int pageIndex)
    {
        levelLimit.gameObject.SetActive(false);
        hasBuy.gameObject.SetActive(false);
        CommonItem citem;
        citem = new CommonItem(mallShopInfo.goodsid, (int)(short)mallShopInfo.number);
        citem.itemNameLabel = itemName;
        citem.isGradientItemName = true;
        citem.isNeedTips = true;
        citem.isShowItemName = true;
        item.UpdateCommonItemSlot(citem);
        otherInfo.text = string.Empty;

       CurrencyParam dParam = CurrencyParam.Create(mallShopInfo.currency_type, (mallShopInfo.currency_value * 1));
        dParam.maskColor = opriceColor;
        dParam.pricePivot = UIWidget.Pivot.Right;
        oPrice.Init(dParam);
        cPriceOption.transform.localPosition = new Vector3(-45, 0, 0);
        dPriceObj.gameObject.SetActive(false);
        cPriceObj.gameObject.transform.localPosition = dPriceObj.gameObject.transform.localPosition + Vector3.up * 30;

        flag = (mallShopInfo.status == 0);
        buy.isEnabled = flag;

        Pool.GetComponent<UIEventListener>(buy).onClick = (obj) => {
            CloseParam closeParam = new CloseParam();
            closeParam.name = "UI/Prefab/Mall/ShopPanel";
            closeParam.funEx = pageIndex.ToString();
            // The quantity is fixed at 1. The callback passes only the shop id to MallManager and
            // does not use the selected quantity or currency.
            ShopItemDialog.Show(ShopItemDialogParams.Create().SetGoodsID(mallShopInfo.goodsid).SetMaxNum(1).SetMinNum(1).SetNum(1).SetItemNum(mallShopInfo.number).SetShowCurrencyList(new string[] { mallShopInfo.currency_type }).SetEnableCurrencyList(new ShopItemCurrency[] { ShopItemCurrency.Create(mallShopInfo.currency_type, mallShopInfo.currency_value, null, 1) }).SetExParams(Tuple<long, byte>.Create(mallShopInfo.shopid, 0)).SetCloseParam(closeParam).SetOnBuy((shopItemEvent) => {
                Tuple<long, byte> exParam = (Tuple<long, byte>)shopItemEvent.exParams;
                ManagerTemplate<MallManager>.instance.BuyDungeonPointMallItem(exParam.Item1);
            }));
        };
    }

	/// <summary>
	/// Sets the all shop info.
	/// 客户端商城初始化视图
	/// </summary>
	/// <param name="mallShopInfo">Mall shop info.</param>
	public void SetAllShopInfo(NetProtocol.NewShopGoodsInfo mallShopInfo, int pageIndex)
    {
        // A null record leaves the row as it was. Otherwise the labels and the level marker are
        // cleared first, because a pooled row may still show an earlier record.
        if (mallShopInfo == null) return;
        this.dicountLabel.text = string.Empty;
        levelLimit.gameObject.SetActive(false);
        this.otherInfo.text = string.Empty;
        // can_buy 1 shows the bought marker. The button is enabled only for can_buy 0, and flag is
        // set the same way below.
        this.hasBuy.gameObject.SetActive(mallShopInfo.can_buy == 1);
        this.buy.isEnabled = mallShopInfo.can_buy == 0;

        CommonItem citem = new CommonItem(mallShopInfo.goods_id, (int)(short)mallShopInfo.number);
        citem.isNeedTips = true;
        citem.isShowItemName = false;
        this.item.UpdateCommonItemSlot(citem);
        // The name comes from the goods config, because the slot is told not to show its own name.
        // If no config exists, the previous text stays.
        Config.Goodscfg goodsInfo = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(mallShopInfo.goods_id);
        if (goodsInfo != null)
        {
            itemName.text = goodsInfo.goodsName;
        }
        // 99999 means no limit and shows nothing. Otherwise the remaining count is number minus
        // buy_times: a limit of 5 with 3 bought shows 2. A remaining count of 0 shows the sold-out
        // text instead.
        if (mallShopInfo.number_limit != null)
        {
            if (mallShopInfo.number_limit.number == 99999)
            {
                otherInfo.text = string.Empty;
            }
            else
            {
                int count = mallShopInfo.number_limit.number - mallShopInfo.buy_times;
                otherInfo.text = "限购" + count + "个";
                if (count == 0)
                {
                    otherInfo.text = "已售罄";
                }
            }
        }

        // Only the first buy condition is checked. When the player is under that level, the level
        // text replaces any limit text set above.
        if (mallShopInfo.buy_conds.Length > 0 && PlayerManager.me.lv < mallShopInfo.buy_conds[0].value) //充值等级限制
        {
            this.levelLimit.gameObject.SetActive(true);
            otherInfo.text = "Lv" + mallShopInfo.buy_conds[0].value;
        }

        // Picks the first price the player can currently afford, and falls back to price[0] when
        // none is affordable. Example: with [gold 100, gem 10] and 50 gold and 20 gems, gem 10 is
        // shown.
        string costType = mallShopInfo.price[0].type;
        int costValue = mallShopInfo.price[0].value;
        {
            foreach (ClientCurrency currency in mallShopInfo.price)
            {
                if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currency.type) >= currency.value)
                {
                    costType = currency.type;
                    costValue = currency.value;
                    break;
                }
            }
        }

        CurrencyParam dParam = CurrencyParam.Create(costType, (costValue));
        // Example: 10 with discount 80 gives 10*80/100=8.
        CurrencyParam oParam = CurrencyParam.Create(costType, (costValue* mallShopInfo.discount / 100));
        oParam.showIcon = false;
		oParam.maskColor = opriceColor;
        oParam.fontSize = opriceFontSize;
        oParam.pricePivot = UIWidget.Pivot.Right;       
		dParam.maskColor = dpriceColor;
        dParam.fontSize = dpriceFontSize;
        // With no discount the base price and the discount hint are hidden. Otherwise the base
        // price is struck through, the hint follows the config flag, and the hint text is
        // discount/10, so 80 becomes 8.
        if (mallShopInfo.discount == 100)
        {
            dParam.showPrice = false;
            DiscountHint.SetActive(false);
        }
        else
        {
            dParam.bbcode = "[s]";
            DiscountHint.SetActive(ManagerTemplate<MallManager>.instance.GetAllShopGoodsInfoByID(mallShopInfo.shop_goods_id).isShowDiscountHint == 1);
            DiscountHintDesc.text = (mallShopInfo.discount/10).ToString();

        }
        oPrice.Init(oParam);
        dPrice.Init(dParam);

        flag = (mallShopInfo.can_buy == 0);
        this.buy.isEnabled = flag;

        Pool.GetComponent<UIEventListener>(buy).onClick = (obj) => {
			List<string> showCurrencyList = new List<string>();
			List<ShopItemCurrency> enableCurrencyList = new List<ShopItemCurrency>();
			// The dialog lists every price currency, whether or not the player can afford it. Each
			// is passed with its type as the third argument, and the chosen optionData is read
			// back as the cost type string.
			for(int i = 0; i < mallShopInfo.price.Length; i++){
				showCurrencyList.Add(mallShopInfo.price[i].type);
                int cprice =GetDiscountValue(mallShopInfo.price[i].value, mallShopInfo.discount);
                enableCurrencyList.Add(ShopItemCurrency.Create(mallShopInfo.price[i].type, cprice, mallShopInfo.price[i].type, 100));
            }
			CloseParam closeParam = new CloseParam();
			// This row returns to a different panel than the mall-only Set methods.
			closeParam.name = "UI/Prefab/Npc/ShopComPanel";
			closeParam.funEx = pageIndex.ToString();
			// The maximum quantity is the remaining count. A missing number_limit is treated like
			// the unlimited value 99999, matching the display above.
			ShopItemDialog.Show(ShopItemDialogParams.Create().SetGoodsID(mallShopInfo.goods_id).SetMaxNum((mallShopInfo.number_limit != null ? mallShopInfo.number_limit.number : 99999) - mallShopInfo.buy_times).SetMinNum(1).SetNum(1).SetItemNum(mallShopInfo.number).SetShowCurrencyList(showCurrencyList).SetEnableCurrencyList(enableCurrencyList).SetExParams(mallShopInfo.shop_goods_id).SetCloseParam(closeParam).SetOnBuy((shopItemEvent) => {
				// 购买
                BuyShopGoodsReq req = new BuyShopGoodsReq( );
                // exParams is the shop_goods_id passed through SetExParams, cast back to int. The
                // selected quantity is narrowed to short.
                req.shop_goods_id = (int)shopItemEvent.exParams;
                req.num = (short)shopItemEvent.num;
                req.cost_type = (string)shopItemEvent.optionData;
                ManagerTemplate<MallManager>.instance.BuyAllMallItem(req);
            }));
        };
    }
}
