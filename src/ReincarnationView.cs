/*
 * Runs the reincarnation panel: it shows the current and next level bonuses, the cultivation bar,
 * the exchange cost and the daily exchange count. It also sends exchange or level-up requests to
 * the server. Displayed values come from PlayerManager, and while the panel is enabled its two
 * success events trigger a redraw. The buttons never change the display themselves; they only send
 * requests and wait for those events. The click handlers read the flags and configs cached by the
 * last ExchangeUpdate.
 */
using System;
using UnityEngine;
using Config;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// 转生界面
/// </summary>
public class ReincarnationView : UIViewBase
{
    #region 组件绑定

    private UIButton _btnExchangeCultivation;       // 兑换按钮
    private UIButton _btnReincarnation;             // 转生按钮

    private UISlider _sliderCultivation;            // 修为条
    private UILabel _txtCultivationValue;           // 修为数值文本

    private UILabel _txtPower;                      // 人物战力

    private UILabel _txtExchangeCostEx;             // 兑换消耗文本 经验
    private UILabel _txtExchangeCostMoney;          // 兑换消耗文本 金币
    private UILabel _txtExchangeGetCultivation;     // 兑换获得的修为值文本

    private UILabel _txtRemainExchangeTimes;        // 今日剩余兑换次数

    private ReincarnationPropertyItem _curPropertyItem;   // 当前转生属性条目
    private ReincarnationPropertyItem _nextPropertyItem;   // 下一转生属性条目

    #endregion



    private CfgInner _curInner;                      // 当前转生配置信息
    private CfgInner _nextInner;                     // 下一转生配置信息

    private CfgInnerExchange _cfgInnerExchange;      // 内功兑换配置信息

    /// <summary>
    /// Set in ExchangeUpdate when the current inner value reaches the current level's requirement;
    /// it gates the reincarnation button.
    /// </summary>
    private bool _cultivationEnough;                 // 修为足够标志位

    /// <summary>
    /// True when no exchange config exists for the player's level. The fallback config is then used
    /// only for display.
    /// </summary>
    private bool _curLevelCantExchange;              // 当前等级无法兑换标志位

    /// <summary>
    /// Recomputed from the server's counts in ExchangeUpdate.
    /// </summary>
    private int _remainExchangeTimes = 1;            // 剩余兑换次数


    private void Awake()
    {
        // 绑定组件
        _sliderCultivation = UIUtil.GetChildByName<UISlider>(this.gameObject, "sliderCultivation");
        _txtCultivationValue = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtCultivationValue");
        _txtPower = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtPower");

        _txtExchangeCostEx = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtExchangeCostEx");
        _txtExchangeCostMoney = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtExchangeCostMoney");
        _txtExchangeGetCultivation = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtExchangeGetCultivation");

        _txtRemainExchangeTimes = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtRemainTimes");

        _curPropertyItem = UIUtil.GetChildByName<ReincarnationPropertyItem>(this.gameObject, "originalReincarnationPropertyItem");
        // Init must run before either item's UpdateItem, which PropertyUpdate calls from OnEnable;
        // Unity runs Awake before OnEnable.
        _curPropertyItem.Init();
        _nextPropertyItem = UIUtil.GetChildByName<ReincarnationPropertyItem>(this.gameObject, "nextReincarnationPropertyItem");
        _nextPropertyItem.Init();

        _btnExchangeCultivation = UIUtil.GetChildByName<UIButton>(this.gameObject, "btnExchange");
        _btnReincarnation = UIUtil.GetChildByName<UIButton>(this.gameObject, "btnReincarnation");
        _btnExchangeCultivation.onClick.Add(new EventDelegate(OnClickExchangeCultivation));
        _btnReincarnation.onClick.Add(new EventDelegate(OnClickReincarnation));
    }

    private void OnEnable()
    {
        // Paired with the identical removals in OnDisable, so refreshes happen only while the
        // panel is enabled.
        EventManager.instance.AddEventListener(PlayerManager.instance, "INNER_EXCHANGE_SUCCEED", OnInnerExchange);
        EventManager.instance.AddEventListener(PlayerManager.instance, "INNER_LEVEL_UP_SUCCEED", OnInnerLevelUp);

        UpdatePage();
    }

