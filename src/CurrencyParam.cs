/*
 * Carries a currency type, an amount and display options to CurrencyOption.Init. The constructor
 * is private, so instances come only from the Create overloads. Each overload funnels into the
 * three-argument form, which sets maskColor to greenColor unless another colour is given.
 */
using PrireLin.Managers;
using UnityEngine;

public class CurrencyParam
{
    //params
    private int goodsID;

    public string currencyType;

    public int value;

    //options
    public UILabel valueLabel;

    public int fontSize;

    /// <summary>
    /// While true, CurrencyOption skips the balance check that would turn the amount red.
    /// </summary>
    public bool isInvalid = true;

    public bool isNumShort = true;

    public Color maskColor = new Color(70f, 253f, 109f, 255f);

    public bool useMaskColor = true;

    /// <summary>
    /// Prefixed to the formatted amount in the label text.
    /// </summary>
    public string bbcode = string.Empty;

    public bool showIcon = true;

    public bool showPrice = true;

    public UIWidget.Pivot pricePivot = UIWidget.Pivot.Left;

    //usable
    public static Color32 greenColor = new Color32(70, 253, 109, 255);

    public static Color32 grayColor = new Color32(163, 190, 209, 255);

    //内部使用
    private CurrencyParam()
    {

    }

    //对外提供的创建货币Param的方法
    public static CurrencyParam Create(Tuple<string, int> currency)
    {
        return Create(currency.Item1, currency.Item2);
    }

    public static CurrencyParam Create(Tuple<int, int> currency)
    {
        return Create(currency.Item1, currency.Item2);
    }

    public static CurrencyParam Create(int goodsID, int value)
    {
        // Ids that CurrencyUtil does not accept as goods become the type string directly; valid
        // ones are converted with G2P.
        if (!CurrencyUtil.isValidG(goodsID))
        {
            return Create(goodsID.ToString(), value);
        }
        else
            return Create(CurrencyUtil.G2P(goodsID), value);
    }

    public static CurrencyParam Create(string currencyType, int value)
    {
        return Create(currencyType, value, greenColor);
    }

    public static CurrencyParam Create(string currencyType, int value, Color color)
    {
        CurrencyParam param = new CurrencyParam();
        param.currencyType = currencyType;
        param.value = value;
        param.maskColor = color;

        return param;
    }
}
