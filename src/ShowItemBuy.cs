/*
 * Runs a shop purchase dialog. Init receives the dialog parameters, fills the item slot and
 * requirement labels, and then sets the quantity. Every quantity change goes through the
 * CurrentNum setter, which clamps the number, enables or disables the buttons and recalculates the
 * price. RefreshSum picks the currency option to show, preferring the first one the player can
 * afford, and currentIndex and currentRate carry that choice to OnBuy and OnMax. Buying or
 * cancelling calls the caller's callback, if one was given, and then closes the panel.
 */
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;
using Config;


public class ShowItemBuy : Panel, IShopItemDialog
{
#region
    
    public ClonePrefab cloneItem;
    public UILabel itemName;
    public UILabel career;
    public UILabel level;
    public UILabel sex;
    public UILabel desc;

    public UIButton subButton;
    public UIButton addButton;
    public UIButton maxButton;
    public UIInput buyNum;
    public UILabel priceSum;
    public GameObject selectZone;

    public UIButton buyButton;
    public UIButton cancelButtion;
    #endregion

    private ShopItemDialogParams _data;

    public ClonePrefab currencyIconClone;

    public ClonePrefab currencyValueClone;

    public Color currencyColor;

    public Color currencyInvalidColor;
    
    /// <summary>
    /// Index into EnableCurrencyList of the option used for pricing, buying and OnMax. RefreshSum
    /// and the toggle handler change it.
    /// </summary>
    private int currentIndex;

    /// <summary>
    /// Divisor applied to the chosen option's CurrencyValue. It is kept in step with currentIndex.
    /// </summary>
    private int currentRate;

    /// <summary>
    /// Order matters: _data must be set before the helpers read it. currentIndex is reset to 0 so
    /// that the CurrentNum assignment can already call RefreshSum with a valid index.
    /// </summary>
    void IShopItemDialog.Init(ShopItemDialogParams shopItemDialogParams)
    {
        currentIndex = 0;
        currentRate = 1;
        _data = shopItemDialogParams;
        InitItem();
        InitItemInfo();
        InitOptions();
        CurrentNum = shopItemDialogParams.Num;
        SelectOption();
        RefreshSum();
    }

    private CurrencyOption _currencyIcon
    {
        get
        {
            return currencyIconClone.GetObject<CurrencyOption>(true);
        }
    }

    private CurrencyOption _currencyValue
    {
        get
        {
            return currencyValueClone.GetObject<CurrencyOption>(true);
        }
    }

    private CommonItemSlot item
    {
        get
        {
            return cloneItem.GetObject<CommonItemSlot>(true);
        }
    }


    private int _currentNum;

    private int CurrentNum
    {
        get { return _currentNum; }

        // Clamps in this order: cap at 999, raise to MinNum, then cap at MaxNum only when LimitNum
        // is zero or more. For example, MinNum 1, MaxNum 50, LimitNum 10 and input 60 give 50, and
        // because 50 exceeds 10 the buy button is disabled. A negative LimitNum means no limit:
        // MaxNum is not applied here and buying stays enabled.
        set
        {
            //原始输入的数据
            value = Mathf.Min(999, value);

            //物品购买的最小数量
            if (value < _data.MinNum) value = _data.MinNum;
            
            //最大购买数量
            if (_data.LimitNum >= 0 && _data.MaxNum <= value) value = _data.MaxNum;

            //限制数量
            bool limitNum;
            if (_data.LimitNum < 0) //限制值小于0
            {
                limitNum = true;
            } 
            else  //限制值大于等于0
            {
                limitNum = value <= _data.LimitNum;
            }

            buyButton.isEnabled = limitNum;

            //刷新界面显示
            _currentNum = value;
            buyNum.value = value.ToString();
            RefreshChangeButton(value);
            // A negative currentIndex skips only the price refresh; the stored value, input text
            // and button states above are still updated.
            if (currentIndex < 0)
            {
                return;
            }
            RefreshSum();
        }
    }
    //刷新增减按钮状态
    private void RefreshChangeButton(int value)
    {
        // Both buttons preview the next step: sub needs value-1 to stay at or above MinNum, and
        // add needs value+1 within MaxNum. At 999 add can still be enabled, but the setter then
        // caps the result back to 999.
        subButton.isEnabled = value - 1 >= _data.MinNum;
        addButton.isEnabled = value + 1 <= _data.MaxNum && value <= 999;
    }

