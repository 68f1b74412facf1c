/*
 * Shows the result of a draw and lets the player draw again in the same mode. Show lays out each
 * won item with staggered delays, then works out what a repeat costs. A repeat is free when free
 * times remain and the cooldown is over; otherwise goods are used if enough are held, and currency
 * if not. While a cooldown runs, a coroutine recomputes the cost once it ends, and the repeat
 * button checks affordability, level range and VIP level before sending the request note.
 */
using UnityEngine;
using System.Collections;
using Config;
using PureMVC.Patterns;
using NetProtocol;
using TypeNum = Config.TypeNum;
using PrireLin;
using System.Collections.Generic;
using PrireLin.Managers;

public class LuckyRewardView : Panel
{
    public PoolViewItem poolSingle;
    public PoolViewItem poolMutiple;

    public ClonePrefab currencyCP;
    public UIButton luckyButton;
    public GameObject costGoodsGo;
    public UISprite costGoodsIcon;
    public UILabel costGoodsNumTxt;
    private UILabel luckyBtnText;
    public UIButton exit;

    /// <summary>
    /// Set when a repeat request is sent and cleared by the next Show, so the button stays disabled
    /// until a new result arrives.
    /// </summary>
    private bool _isWaitingForResp = false;

    private PlayerLuckyResp _resp;

    /// <summary>
    /// Extra delay per item. With 0.04 and ten items, the items start at 0, 0.04 and so on up to
    /// 0.36 seconds.
    /// </summary>
    public float delayExtra = 0.04f;
    public float duration = 0.5f;
    public Vector3 picScale = new Vector3(0.65f, 0.65f, 1f);

    private CurrencyOption currency { get { return currencyCP.GetObject<CurrencyOption>(true); } }

    void Awake()
    {
        luckyBtnText = luckyButton.GetComponentInChildren<UILabel>();
    }

