/*
 * Provides mutable two- and three-value generic holders, plus ShopItemCurrency, a three-value
 * holder that names its slots currency type, value and rate and carries one extra untyped object.
 * Instances come from static Create factories that fill the items through their setters.
 * ShopItemCurrency chains setters that each return the same object.
 */
using System;

/// <summary>
/// 两个数据类型元组
/// </summary>
/// <typeparam name="T1"></typeparam>
/// <typeparam name="T2"></typeparam>
public class Tuple<T1, T2>
{
    private T1 _item1;
    private T2 _item2;

    /// <summary>
    /// Protected so outside code goes through Create, while subclasses can still call it.
    /// </summary>
    protected Tuple()
    {
        
    }

    public static Tuple<T1, T2> Create(T1 item1, T2 item2)
    {
        var tuple = new Tuple<T1, T2>()
        {
            Item1 = item1,
            Item2 = item2
        };

        return tuple;
    }

    /// <summary>
    /// Items stay settable after creation, so a shared instance can change under its other holders.
    /// </summary>
    public T1 Item1
    {
        get
        {
            return _item1;
        }
        set
        {
            _item1 = value;
        }
    }

    public T2 Item2
    {
        get
        {
            return _item2;
        }
        set
        {
            _item2 = value;
        }
    }
}

/// <summary>
/// 三个数据类型元组
/// </summary>
/// <typeparam name="T1"></typeparam>
/// <typeparam name="T2"></typeparam>
public class Tuple<T1, T2, T3>
{
    private T1 _item1;
    private T2 _item2;
    private T3 _item3;

    protected Tuple()
    {

    }

    public static Tuple<T1, T2, T3> Create(T1 item1, T2 item2, T3 item3)
    {
        var tuple = new Tuple<T1, T2, T3>()
        {
            Item1 = item1,
            Item2 = item2,
            Item3 = item3
        };

        return tuple;
    }

    public T1 Item1
    {
        get
        {
            return _item1;
        }
        set
        {
            _item1 = value;
        }
    }

    public T2 Item2
    {
        get
        {
            return _item2;
        }
        set
        {
            _item2 = value;
        }
    }

    public T3 Item3
    {
        get
        {
            return _item3;
        }
        set
        {
            _item3 = value;
        }
    }
}
/// <summary>
/// Item1 holds the currency type, Item2 the value and Item3 the rate.
/// </summary>
public class ShopItemCurrency : Tuple<string, int, int>
{
    private object data = null;
    /// <summary>
    /// Public, unlike the base constructor, so a currency can also be built empty and filled
    /// through the setters.
    /// </summary>
    public ShopItemCurrency() : base() { }
    /// <summary>
    /// rate defaults to 1 and _data to null, so passing a type string and 100 gives value 100 and
    /// rate 1.
    /// </summary>
    public static ShopItemCurrency Create(string currencyType, int currencyValue, object _data = null, int rate = 1)
    {
        var tuple = new ShopItemCurrency();
        return tuple.SetCurrencyType(currencyType).
            SetCurrencyValue(currencyValue).
            SetRate(rate).
            SetData(_data);
    }
    public ShopItemCurrency SetCurrencyType(string currencyType)
    {
        this.Item1 = currencyType;
        return this;
    }
    public ShopItemCurrency SetCurrencyValue(int currencyValue)
    {
        this.Item2 = currencyValue;
        return this;
    }
    public ShopItemCurrency SetRate(int rate)
    {
        this.Item3 = rate;
        return this;
    }
    public ShopItemCurrency SetData(object data)
    {
        this.data = data;
        return this;
    }
    public string CurrencyType
    {
        get
        {
            return this.Item1;
        }
    }
    public int CurrencyValue
    {
        get
        {
            return this.Item2;
        }
    }
    public int Rate
    {
        get
        {
            return this.Item3;
        }
    }
    public object Data
    {
        get
        {
            return this.data;
        }
    }
}
