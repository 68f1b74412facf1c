/*
 * Drives the lucky-draw panel. Each draw slot has a button, a cost display (free, an item cost or
 * a currency cost), a free-times label and a tips label. _Init fills every widget from
 * LuckyManager and starts a one-second coroutine that keeps the free-times labels and the _cdList
 * free flags current. UpdateCost decides per config whether a draw is free, paid with items or
 * paid with currency, and rebinds each button's click handler with that decision. A click disables
 * all buttons and sends a draw request; the EVENT_LUCKY_REWARD_SHOW_FINISHED event re-enables them
 * and recomputes the costs.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using Config;
using System.Collections;
using PrireLin.Managers;
using PureMVC.Patterns;


public class LuckyView : Panel
{
	public LuckyShowItemView nShowItemView;

    public UIButton chongzhi;

    public List<UIButton> luckyButtons;

    public List<UILabel> tipsList;

    public List<UILabel> times;

    public List<UIButton> coolDowns;

    public Color currencyColor;

    public List<UIButton> checkItemBtList;

    public List<ClonePrefab> luckyCurrencyCost;
    public List<UISprite>luckyGoodsIcons;
    public List<UILabel> luckyGoodsCostNum;
    public UILabel coinLevel;
    public UILabel diamondLevel;

    public UIButton closeBtn;

    bool isWaitingForResp = false;

    private List<CurrencyOption> _luckyCurrecyOptions;

    List<string> readyStrings = new List<string>()
    {
        "单抽","十抽"
    };

    /// <summary>
    /// Holds one flag per draw slot, true while that slot can be used for free right now. Both
    /// _UpdateLuckyTimes and UpdateCost rewrite these flags, and the click handler reads them at
    /// click time.
    /// </summary>
    List<bool> _cdList = new List<bool>()
    {
        false,false,false,false
    };

    private List<CommonItemSlot> _luckyGoodsCost = new List<CommonItemSlot>();

    public ClonePrefab yuanbaoCP;

    public ClonePrefab honorCP;

    public ClonePrefab bindYuanbaoCP;

    public int currencyType = 1;

    /// <summary>
    /// Built once on first use by taking a CurrencyOption from each luckyCurrencyCost prefab in
    /// order, so index k matches luckyCurrencyCost[k], and config id n uses index n - 1.
    /// </summary>
    private List<CurrencyOption> luckyCurrecyOptions
    {
        get
        {
            if (_luckyCurrecyOptions == null)
            {
                _luckyCurrecyOptions = new List<CurrencyOption>();
                luckyCurrencyCost.ForEach((e) =>
                    {
                        _luckyCurrecyOptions.Add(e.GetObject<CurrencyOption>(true));
                    });
            }
            return _luckyCurrecyOptions;
        }
    }

	override protected void _Start()
	{
        ManagerTemplate<LuckyManager>.instance.hasOpenedPanel = true;
        Pool.GetComponent<UIEventListener>(closeBtn).onClick = _OnClickClose;
        ManagerTemplate<LuckyManager>.instance.UpdateRedPoint();
    }

    void _OnClickClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

	/// <summary>
	/// The listeners are added on enable and removed on disable with the same method groups, so
	/// each removal matches its add.
	/// </summary>
	override protected void _OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<LuckyManager>.instance, "LUCKY_TIMES_UPDATED", _OnLuckyTimesUpdated);
        EventManager.instance.AddEventListener(ManagerTemplate<LuckyManager>.instance, "EVENT_LUCKY_REWARD_SHOW_FINISHED", _OnLuckyResp);
    }

    override protected void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<LuckyManager>.instance, "LUCKY_TIMES_UPDATED", _OnLuckyTimesUpdated);
        EventManager.instance.RemoveEventListener(ManagerTemplate<LuckyManager>.instance, "EVENT_LUCKY_REWARD_SHOW_FINISHED", _OnLuckyResp);
    }

    private void _OnLuckyTimesUpdated(params object[] args)
    {
        _UpdateLuckyTimes();
    }

    /// <summary>
    /// Each slot i queries LuckyManager with type i + 1. Its label then ends up in one of five
    /// states: blank when no free times are configured, a free count with a free cost when times
    /// remain and the cooldown is over, a countdown when times remain but a cooldown runs, a plain
    /// count when no times remain, or hidden when the rest count is negative.
    /// </summary>
    void _UpdateLuckyTimes()
    {
        int leftTimes = 0;
        int nCd = 0;
        int total = 0;
        for (int i = 0; i < times.Count; i++)
        {
            // Cleared first so that only the branch that finds a usable free draw sets the flag
            // again.
            _cdList[i] = false;
            if (times[i] != null)
            {
                total = ManagerTemplate<LuckyManager>.instance.GetTotalLuckyTimes(i + 1);
                if (total <= 0)
                {
                    times[i].text = string.Empty;
                    continue;
                }
                leftTimes = ManagerTemplate<LuckyManager>.instance.GetRestTimes(i + 1);
                if (leftTimes >= 0)
                {
                    if (leftTimes > 0)//剩余次数>0
                    {
                        nCd = ManagerTemplate<LuckyManager>.instance.GetCD(i + 1);
                        // When the cooldown is over, the cost label is switched to the free text
                        // only if it is not already showing it, which avoids resetting the text
                        // and colour every second.
                        if (nCd <= 0)
                        {
                            times[i].text = "今天免费次数：" + leftTimes.ToString() + "/" + total;
                            times[i].gameObject.SetActive(true);
                            if (luckyCurrecyOptions[i].value.text != "免费")
                            {
                                luckyCurrecyOptions[i].value.text = "免费";
                                luckyCurrecyOptions[i].value.color = currencyColor;
                            }
                            _cdList[i] = true;
                            continue;
                        }
                        else
                        {
                            times[i].text = _FormatCountDown(nCd);
                            continue;
                        }
                    }
                    else
                    {
                        times[i].text = "今天免费次数：" + leftTimes.ToString() + "/" + total;
                        times[i].gameObject.SetActive(true);
                        continue;
                    }
                }
                else//leftTimes<0
                {
                    // A negative rest count hides the label, and this slot's flag stays false.
                    times[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The countdown rounds down to whole minutes above 60 seconds. For example, 150 gives 2
    /// minutes, 119 gives 1 minute, 60 gives the one-minute text and 45 gives 45 seconds.
    /// </summary>
    private string _FormatCountDown(int cd)
    {
        if (cd == 60)
        {
            return "1分钟后免费";
        }
        else if (cd > 60)
        {
            return (cd / 60) + "分钟后免费";
        }
        else
        {
            return cd + "秒后免费";
        }
    }

    /// <summary>
    /// Runs forever while the coroutine is alive, refreshing the labels and free flags once a
    /// second so the countdowns tick down.
    /// </summary>
    IEnumerator _UpdateCoolDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            _UpdateLuckyTimes();
        }
    }

    private CurrencyOption yuanbao
    {
        get
        {
            return yuanbaoCP.GetObject<CurrencyOption>(true);
        }
    }

    private CurrencyOption honor
    {
        get
        {
            return honorCP.GetObject<CurrencyOption>(true);
        }
    }

    private CurrencyOption bindYuanbao
    {
        get
        {
            return bindYuanbaoCP.GetObject<CurrencyOption>(true);
        }
    }

	/// <summary>
	/// The order matters here: the free-times pass fills _cdList before UpdateCost binds the click
	/// handlers that read it.
	/// </summary>
	override protected void _Init()
    {
        isWaitingForResp = false;
        _UpdateLuckyTimes();
        Pool.GetComponent<UIEventListener>(chongzhi).onClick = OnRecharge;
        UpdateCost();
        _UpdateLevel();
        UpdateCurrency();
        UpdateDesc();
        int i = 1;
		// The first check button shows base config 1 and the second shows base config 3. A null
		// config leaves that button's state and handler unchanged.
		checkItemBtList.ForEach((UIButton e) => {
			LuckyBaseConfig luckyBaseConfig = new LuckyBaseConfig();
			if (i == 1) {
				luckyBaseConfig = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(1);
			} else if (i == 2) {
				luckyBaseConfig = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(3);
			}
			if(luckyBaseConfig!=null){
				e.gameObject.SetActive(luckyBaseConfig.isShow==1);
				Pool.GetComponent<UIEventListener>(e).onClick = ShowCheckItems(luckyBaseConfig);
            } 
			i++;
        });
        for (int i1 = 0; i1 < luckyButtons.Count; i1++)
        {
            _UpdateButtonsStatus(luckyButtons[i1]);
        }
        StartCoroutine(_UpdateCoolDown());
    }

    /// <summary>
    /// Fired when the reward display ends. It lifts the wait lock, re-enables the buttons and
    /// recomputes costs, since a draw may have used up free times or items.
    /// </summary>
    void _OnLuckyResp(params object[] args)
    {
        isWaitingForResp = false;
        for (int i = 0; i < luckyButtons.Count; i++)
        {
            _UpdateButtonsStatus(luckyButtons[i]);
        }
        UpdateCost();
    }

    void _UpdateButtonsStatus(UIButton btn)
    {
        btn.isEnabled = !isWaitingForResp;
    }

    void _UpdateLevel()
    {
        int level = PlayerManager.me.lv;
       
        // Both level labels show the same LuckyRewardManager level.
        coinLevel.text = "Lv" + ManagerTemplate<LuckyRewardManager>.instance.GetLuckyRewardLevel();
        diamondLevel.text = "Lv" + ManagerTemplate<LuckyRewardManager>.instance.GetLuckyRewardLevel();
    }

	/// <summary>显示幸运宝箱里的物品ICON</summary>
	private UIEventListener.VoidDelegate ShowCheckItems(LuckyBaseConfig cfg)
	{
		// The returned handler captures cfg, so each check button opens the item preview for its
		// own config.
		return delegate(GameObject e) {
			nShowItemView.gameObject.SetActive(true);
			nShowItemView.SetInfo(cfg);
		};
	}

	private void OnRecharge(GameObject go)
	{
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Lucky/MainPanel";
		Facade.Instance.SendNotification("recharge_show_panel", param);
    }

    /// <summary>
    /// Config types 1 to 3 write their text to tipsList[type - 1], and types above 3 are skipped.
    /// </summary>
    private void UpdateDesc()
    {
        foreach (var item in ManagerTemplate<LuckyManager>.instance.allLuckyBaseCfg)
        {
            if (item.type > 3)
            {
                continue;
            }
            tipsList[item.type-1].text = item.desType;
        }
    }

    /// <summary>
    /// 更新当前持有的元宝、绑定元宝、金币、荣誉积分数量
    /// </summary>
    internal void UpdateCurrency()
    {
        // One param object is reused for all three displays. The mask colour settings set here
        // carry over to honor and bindYuanbao, and only the type and value change between Init
        // calls.
        var param = CurrencyParam.Create(ConfigGroup.PLAYER_CURRENCY_GOLD, PlayerManager.me.gold);
        param.useMaskColor = true;
        param.maskColor = currencyColor;
        yuanbao.Init(param);
        param.currencyType = ConfigGroup.PLAYER_CURRENCY_COIN;
        param.value = PlayerManager.me.coin;
        honor.Init(param);
        param.currencyType = ConfigGroup.PLAYER_CURRENCY_BIND_GOLD;
        param.value = PlayerManager.me.bind_gold;
        bindYuanbao.Init(param);
    }

    private int GetLuckyConfigIndex(int type, int index)
    {
		return type * 0 + index + 1;
    }

    /// <summary>
    /// For each config at position i, the draw is marked ready when it is free. Otherwise it is
    /// ready when the item cost is affordable, or failing that, when the currency cost is. Button
    /// i, _cdList[i] and config i are matched by position, while the cost widgets are matched by
    /// data.id - 1.
    /// </summary>
    public void UpdateCost()
    {
        for (int i = 0; i < ManagerTemplate<LuckyManager>.instance.allLuckyConfig.Count; i++)
        {
            LuckyConfig data = ManagerTemplate<LuckyManager>.instance.allLuckyConfig[i];
            bool isReady = ManagerTemplate<LuckyManager>.instance.CanDoLuckyBoxFreely(data);
            if (isReady)
            {
                _UpdateCurrencyCost(data);
                luckyCurrecyOptions[data.id - 1].value.text = "免费";
                luckyCurrecyOptions[data.id - 1].value.color = currencyColor;
                _cdList[i] = true;
            }
            else
            {
                _cdList[i] = false;
                // The item cost is tried first. The currency display is shown only when the item
                // cost does not apply or cannot be met.
                isReady = _UpdateGoodsCost(data);
                if (!isReady)
                {
                    isReady = _UpdateCurrencyCost(data);
                }
            }
            var luckyButton = luckyButtons[i];
            // Both data and isReady are declared inside the loop, so each handler keeps its own
            // config and the ready state from the last UpdateCost. In contrast, _cdList[index] is
            // read live when the button is clicked.
            Pool.GetComponent<UIEventListener>(luckyButton).onClick = delegate(GameObject e)
            {
                var index = luckyButtons.IndexOf(luckyButton);

                var me = PlayerManager.me;
                if (me.lv < data.minLv || me.lv > data.maxLv)
                {
                    TipsManager.ShowTip(2633);
                    return;
                }
                if (me.vip < data.vipLv)
                {
                    TipsManager.ShowTip(2634);
                    return;
                }

                // Neither affordable nor free: the first two buttons only show a tip, and later
                // buttons open the recharge jump panel.
                if (isReady == false && _cdList[index] == false)
                {
                    if (index < 2)
                    {
                        TipsManager.ShowTip(259);
					} else {
						CloseParam param = new CloseParam();
						param.name = "UI/Prefab/Lucky/MainPanel";
						JumpChargePanel.Show(param);
                    }
                    return;
                }
                // Every button stays disabled until the reward-show-finished event calls
                // _OnLuckyResp, which blocks repeat requests.
                isWaitingForResp = true;
                luckyButtons.ForEach(e1 =>
                    {
                        e1.isEnabled = false;
                    });

                // The body is the one-based button position, and the notification type selects the
                // draw request in LuckyCommand.
                Facade.Instance.SendNotification(LuckyCommand.NAME, index + 1, "lucky_req");
            };
        }
    }

    /// <summary>
    /// GetGoodsNum reports through result whether an item cost applies. When it does, the currency
    /// display is swapped for the item icon and an owned/needed count, for example 3/5.
    /// </summary>
    private bool _UpdateGoodsCost(LuckyConfig data)
    {
        var result = true;
        var costGoods = ManagerTemplate<LuckyManager>.instance.GetGoodsNum(data,ref result);
        if (result)
        {
            luckyCurrencyCost[data.id - 1].gameObject.SetActive(false);
            luckyGoodsIcons[data.id - 1].gameObject.SetActive(true);
            luckyGoodsCostNum[data.id - 1].gameObject.SetActive(true);
            var itemCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(costGoods.type);
            luckyGoodsIcons[data.id - 1].spriteName = itemCfg.icon;
            luckyGoodsCostNum[data.id - 1].text = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(costGoods.type) + "/" + costGoods.num;
        }
        else
        {
            luckyGoodsIcons[data.id - 1].gameObject.SetActive(false);
            luckyGoodsCostNum[data.id - 1].gameObject.SetActive(false);
        }
        return result;
    }

    private bool _UpdateCurrencyCost(LuckyConfig data)
    {
        bool result = true;
        luckyGoodsCostNum[data.id - 1].gameObject.SetActive(false);
        luckyGoodsIcons[data.id - 1].gameObject.SetActive(false);
        luckyCurrencyCost[data.id - 1].gameObject.SetActive(true);

        var costCurrency = ManagerTemplate<LuckyManager>.instance.GetCurrencyNum(data, ref result);
        CurrencyOption c = luckyCurrecyOptions[data.id - 1];
        var param = CurrencyParam.Create(costCurrency.currency,costCurrency.num);
        // The currency display is coloured by affordability, using colorA when GetCurrencyNum
        // reports true and color7 otherwise. That same result is returned as the ready flag.
        param.isInvalid = result;
        param.currencyType = costCurrency.currency;
        param.useMaskColor = true;
        if (result)
        {
            param.maskColor = ColorConst.colorA;
        }
        else
        {
            param.maskColor = ColorConst.color7;
        }
        c.Init(param);
        return result;
    }
}
