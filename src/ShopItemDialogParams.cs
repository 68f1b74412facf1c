/*
 * Holds the data for the goods dialog and the event objects its callbacks take.
 * ShopItemDialogParams is a fluent builder: Create returns a fresh instance, and each Set method
 * stores a value and returns the same object so calls can be chained. Read-only properties expose
 * the values to the dialog, which receives the object through ShopItemDialog.Show.
 * ShopItemBuyEvent and ShopItemCancelEvent are plain carriers for the OnBuy and OnCancel
 * callbacks.
 */
using System;
using System.Collections.Generic;
using Config;


/// <summary>
/// All fields are public and unchecked; whoever builds the event decides their contents.
/// </summary>
public class ShopItemBuyEvent
{
    /// <summary>
    /// 商品ID
    /// </summary>
    public long goodsID;
    /// <summary>
    /// 购买数量
    /// </summary>
    public int num;
    /// <summary>
    /// 额外参数
    /// </summary>
    public object exParams;
    /// <summary>
    /// 可用货币列表<ShopItemCurrency>
    /// </summary>
    /// <remarks>
    /// 用户自定义当前支持的货币列表，当前最多支持3种货币类型的购买.
    /// </remarks>
    public object optionData;
    /// <summary>
    /// 当前对象列表
    /// </summary>
    public Panel panel;
}
/// <remarks>
/// 取消最基本的功能就是关闭当前对话框.
/// </remarks>
public class ShopItemCancelEvent
{
    /// <summary>
    /// 商品ID
    /// </summary>
    public long goodsID;
    /// <summary>
    /// 赠送数量
    /// </summary>
    public int num;
    /// <summary>
    /// 额外参数
    /// </summary>
    public object exParams;
    /// <summary>
    /// 当前对象列表
    /// </summary>
    public Panel panel;
}

/// <summary>
/// 商品展示框所用参数
/// </summary>
public class ShopItemDialogParams
{
    /// <summary>
    /// 最小购买数量默认值.
    /// </summary>
    private const int MIN_NUM = 1;
    /// <summary>
    /// 因为这个参数重要,所以采用强制带参数的方式.
    /// </summary>
    private long goodsID;
    /// <summary>
    /// 购买数量
    /// </summary>
    private int num = 1;
    /// <summary>
    /// 限制数量
    /// </summary>
    private int limitNum = -1;
    /// <summary>
    /// 最小数量
    /// </summary>
    private int minNum = MIN_NUM;
    /// <summary>
    /// 最大数量
    /// </summary>
    ///<remarks>
    /// setter方法没有对最小值做验证，这里请注意参数的逻辑关系，以免造成非预期结果。
    ///</remarks>
    private int maxNum = 99;
    /// <summary>
    /// 当前背包物品数量
    /// </summary>
    private int itemNum = -1;
    /// <summary>
    /// 展示货币类型的列表
    /// </summary>
    private List<String> showCurrencyList;
    /// <summary>
    /// 可支付货币列表
    /// </summary>
    private List<ShopItemCurrency> enableCurrencyList = null;
    /// <summary>
    /// 扩展参数
    /// </summary>
    private object exParams;
    /// <summary>
    /// 购买事件
    /// </summary>
    private Action<ShopItemBuyEvent> onBuy = null;
    /// <summary>
    /// 取消事件
    /// </summary>
    private Action<ShopItemCancelEvent> onCancel = null;
    private CloseParam closeParam;