    /// <summary>
    /// Whether a repeat draw can be paid right now. _UpdateCost refreshes it, including from the
    /// delayed coroutine.
    /// </summary>
    private bool _canDo = false;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(exit).onClick = (e) =>
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
        };
    }

    internal void Show(PlayerLuckyResp playerLuckyResp)
    {
        _resp = playerLuckyResp;
        //开始显示播放音效
        MusicManager.instance.rewardMusic();

        _isWaitingForResp = false;
        poolSingle.Init();
        poolMutiple.Init();
        PoolViewItem pvi;
        LuckyRewardItem lri;
        // Odd draw types are single draws and even types are ten-draws. For example, type 3 uses
        // the single pool and type 2 uses the multiple pool.
        bool iss = playerLuckyResp.type % 2 == 1;
        if (iss)
        {
            pvi = poolSingle;
            luckyBtnText.text = "再抽一次";
        }
        else
        {
            pvi = poolMutiple;
            luckyBtnText.text = "再抽十次";
        }
        float delay = 0;
        for (int i = 0; i < playerLuckyResp.item.Length; i++)
        {
            lri = pvi.Add<LuckyRewardItem>();
            lri.Show(playerLuckyResp.item[i].type, delay, duration, playerLuckyResp.item[i].num);
            delay += delayExtra;
        }
        pvi.Reposition(true);

        //收费抽取
        var config = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(playerLuckyResp.type);
        // Computed before the click handler is set. The handler reads the field, so a later
        // coroutine refresh changes what a click does.
        _canDo = _UpdateCost();
        Pool.GetComponent<UIEventListener>(luckyButton).onClick = (e) =>
        {
            var pai = PlayerManager.me;
            if (!_canDo)
            {
                // When the draw can't be paid, types up to 2 show one tip and higher types show
                // another.
                if(playerLuckyResp.type <= 2)
                    TipsManager.ShowTip(259);
                else
                    TipsManager.ShowTip(232);
                return;
            }
            if (pai.lv < config.minLv || pai.lv > config.maxLv)
            {
                TipsManager.ShowTip(2633);
                return;
            }
            if (pai.vip < config.vipLv)
            {
                TipsManager.ShowTip(2634);
                return;
            }
            _isWaitingForResp = true;
            luckyButton.isEnabled = !_isWaitingForResp;
            // Reuses the type from the last response, so a repeat draws in the same mode.
            Facade.Instance.SendNotification(LuckyCommand.NAME, (int)playerLuckyResp.type, global::LuckyNotes.LUCKY_REQ);
        };
        luckyButton.isEnabled = !_isWaitingForResp;

        EventManager.instance.DispatchEvent(ManagerTemplate<LuckyManager>.instance, LuckyNotes.EVENT_LUCKY_REWARD_SHOW_FINISHED);
    }

    private bool _UpdateCost()
    {
        var config = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(_resp.type);

        // Stops any pending cooldown coroutine, so only one delayed refresh is waiting at a time.
        StopAllCoroutines();
        //检查免费抽取次数
        var restFreeTimes = ManagerTemplate<LuckyManager>.instance.GetRestTimes(config.id);
        // No free times means a paid cost. Free times with a cooldown at or below 0 means a free
        // draw. Otherwise the paid cost shows now and is rechecked after t seconds.
        if (restFreeTimes <= 0)
            return _UpdateCostNotFreely(config);

        //还有免费抽取次数时
        var t = ManagerTemplate<LuckyManager>.instance.GetCD(config.id);
        if (t <= 0)
        {
            _UpdateCostFreely(config);
            return true;
        }
        StartCoroutine(_UpdateConstDelayly(t));
        return _UpdateCostNotFreely(config);
    }

    /// <summary>
    /// Waits t seconds, then recomputes cost and affordability. _UpdateCost may start another wait
    /// if the cooldown is still running.
    /// </summary>
    private IEnumerator _UpdateConstDelayly(float t)
    {
        yield return new WaitForSeconds(t);
        _canDo = _UpdateCost();
    }

    /// <summary>
    /// Shows the currency cost and returns the flag that GetCurrencyNum fills, which also sets the
    /// display's isInvalid.
    /// </summary>
    private bool _UpdateCurrency(LuckyConfig config)
    {
        costGoodsGo.SetActive(false);
        currency.gameObject.SetActive(true);

        bool isYuanbao = false;
        var cn = ManagerTemplate<LuckyManager>.instance.GetCurrencyNum(config, ref isYuanbao);
        var data = CurrencyParam.Create(cn.currency, cn.num);
        data.maskColor = ColorConst.colorA;
        data.isInvalid = isYuanbao;
        currency.Init(data, false, false, false);
        return isYuanbao;
    }

    private void _UpdateGoodsCost(TypeNum tn)
    {
        costGoodsGo.SetActive(true);
        currency.gameObject.SetActive(false);

        costGoodsIcon.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(tn.type);
        costGoodsNumTxt.text = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(tn.type) + "/" + tn.num;
    }

    /// <summary>
    /// Goods come first: if GetGoodsNum reports enough, the goods cost is shown and true is
    /// returned. Otherwise the currency cost decides.
    /// </summary>
    private bool _UpdateCostNotFreely(LuckyConfig config)
    {
        bool isEnough = false;
        var typeNum = ManagerTemplate<LuckyManager>.instance.GetGoodsNum(config, ref isEnough);
        if (isEnough)
        {
            _UpdateGoodsCost(typeNum);
            return isEnough;
        }
        else
            return _UpdateCurrency(config);
    }

    /// <summary>
    /// Uses the currency layout but overwrites its value text with the free label.
    /// </summary>
    private void _UpdateCostFreely(LuckyConfig config)
    {
        costGoodsGo.SetActive(false);
        currency.gameObject.SetActive(true);

        bool isYuanbao = false;
        var cn = ManagerTemplate<LuckyManager>.instance.GetCurrencyNum(config, ref isYuanbao);
        var data = CurrencyParam.Create(cn.currency, cn.num);
        data.maskColor = ColorConst.colorA;
        currency.Init(data, false, false, false);
        currency.value.text = "免费";
    }
}
