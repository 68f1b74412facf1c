/*
 * Drives the VIP card panel for two cards: index 1 uses the yue widgets and index 2 uses the nian
 * widgets, fed from VipManager's config and per-player card info. Awake caches the button labels,
 * wires the tip buttons and fills the privilege text and prices from config. Each refresh zeroes
 * the red-point counter, then runs UpdateKa for card 1 and then card 2. When UpdateKa reports a
 * pending or next-day reward, the caller restyles the count labels and overwrites their text. The
 * shine objects follow NewActivityManager's per-card flag.
 */
using UnityEngine;
using PrireLin.Managers;
using Config;
using System;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class NewInvestPanel : NewActivityChild {
	
    #region 元素ui
	public UILabel yueRemainTime;
	public UILabel nianRemainTime;

	public UILabel yueInfoDesc;
	public UILabel nianInfoDesc;

	public ClonePrefab yueCP;
	public ClonePrefab nianCP;

	public UILabel yueDate;
	public UILabel nianDate;

	public UILabel yuePrice;
	public UILabel nianPrice;

	public UIButton btnYueTipInfo;
	public UIButton btnNianTipInfo;

	public UIButton btnYueItemTipInfo;
	public UIButton btnNianItemTipInfo;

    public GameObject nianShine;
    public GameObject yueShine;

    public GameObject nTipsPos;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static NewInvestPanel nMyNewInvestPanel;
    #endregion

    /// <summary>
    /// Counts cards whose reward_state is 1 and is reset at the start of each refresh, so the two
    /// cards are summed afresh each time.
    /// </summary>
    private int _redPointNum;

    //----------------新增vip月卡和vip年卡，所有新加的ui控件----------------
    public UIButton btnYue;
    public UIButton btnNian;

    //剩余时间
    public UILabel YueRemindUp;

    public UILabel YueRemindDonw;
    //购买时间
    public UILabel BtnYueNum_1;
    //填充数量
    public UILabel BtnYueNum_2;

    public UILabel NianRemindUp;

    public UILabel NianRemindDonw;

    public UILabel BtnNianNum_1;

    public UILabel BtnNianNum_2;

    //可领取道具信息显示label
    UILabel btnYueText;
    UILabel btnNianText;


	//----------------最终调整，显示控件调整----------------
	public GameObject awardYueZone;
	public GameObject awardNianZone;
	public UILabel TxtLeftCardType;
	public UILabel TxtRightCardType;

    private CurrencyOption yueCurrency { get { return yueCP.GetObject<CurrencyOption>(true); } }
    private CurrencyOption nianCurrency { get { return nianCP.GetObject<CurrencyOption>(true); } }

    void Awake()
    {
        nMyNewInvestPanel = this;
		btnYueText = btnYue.GetComponentInChildren<UILabel>();
		btnNianText = btnNian.GetComponentInChildren<UILabel>();

		nianShine.SetActive(false);
		yueShine.SetActive(false);

        // A card's own tip button and its reward-item tip button share the same handler.
        Pool.GetComponent<UIEventListener>(btnYueTipInfo).onClick = OnClickYueTipInfo;
        Pool.GetComponent<UIEventListener>(btnNianTipInfo).onClick = OnClickNianTipInfo;
        Pool.GetComponent<UIEventListener>(btnYueItemTipInfo).onClick = OnClickYueTipInfo;
        Pool.GetComponent<UIEventListener>(btnNianItemTipInfo).onClick = OnClickNianTipInfo;

		Config.CardConfig cardDb1 = ManagerTemplate<VipManager>.instance.GetVipCardConfig(1);
		TxtLeftCardType.text = cardDb1.privilegesDesc;
		// Config prices are in hundredths and divided by 100, so rmb 3000 shows as (¥30) and rmb
		// 2999 shows as (¥29.99).
		yuePrice.text = "(" +"¥" + string.Format("{0}", cardDb1.rmb/100.0f) + ")";

		Config.CardConfig cardDb2 = ManagerTemplate<VipManager>.instance.GetVipCardConfig(2);
		TxtRightCardType.text = cardDb2.privilegesDesc;
		nianPrice.text = "(" +"¥" + string.Format("{0}", cardDb2.rmb/100.0f) + ")";
    }

    void OnClickYueTipInfo(GameObject go)
    {

		Config.CardConfig cardDb = ManagerTemplate<VipManager>.instance.GetVipCardConfig(1);
		string desc  = cardDb.privilegesDesc.Replace("~n", "\n");
		TextTip.show(17);
    }

	void OnClickNianTipInfo(GameObject go)
    {
		Config.CardConfig cardDb = ManagerTemplate<VipManager>.instance.GetVipCardConfig(2);
		string desc  = cardDb.privilegesDesc.Replace("~n", "\n");
		TextTip.show(18);
    }

    protected override void OnUpdatePanel()
    {
		_redPointNum = 0;
        UpdateYueKa();
		UpdateNianKa();
    }

    /// <summary>
    /// Fills one card's widgets and returns true only when the card is owned and its reward_state
    /// is neither 0 nor 3. It first writes remainDay and canGetReward from config, and the caller
    /// overwrites them when it gets true. Outcomes: card_state 0 enables a buy button (index 1
    /// calls BuyYueka, any other index calls BuyNianKa) and returns false. Reward_state 0 or 3
    /// keeps the disabled default. Reward_state 2 shows the reward under a disabled next-day
    /// caption. Other states enable claiming through GetCardAward.
    /// </summary>
    bool UpdateKa(int index,UIButton button, UILabel cardInfoDesc, UILabel remainLabel, UILabel btnText,GameObject awardZone, CurrencyOption currency, UILabel labelDate, UILabel remainDay,UILabel canGetReward)
    {	
		//把上一次的服务器偏移清空
		ManagerTemplate<VipManager>.instance.isNeedComeBack = true;
        NetProtocol.CardInfo cardInfo = ManagerTemplate<VipManager>.instance.GetVipCardInfo(index);
		Config.CardConfig cardDb = ManagerTemplate<VipManager>.instance.GetVipCardConfig(index);
		remainDay.text = cardDb.rewardTimes.ToString();
		canGetReward.text = cardDb.reward.num.ToString();
		string str = string.Empty;
		// With valid_time 0 neither the colour prefix nor the remaining-time text is written, so
		// remainLabel keeps its last text; valid_time 12 gives a green 剩余时间:12天.
		if(cardInfo.valid_time != 0)
			str = "[00ff00]";

		if(cardInfo.valid_time != 0)
			remainLabel.text = str + "剩余时间:" + (cardInfo.valid_time) + "天";

        // Defaults for every call are a disabled button captioned 购买 (buy); only the branches
        // below re-enable it.
        button.isEnabled = false;
        btnText.text = "购买";
		cardInfoDesc.text = cardInfo.gold_desc;

		if(cardInfo.card_state == 0)
		{
			button.isEnabled = true;
			Pool.GetComponent<UIEventListener>(button).onClick = (e) =>
			{
				if(index == 1)
				{
					ManagerTemplate<RechargeManager>.instance.BuyYueka();
				}
				else
				{
					ManagerTemplate<RechargeManager>.instance.BuyNianKa();
				}
			};

			return false;
		}

		// Reward states 0 and 3 fall through to return false with the default disabled button.
		if(cardInfo.reward_state == 0 || cardInfo.reward_state == 3)
		{
		}
		else
		{
			if(cardInfo.reward_state == 2)
				btnText.text = "明日来领";
			else
				btnText.text = "领取";

			// The reward currency widget is filled for state 2 as well as the claimable states,
			// because this runs before the state 2 early return.
			CurrencyParam cp = CurrencyParam.Create(cardInfo.reward_type, cardInfo.reward_num);
			currency.Init(cp);

			// State 2 returns with the button still disabled, so the next-day caption cannot be
			// clicked.
			if(cardInfo.reward_state == 2)
			{
                labelDate.text = "明日:";
				return true;
			}

			button.isEnabled = true;
			Pool.GetComponent<UIEventListener>(button).onClick = (e) =>
			{
					ManagerTemplate<RechargeManager>.instance.GetCardAward(index);
			};
			labelDate.text = "今日:";

			// Any state other than 0, 2 and 3 enables claiming, but only state 1 is counted for
			// the red point.
			if(cardInfo.reward_state == 1)
				_redPointNum++;

			return true;
		}
		return false;
    }

    void UpdateYueKa()
    {
		//月卡
        if (UpdateKa(1, btnYue, yueInfoDesc, yueRemainTime, btnYueText, awardYueZone, yueCurrency, yueDate, BtnYueNum_1, BtnYueNum_2))
        {
            // Gradient endpoints are 0–255 RGB components scaled to Unity's 0–1 range: the top is
            // 254,251,196 and the bottom is 254,169,1.
            BtnYueNum_1.gradientTop = new Color(254 / 255.0f, 251 / 255.0f, 196 / 255.0f,1);
            BtnYueNum_1.gradientBottom = new Color(254 / 255.0f, 169 / 255.0f, 01 / 255.0f,1);

            BtnYueNum_2.gradientTop = new Color(254 / 255.0f, 251 / 255.0f, 196 / 255.0f,1);
            BtnYueNum_2.gradientBottom = new Color(254 / 255.0f, 169 / 255.0f, 01 / 255.0f,1);

            // Card info is fetched again so that the config-based numbers written by UpdateKa are
            // replaced with the remaining days and the per-day reward amount.
            NetProtocol.CardInfo cardInfo = ManagerTemplate<VipManager>.instance.GetVipCardInfo(1);
            BtnYueNum_1.text = cardInfo.valid_time.ToString();
            BtnYueNum_2.text = " " + cardInfo.reward_num;

            YueRemindUp.text = "剩余时间         天";

            // Only these two reward types set the lower text; any other type leaves YueRemindDonw
            // unchanged.
            if (cardInfo.reward_type == 299992)
            {
                YueRemindDonw.text = "每天可领         钻石";
            }
            else if (cardInfo.reward_type == 299993)
            {
                YueRemindDonw.text = "每天可领         绑钻";
            }
        }

		GetCardShine(1);
    }

    /// <summary>
    /// Mirrors UpdateYueKa for card 2, using the nian widgets.
    /// </summary>
    void UpdateNianKa()
    {
		//年卡
        if (UpdateKa(2, btnNian, nianInfoDesc, nianRemainTime, btnNianText,awardNianZone, nianCurrency, nianDate, BtnNianNum_1, BtnNianNum_2))
        {
            BtnNianNum_1.gradientTop = new Color(254 / 255.0f, 251 / 255.0f, 196 / 255.0f,1);
            BtnNianNum_1.gradientBottom = new Color(254 / 255.0f, 169 / 255.0f, 01 / 255.0f,1);

            BtnNianNum_2.gradientTop = new Color(254 / 255.0f, 251 / 255.0f, 196 / 255.0f,1);
            BtnNianNum_2.gradientBottom = new Color(254 / 255.0f, 169 / 255.0f, 01 / 255.0f,1);

            NetProtocol.CardInfo cardInfo = ManagerTemplate<VipManager>.instance.GetVipCardInfo(2);
            BtnNianNum_1.text = cardInfo.valid_time.ToString();
            BtnNianNum_2.text = " " + cardInfo.reward_num;
            NianRemindUp.text = "剩余时间         天";

            if (cardInfo.reward_type == 299992)
            {
                NianRemindDonw.text = "每天可领         钻石";
            }
            else if (cardInfo.reward_type == 299993)
            {
                NianRemindDonw.text = "每天可领         绑钻";
            }
        }

		GetCardShine(2);
    }

	/// <summary>
	/// Sets the shine of card 1 or card 2 to NewActivityManager's flag for that card; any other
	/// index changes nothing.
	/// </summary>
	void GetCardShine(int index)
    {
        if (ManagerTemplate<NewActivityManager>.instance.GetCardShine(index))
        {
            if (index == 1)
            {
                yueShine.SetActive(true);
            }
            else if (index == 2)
            {
                nianShine.SetActive(true);
            }
        }
        else
        {
            if (index == 1)
            {
                yueShine.SetActive(false);
            }
            else if (index == 2)
            {
                nianShine.SetActive(false);
            }
        }
    }
}