    /// <summary>
    /// The private constructor means instances come only from Create.
    /// </summary>
    private ShopItemDialogParams() { }
    public static ShopItemDialogParams Create()
    {
        return new ShopItemDialogParams();
    }
    /// <summary>
    /// The close parameter is stored and passed through unchanged.
    /// </summary>
    public ShopItemDialogParams SetCloseParam(CloseParam _closeParam)
    {
        this.closeParam = _closeParam;
        return this;
    }
    public ShopItemDialogParams SetGoodsID(long goodsID)
    {
        this.goodsID = goodsID;
        return this;
    }
    /// <summary>
    /// Zero or negative counts become 1, so SetNum(0) stores 1; there is no upper check against
    /// MaxNum.
    /// </summary>
    public ShopItemDialogParams SetNum(int num)
    {
        if (num <= 0)
        {
            num = MIN_NUM;
        }
        this.num = num;
        return this;
    }
    /// <summary>
    /// Stored as given; the default of -1 stays until this is called.
    /// </summary>
    public ShopItemDialogParams SetLimitNum(int limitNum)
    {
        this.limitNum = limitNum;
        return this;
    }
    /// <summary>
    /// Zero or negative maxima become 1, e.g. SetMaxNum(-3) stores 1.
    /// </summary>
    public ShopItemDialogParams SetMaxNum(int maxNum)
    {
        if (maxNum <= 0)
        {
            maxNum = MIN_NUM;
        }
        this.maxNum = maxNum;
        return this;
    }
    /// <summary>
    /// Stored unchecked: zero or negative values are kept as given.
    /// </summary>
    public ShopItemDialogParams SetMinNum(int minNum)
    {
        this.minNum = minNum;
        return this;
    }
    /// <summary>
    /// Copies the sequence into a new list, so later changes to the caller's collection don't reach
    /// these params; a null argument throws ArgumentNullException from the List constructor.
    /// </summary>
    public ShopItemDialogParams SetShowCurrencyList(IEnumerable<String> _showCurrencyList)
    {
        if (this.showCurrencyList != null)
        {
            this.showCurrencyList = null;
        }
        this.showCurrencyList = new List<String>(_showCurrencyList);
        return this;
    }
    /// <summary>
    /// Copies into a new list in the same way as SetShowCurrencyList.
    /// </summary>
    public ShopItemDialogParams SetEnableCurrencyList(IEnumerable<ShopItemCurrency> _enableCurrencyList)
    {
        if (this.enableCurrencyList != null)
        {
            this.enableCurrencyList = null;
        }
        this.enableCurrencyList = new List<ShopItemCurrency>(_enableCurrencyList);
        return this;
    }
    public ShopItemDialogParams SetExParams(object _exParams)
    {
        this.exParams = _exParams;
        return this;
    }

    public ShopItemDialogParams SetOnBuy(Action<ShopItemBuyEvent> _onBuy)
    {
        this.onBuy = _onBuy;
        return this;
    }

    public ShopItemDialogParams SetOnCancel(Action<ShopItemCancelEvent> _onCancel)
    {
        this.onCancel = _onCancel;
        return this;
    }

    /// <summary>
    /// The default of -1 stays if this is never called.
    /// </summary>
    public ShopItemDialogParams SetItemNum(int itemNum)
    {
        this.itemNum = itemNum;
        return this;
    }

    /// <summary>
    /// 商品ID
    /// </summary>
    public long GoodsID
    {
        get
        {
            return this.goodsID;
        }
    }
    /// <summary>
    /// 当前数量
    /// </summary>
    public int Num
    {
        get
        {
            return this.num;
        }
    }
    /// <summary>
    /// 最小购买数
    /// </summary>
    public int MinNum
    {
        get
        {
            return this.minNum;
        }
    }
    /// <summary>
    /// 限制数量
    /// </summary>
    public int LimitNum
    {
        get
        {
            return this.limitNum;
        }
    }
    /// <summary>
    /// 最大购买数
    /// </summary>
    public int MaxNum
    {
        get
        {
            return this.maxNum;
        }
    }
    /// <summary>
    /// 当前背包物品数量
    /// </summary>
    public int ItemNum
    {
        get
        {
            return this.itemNum;
        }
    }
    /// <summary>
    /// 展示货币类型的列表，这里的值其实也来自数据库的枚举类型,如果为空，则采用当前商品所配置列表中的货币类型
    /// </summary>
    public List<String> ShowCurrencyList
    {
        // Returns the stored list itself, which is null until set, so a caller that changes it
        // changes these params.
        get
        {
            return this.showCurrencyList;
        }
    }
    /// <summary>
    /// 可支付货币列表.
    /// </summary>
    public List<ShopItemCurrency> EnableCurrencyList
    {
        // Returns the stored list itself, which is null until set.
        get
        {
            return this.enableCurrencyList;
        }
    }
    /// <summary>
    /// 额外参数
    /// </summary>
    /// <remarks>
    /// 如果在调用当前方法后需要额外处理 OnOK的参数，这里需要有额外的存储空间
    /// </remarks>
    public object ExParams
    {
        get
        {
            return this.exParams;
        }
    }
    /// <summary>
    /// 购买事件
    /// </summary>
    public Action<ShopItemBuyEvent> OnBuy
    {
        get
        {
            return this.onBuy;
        }
    }
    /// <summary>
    /// 取消事件
    /// </summary>
    public Action<ShopItemCancelEvent> OnCancel
    {
        get
        {
            return this.onCancel;
        }
    }

    public CloseParam CloseParam
    {
        get
        {
            return this.closeParam;
        }
    }
}
