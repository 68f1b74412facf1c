/*
 * Toggle option that shows a price: Init stores a currency type and a data object and fills two
 * currency views, one without the price and one without the icon. Checking shows the tick and
 * frame sprites and hides the border, and disabling tints all three black.
 */
using UnityEngine;

public class ShopItemOption : ToggleBase
{
    public ClonePrefab clonePrefab;
    public ClonePrefab currencyValuePrefab;
    public UISprite border;
    public UISprite gou;
    public UIButton btn;
    public UISprite kuang;
    private string currencyType;
    private object data;

    public string CurrencyType
    {
        get
        {
            return currencyType;
        }
    }

    public object Data
    {
        get
        {
            return data;
        }
    }

    CurrencyOption currencyOption
    {
        get
        {
            return clonePrefab.GetObject<CurrencyOption>();
        }
    }

    CurrencyOption currencyValue
    {
        get
        {
            return currencyValuePrefab.GetObject<CurrencyOption>();
        }
    }
    protected override void OnInit()
    {
    }

    protected override void OnSetCheckedRender()
    {
        CheckedRender(true);
    }

    protected override void OnCancelCheckedRender()
    {
        CheckedRender(false);
    }

    private void CheckedRender(bool isChecked)
    {
        // While hidden by hideOption, check changes leave all three sprites alone, so they stay
        // hidden.
        if (!isCheckHide)
        {
            gou.gameObject.SetActive(isChecked);
            kuang.gameObject.SetActive(isChecked);
            border.gameObject.SetActive(!isChecked);
        }
    }

    protected override void OnEnableRender()
    {
        kuang.color = Color.white;
        gou.color = Color.white;
        border.color = Color.white;
    }

    protected override void OnDisableRender()
    {
        kuang.color = Color.black;
        gou.color = Color.black;
        border.color = Color.black;
    }

    bool isCheckHide;
    public void hideOption(bool isHide) {
        // The flag is kept so that later check renders do not reveal the sprites; showing again
        // turns all three on whatever the checked state.
        isCheckHide = isHide;
        kuang.gameObject.SetActive(!isHide);
        gou.gameObject.SetActive(!isHide);
        border.gameObject.SetActive(!isHide);
    }

    public void Init(string currencyType, object data, int value)
    {
        this.currencyType = currencyType;
        this.data = data;
        // Two separate params are built from the same type and value, so each view gets its own
        // show flag.
        CurrencyParam param = CurrencyParam.Create(currencyType, value);
        param.showPrice = false;
        currencyOption.Init(param);
        CurrencyParam param2 = CurrencyParam.Create(currencyType, value);
        param2.showIcon = false;
        currencyValue.Init(param2);
        
    }
}