    private void OnDisable()
    {
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "INNER_EXCHANGE_SUCCEED", OnInnerExchange);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "INNER_LEVEL_UP_SUCCEED", OnInnerLevelUp);
    }

    /// <summary>
    /// 界面更新
    /// </summary>
    private void UpdatePage()
    {
        // Order matters: ExchangeUpdate reads _curInner and _nextInner, which PropertyUpdate
        // loads.
        PropertyUpdate();
        ExchangeUpdate();
    }

    /// <summary>
    /// 属性更新
    /// </summary>
    private void PropertyUpdate()
    {
        _curInner = PlayerManager.instance.GetCurInner();
        _nextInner = PlayerManager.instance.GetNextInner();

        _curPropertyItem.UpdateItem(_curInner);
        _nextPropertyItem.UpdateItem(_nextInner);
    }
    
    /// <summary>
    /// 兑换信息更新
    /// </summary>
    private void ExchangeUpdate()
    {
        int playerLeveL = PlayerManager.me.lv;
        _cfgInnerExchange = PlayerManager.instance.GetInnerExchangeCfg(playerLeveL);
        if (_cfgInnerExchange == null)
        {
            _curLevelCantExchange = true;
            // Falls back to the first table row so the cost labels still have values to show.
            _cfgInnerExchange = PlayerManager.instance.InnerExchangeDataTbl.data[0];
        }
        else
            _curLevelCantExchange = false;

        int cost = _cfgInnerExchange.innerExchangeCost.num;

        _txtExchangeCostEx.text = System.String.Format("[a3bed1]兑换[ff4848]消耗[-]经验：{0}", _cfgInnerExchange.innerExchangeExp);
        // The cost turns red when coins are at or below the cost, so holding exactly the cost also
        // shows red.
        _txtExchangeCostMoney.text = System.String.Format("[a3bed1]兑换[ff4848]消耗[-]金币：{0}{1}", PlayerManager.me.coin <= cost ? "[ff4848]" : string.Empty, cost);
        _txtExchangeGetCultivation.text = System.String.Format("[a3bed1]兑换获得修为：{0}", _cfgInnerExchange.innerExp);

        // 修为条更新
        _txtCultivationValue.text = PlayerManager.me.inner_value + "/" + _curInner.reqInnerValue;
        // For example, inner_value 300 and reqInnerValue 1000 gives 300/1000, a 0.3 bar and not
        // enough cultivation.
        _sliderCultivation.value = (float)PlayerManager.me.inner_value / (float)_curInner.reqInnerValue;
        _cultivationEnough = PlayerManager.me.inner_value >= _curInner.reqInnerValue;

        _btnReincarnation.mLabel.text = _nextInner != null ? "转生" : "已满级";


        PlayerInnerInfoResp resp = PlayerManager.instance.InnerInfoResp;
        // For example, a max of 3 with 3 used gives 0, which shows red and blocks the exchange
        // button.
        _remainExchangeTimes = resp.max_exchange_times - resp.exchange_times;
        _txtRemainExchangeTimes.text = System.String.Format("[a3bed1]今日剩余兑换次数：[-]{0}{1}", _remainExchangeTimes <= 0 ? "[ff4848]" : "[44fd6c]", _remainExchangeTimes);

        

        _txtPower.text = resp.power.ToString();
    }

    /// <summary>
    /// 转生状态更新
    /// </summary>
    /// <param name="args"></param>
    private void OnInnerLevelUp(params object[] args)
    {
        // A level-up changes both level configs, so the whole page is rebuilt, not just the
        // exchange part.
        UpdatePage();
    }

    /// <summary>
    /// 兑换成功回调
    /// </summary>
    /// <param name="args"></param>
    private void OnInnerExchange(params object[] args)
    {
        // 刷新显示面板
        ExchangeUpdate();
    }

    /// <summary>
    /// 兑换按钮点击回调
    /// </summary>
    private void OnClickExchangeCultivation()
    {
        // Checks run in this order: level, then currency, then remaining count. The first failure
        // shows a tip and nothing is sent.
        if (_curLevelCantExchange)
        {
            TipsManager.ShowTip("当前等级无法兑换修为值");
            return;
        }

        // 兑换货币消耗判定
        if (!PlayerManager.instance.CheckCurrencyEnough(_cfgInnerExchange.innerExchangeCost.cur, _cfgInnerExchange.innerExchangeCost.num))
        {
            TipsManager.ShowTip("兑换所需消耗不足");
            return;
        }

        if (_remainExchangeTimes <= 0)
        {
            TipsManager.ShowTip("剩余兑换次数不足");
            return;
        }


        // 发送兑换内功协议
        PlayerInnerExchangeReq req = new PlayerInnerExchangeReq();
        // Sent with no fields set; the panel redraws through OnInnerExchange when
        // INNER_EXCHANGE_SUCCEED arrives.
        ProtocolManager.instance.SendMessage((short)PROTOCOL.CS_PLAYER_INNER_EXCHANGE_REQ, req);
    }

    /// <summary>
    ///  转生按钮点击回调
    /// </summary>
    private void OnClickReincarnation()
    {
        // A null next config means the top level has been reached.
        if (_nextInner == null)
        {
            TipsManager.ShowTip("转生等级已到达满级，无法继续转生");
            return;
        }

        if (!_cultivationEnough)
        {
            TipsManager.ShowTip("转生所需修为值不足");
            return;
        }

        // 发送转生协议
        PlayerInnerUplvReq req = new PlayerInnerUplvReq();
        // Sent with no fields set; the view updates through OnInnerLevelUp when
        // INNER_LEVEL_UP_SUCCEED arrives.
        ProtocolManager.instance.SendMessage((short)PROTOCOL.CS_PLAYER_INNER_UPLV_REQ, req);
    }    

}
