/*
 * Displays one festival shop good: its item slot, name, remaining purchase limit, struck-through
 * original price, discounted price and discount label. SetData fills these from the server goods
 * info and decides whether the buy button is enabled; OnClickedBuy opens the shared purchase
 * dialog with every price type of the stored info and, on confirm, sends a buy request through
 * MallManager. SetData must run before a click, since OnClickedBuy reads curShopInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class FestivalShopItem : MonoBehaviour {
    public ClonePrefab itemCP;
    public ClonePrefab oPriceCP;
    public ClonePrefab dPriceCP;

    public UILabel dicountLabel;
    public UISprite dicountIcon;

    public UILabel txtItemName;

    public UILabel txtLimitCount;
    public UIButton btnBuy;

    public int discountSize;
    public Color discountColor;
    public int nowPriceSize;
    public Color nowPriceColor;

    NetProtocol.NewShopGoodsInfo curShopInfo;
    Config.CfgNewShopGoods cfgShop;

    /// <summary>
    /// Each read fetches the slot object from its ClonePrefab again.
    /// </summary>
    CommonItemSlot item { get { return itemCP.GetObject<CommonItemSlot>(true); } }
    CurrencyOption oPrice { get { return oPriceCP.GetObject<CurrencyOption>(true); } }
    CurrencyOption dPrice { get { return dPriceCP.GetObject<CurrencyOption>(true); } }

    void Start() {
        Pool.GetComponent<UIEventListener>(btnBuy).onClick = OnClickedBuy;
    }

    void OnClickedBuy(GameObject go) {
        CloseParam cp = new CloseParam();
        cp.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        cp.funEx = "8";
        List<string> szShowCurrencyList = new List<string>();
        List<ShopItemCurrency> szEnableCurrencyList = new List<ShopItemCurrency>();
        int price;
        for (int i = 0; i < curShopInfo.price.Length; ++i) {
            szShowCurrencyList.Add(curShopInfo.price[i].type);
            // The price passed here is value times discount with no division, unlike the displayed
            // price, e.g. 200 at discount 80 is passed as 16000.
            price = GetDiscountValue(curShopInfo.price[i].value, curShopInfo.discount);
            szEnableCurrencyList.Add(ShopItemCurrency.Create(curShopInfo.price[i].type, price, curShopInfo.price[i].type, 100));
        }

        ShopItemDialog.Show(ShopItemDialogParams.Create()
            .SetGoodsID(curShopInfo.goods_id)
            .SetMaxNum(curShopInfo.number_limit.number - curShopInfo.buy_times)
            .SetMinNum(1)
            .SetNum(1)
            .SetItemNum(curShopInfo.number)
            .SetShowCurrencyList(szShowCurrencyList)
            .SetEnableCurrencyList(szEnableCurrencyList)
            .SetExParams(curShopInfo.shop_goods_id)
            .SetCloseParam(cp)
            .SetOnBuy((ShopItemBuyEvent shopItemEvent) => {
                var buyMsg = new NetProtocol.BuyShopGoodsReq();
                // exParams carries the shop_goods_id set by SetExParams, the chosen currency type
                // comes back in optionData, and the quantity is narrowed to short.
                buyMsg.shop_goods_id = (int)shopItemEvent.exParams;
                buyMsg.num = (short)shopItemEvent.num;
                buyMsg.cost_type = (string)shopItemEvent.optionData;
                ManagerTemplate<MallManager>.instance.BuyAllMallItem(buyMsg);
            }));
    }

    public void SetData(NetProtocol.NewShopGoodsInfo shopInfo, bool isCanBuy) {
        var goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(shopInfo.goods_id);
        // An unknown goods id leaves the row's previous contents and curShopInfo unchanged.
        if (goodsCfg == null) return;

        cfgShop = ManagerTemplate<MallManager>.instance.GetAllShopGoodsInfoByID(shopInfo.shop_goods_id);
        // isCanBuy sets the button first; a remaining count of zero or less then forces it off.
        btnBuy.isEnabled = isCanBuy;
        curShopInfo = shopInfo;
        int count = shopInfo.number_limit.number - shopInfo.buy_times;

        string countInfo = string.Empty;
        if (count > 0) {
            countInfo = count.ToString();
            if (isCanBuy) {
                btnBuy.isEnabled = true;
            }
        } else {
            // Sold-out counts are wrapped in an NGUI color tag and can show zero or a negative
            // number.
            countInfo = "[CD5C5C]" + count + "[-]";
            btnBuy.isEnabled = false;
        }

        txtLimitCount.text =  string.Format("限购：{0}/{1}",countInfo,  shopInfo.number_limit.number);

        if (goodsCfg != null) {
            CommonItem commonItem = new CommonItem(shopInfo.goods_id, -1);
            commonItem.itemNameLabel = txtItemName;
            commonItem.isGradientItemName = false;
            commonItem.isNeedTips = true;
            commonItem.isShowItemName = true;

            item.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);

            // Only the first price entry is displayed.
            int value = shopInfo.price[0].value;
            int num = shopInfo.discount;
            int price = GetDiscountValue(value, num);

            CurrencyParam oPriceParam = CurrencyParam.Create(shopInfo.price[0].type, value);
            // The original price is drawn with the NGUI strikethrough tag.
            oPriceParam.bbcode = "[s]";
            oPriceParam.maskColor = discountColor;
            oPriceParam.fontSize = discountSize;
            oPrice.Init(oPriceParam, false, false, false);

            // Discount works as a percentage here: value 200 at discount 80 gives 16000 / 100 =
            // 160 after integer division.
            CurrencyParam dPriceParam = CurrencyParam.Create(shopInfo.price[0].type, price / 100);
            dPriceParam.maskColor = nowPriceColor;
            dPriceParam.fontSize = nowPriceSize;
            dPriceParam.showIcon = false;
            dPrice.Init(dPriceParam, false, false, false);

            // The label divides the percentage by ten: discount 80 shows 8折, and 75 shows 7折
            // because of integer division.
            dicountLabel.text = (num / 10).ToString() + "折";
            dicountIcon.gameObject.SetActive(true);
        }
    }

    int GetDiscountValue(int value, int discount) {
        return value * discount;
    }
}
