/*
 * Displays one level-purchase offer and sends its purchase request. UpdateContent stores the
 * server item, looks up its config by id, and then redraws prices, goods, button state and
 * countdown. The countdown coroutine rewrites the remaining time once per second against server
 * time. The buy click is wired in OnEnable and unwired in OnDisable, so repeated enables do not
 * stack handlers. It checks the deadline and the player's balance before sending LV_BUY_REQ with
 * the item id.
 */
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using UnityEngine;

public class LevelBuyItem : MonoBehaviour
{
    #region Members

    // 即将涨价倒计时
    public UILabel countDownTxt;

    // 商品名称
    public UILabel goodsNameTxt;

    // 商品展示
    public ClonePrefab goodsClone;

    // 原价
    public ClonePrefab oldPriceClone; 
    
    // 原价值
    public UILabel oldPriceValueTxt;

    // 现价
    public UILabel newPrice;

    // 购买按钮
    public UIButton buyBtn;

    /// <summary>
    /// Config row for the current offer. It is null until UpdateContent runs, so the redraw helpers
    /// depend on that call coming first.
    /// </summary>
    private Config.LvBuyCfg _config;

    private LvBuyItem _info;

    #endregion
    
    #region Methods

    public void UpdateContent(LvBuyItem info)
    {
        _info = info;
        _config = ManagerTemplate<LevelBuyManager>.instance.GetLevelBuyConfig(info.id);
        _UpdateContent();
    }

    private void OnEnable()
    {
        UIEventListener.Get(buyBtn.gameObject).onClick += _OnClickBuyBtn;
    }

    private void OnDisable()
    {
        UIEventListener.Get(buyBtn.gameObject).onClick -= _OnClickBuyBtn;
    }
    
    #endregion

    #region Private Methods
    
    private void _UpdateContent()
    {
        _UpdateCurrency();
        _UpdateGoods();
        _UpdateButtonStatus();
        _StartCountDown();
    }

    private void _UpdateCurrency()
    {
        _UpdateOldCurrency();
        _UpdateNewCurrency();
    }

    private void _UpdateNewCurrency()
    {
        newPrice.text = _config.price.num.ToString();
    }

    private void _UpdateOldCurrency()
    {
        var param = CurrencyParam.Create(_config.price.type, _config.oldPrice);
        param.showPrice = false;
        oldPriceClone.instance.GetComponent<CurrencyOption>().Init(param, false, false, false);

        // NGUI [s]...[/s] markup draws the old price with a strikethrough.
        oldPriceValueTxt.text = "[s]" + _config.oldPrice + "[/s]";
    }

    private void _UpdateGoods()
    {
        goodsClone.instance.GetComponent<CommonItemSlot>()
            .UpdateSlot((long) _config.goods.type, goodsNameTxt, true, _config.goods.num);
    }

    private void _UpdateButtonStatus()
    {
        // Enabled only if the offer is not bought and its deadline is still ahead of server time
        // in seconds.
        buyBtn.isEnabled = _info.is_bought == 0 && _info.time > ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        string tip = _info.is_bought != 0 ? "已购买" : "购买";
        buyBtn.SetButtonLabel(tip);
    }

    private void _StartCountDown()
    {
        // Stops any earlier countdown loop, so calling UpdateContent again leaves only one loop
        // ticking.
        StopAllCoroutines();
        StartCoroutine(_DoStartCountDown());
    }

    private IEnumerator _DoStartCountDown()
    {
        while (true)
        {
            // Remaining seconds are clamped at zero. For example, time 1000 at server second 1010
            // shows 0 rather than -10.
            countDownTxt.text= TimeManager.TimeFormat_Full(Mathf.Max(0,_info.time-ManagerTemplate<TimeManager>.instance.CurServerTimeSec()));
            yield return new WaitForSeconds(1);
        }
    }

    private void _OnClickBuyBtn(GameObject go)
    {
        // Returns early only for an offer that is unbought and past its deadline.
        if (_info.is_bought == 0 && ManagerTemplate<TimeManager>.instance.CurServerTimeSec() >= _info.time)
        {
            return;
        }

        int curPrice = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(_config.price.type);
        // Compares the config price with the player's balance in that currency. If the balance is
        // short, it shows tip 232 and sends nothing.
        if (_config.price.num > curPrice)
        {
            TipsManager.ShowTip(232);
            return;
        }

        const int protocol = (int)PBMessageType.LV_BUY_REQ;
        var req = new NetProtocol.LvBuyReq();
        req.id = _info.id;
        ProtocolManager.Send(protocol, req);
    }
    
    #endregion
}