    //刷新费用
    //计算费用时不会修改currentIndex的数量
    //只有点击选项触发后才会切换所要使用的货币类型
    private int Sum(int index, int num, int rate)
    {
        // Integer arithmetic, multiplying before dividing: CurrencyValue 30, num 5 and rate 4 give
        // 150 / 4 = 37, and the remainder is dropped.
        return _data.EnableCurrencyList[index].CurrencyValue * num / rate;
    }
    private int Sum()
    {
        // Price for the currently selected option, the current quantity and the stored rate.
        return Sum(currentIndex, CurrentNum, currentRate);
    }
    private void RefreshSum()
    {
        //尝试找出能购买的选项，如果没有找到，造成保留上次所点击选项的效果
        int sum = 0;
        // sum is each option's price under its own rate. The first option whose
        // balance covers it becomes current. EnableCurrencyList must not be empty, since it is
        // indexed right after the loop.
        for (var i = 0; i < _data.EnableCurrencyList.Count; i++)
        {
            sum = Sum(i, CurrentNum, _data.EnableCurrencyList[i].Rate);
            if (PlayerManager.instance.GetPlayerMoney(_data.EnableCurrencyList[i].Item1) >= sum)
            {
                currentIndex = i;
                break;
            }
        }

        // If no option was affordable, currentIndex keeps its previous value, so that option is
        // shown with the invalid colour.
        ShopItemCurrency option = _data.EnableCurrencyList[currentIndex];
        // The rate is read first, then sum is recomputed for the chosen option.
        currentRate = option.Rate;
        sum = Sum();
        // Two parameter sets carry the same price. The one passed to _currencyIcon hides the
        // price. The one passed to _currencyValue hides the icon and carries the centred pivot and
        // the mask colour.
        var currencyValueParam = CurrencyParam.Create(option.CurrencyType, sum);
        currencyValueParam.showPrice = false;
        var currencyIconParam = CurrencyParam.Create(option.CurrencyType, sum);
        currencyIconParam.showIcon = false;
        // The mask colour reflects whether the balance read through GetProperty covers the sum.
        if (PlayerManager.instance.GetProperty<int>(option.CurrencyType) >= sum)
        {
            currencyIconParam.maskColor = currencyColor;
        }
        else
        {
            currencyIconParam.maskColor = currencyInvalidColor;
        }
        currencyIconParam.pricePivot = UIWidget.Pivot.Center;
        _currencyIcon.Init(currencyValueParam, false, false, false); //货币文字与数字用的同一个模版
        _currencyValue.Init(currencyIconParam, false, false, false); //货币文字与数字用的同一个模版
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(addButton).onClick = OnAdd;
        Pool.GetComponent<UIEventListener>(maxButton).onClick = OnMax;
        Pool.GetComponent<UIEventListener>(subButton).onClick = OnSub;
        Pool.GetComponent<UIEventListener>(buyButton).onClick = OnBuy;
        Pool.GetComponent<UIEventListener>(cancelButtion).onClick = OnCancel;
    }

    private void OnCancel(GameObject go)
    {
        if (_data.OnCancel != null)
        {
            var shopItemCancelEvent = new ShopItemCancelEvent();
            shopItemCancelEvent.goodsID = _data.GoodsID;
            // The cancel event reports the quantity originally passed in, not CurrentNum.
            shopItemCancelEvent.num = _data.Num;
            shopItemCancelEvent.exParams = _data.ExParams;
            shopItemCancelEvent.panel = this;
            _data.OnCancel(shopItemCancelEvent);
        }
        // The panel closes whether or not a cancel callback was given.
        UIManager.instance.CloseUIPanel(this, true);
    }

    private void OnBuy(GameObject go)
    {
        ShopItemCurrency shopItemCurrency = _data.EnableCurrencyList[currentIndex];
        string currencyType = shopItemCurrency.CurrencyType;
        var sum = Sum();
        // The balance is checked again at purchase time against the currently selected option and
        // rate.
        int count = PlayerManager.instance.GetProperty<int>(currencyType);
        
        // When funds fall short, the dialog stays open and shows a tip with the currency text.
        // Only the "gold" currency also opens the recharge panel with CloseParam.
        if (count < sum)
        {
            TipsManager.ShowTip(2321, CurrencyUtil.GetCurrencyText(currencyType));
            if (currencyType == "gold") JumpChargePanel.Show(_data.CloseParam);
            return;
        }

        // The buy event carries the chosen quantity and the selected option's Data. The panel
        // closes afterwards even when no callback was given.
        if (_data.OnBuy != null)
        {
            var eventParams = new ShopItemBuyEvent();
            eventParams.goodsID = _data.GoodsID;
            eventParams.num = CurrentNum;
            eventParams.exParams = _data.ExParams;
            eventParams.panel = this;
            eventParams.optionData = shopItemCurrency.Data;
            _data.OnBuy(eventParams);
        }
        UIManager.instance.CloseUIPanel(this, true);
    }

    private void OnSub(GameObject go)
    {
        // Stepping goes through the setter, so each click is clamped and refreshes the buttons and
        // the price.
        --CurrentNum;
    }

    private void OnAdd(GameObject go)
    {
        ++CurrentNum;
    }

    private void OnMax(GameObject go)
    {
        //原始数据
        ShopItemCurrency shopItemCurrency = _data.EnableCurrencyList[currentIndex];
        int count = PlayerManager.instance.GetProperty<int>(shopItemCurrency.CurrencyType);

        //消耗数量
        int defaultValue = count / (_data.EnableCurrencyList[currentIndex].CurrencyValue / shopItemCurrency.Rate);

        CurrentNum = defaultValue <= _data.MaxNum ? defaultValue : _data.MaxNum;
    }

    //初始化物品槽信息
    private void InitItem()
    {
        var id = _data.GoodsID; //物品ID
        var itemNum = _data.ItemNum; //物品数量
        // ItemNum is narrowed to short for the CommonItem constructor.
        var commonItem = new CommonItem(id, (short) itemNum);
        commonItem.itemNameLabel = itemName;
        commonItem.isNeedTips = true;
        commonItem.isShowItemName = true;
        item.UpdateCommonItemSlot(
            commonItem, CommonItemSlot.ShowLevelType.strength);
    }

    //初始化物品基本信息
    private void InitItemInfo()
    {
        var goodCfg = ItemManager.instance.GetGoodsCfg(_data.GoodsID);
        desc.text = goodCfg.typeDes; //物品详细信息
        string color;
        PlayerAllInfo PlayerInfo = PlayerManager.me;
        // Each requirement label is prefixed with a colour string. It is the valid colour when the
        // requirement is unlimited or met by the current player, and the invalid colour otherwise.
        // Career and sex names come from OTManager keys built from the config id.
        color = GetValidColor(goodCfg.career == ConfigGroup.CAREER_UNLIMITED || PlayerInfo.career == goodCfg.career);
        career.text = color + OTManager.Get("career"+goodCfg.career);

        color = GetValidColor( goodCfg.level <= PlayerInfo.lv);
        level.text = color + goodCfg.level + "级";

        color = GetValidColor(goodCfg.sex == ConfigGroup.SEX_UNLIMITED || goodCfg.sex == PlayerInfo.sex);
        sex.text = color + OTManager.Get("sex" + goodCfg.sex);
    }

    //初始化选项
    private void InitOptions()
    {
        // The handler takes the checked option's Data as an index into EnableCurrencyList.
        // RefreshSum then rescans from the start, so the clicked option stays selected only when
        // no earlier option is affordable.
        ToggleBase.Register(250, e =>
        {
            if (e.currentCheckedObject != null)
            {
                var option = e.currentCheckedObject as ShopItemOption;
                var index = (int) option.Data;
                currentIndex = index;
                currentRate = _data.EnableCurrencyList[currentIndex].Rate;
                RefreshSum();
            }
        });
        //实例货币
        int enableCurrencyIndex;
        _data.ShowCurrencyList.ForEach(e =>
        {
            enableCurrencyIndex =
                _data.EnableCurrencyList.FindIndex(f => f.CurrencyType == e); //在可购买范围找出与ShowCurrency相同的货币选项
            ShopItemCurrency shopItemCurrency = _data.EnableCurrencyList.Find(f => f.CurrencyType == e);

        });
    }

    //输入改变时调用
    public void OnInputChanged()
    {
        //判断是否为纯数字
        int length = buyNum.label.text.Length;
        // An empty field disables buying and leaves CurrentNum unchanged.
        if (length == 0) {
            buyButton.isEnabled = false;
            return;
        }

        // "0" and a lone minus sign are rewritten to "1" before parsing.
        if (buyNum.label.text == "0" || buyNum.label.text == "-")
        {
            buyNum.label.text = "1";

        }
        CurrentNum = int.Parse(buyNum.label.text);

        // The setter caps at MaxNum only when LimitNum is non-negative, so this second cap also
        // covers the unlimited case.
        if (CurrentNum >= _data.MaxNum) {
            CurrentNum = _data.MaxNum;
        }
    }

    //选项被选中之后改变CurrentIndex的数值
    private void SelectOption()
    {
        ShopItemOption shopItemOption = null;
        if (shopItemOption == null)
        {
            shopItemOption = null;
        }

        if (shopItemOption != null)
        {
            shopItemOption.Trigger();
        }
    }

    /// <summary>
    /// Returns a colour string that callers put in front of label text.
    /// </summary>
    private string GetValidColor(bool isValid)
    {
        if (isValid)
        {
            return ColorConst.colorStringA;
        }
        return ColorConst.colorString07;
    }

    private string GetNumColor(bool isValid)
    {
        if (isValid)
        {
            return ColorConst.colorStringA;
        }
        return ColorConst.colorString07;
    }

}
