/*
 * Shows either the first-recharge gift or the daily cumulative recharge reward, depending on
 * GiftManager. Each refresh path sets isReward and the button label, then fills the shared item
 * pool from the matching config. The button then either claims the reward or opens the recharge
 * panel. Refreshes run on enable and when either registered event fires, and the daily path
 * records the first unpaid and first claimable ids for the claim call and the reward lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class FirstRechargeView : MonoBehaviour
{
    public UIButton CloseBtn;
    public PoolViewItem poolItmes;
    public UIButton btnReward;
    UILabel buttonText;
    public UISprite textImg;
    public UISprite zheZhao;
    public UISprite btnMask;
    public UITexture FirstRechargeDescTexture;
    public UITexture DailyRechargeDescTexture;
    public UILabel txtMoney;
    public UITexture bgTexture;
    public UITexture preDescTexture;
    public UITexture subDesTexture;
    public GameObject tipsObject;

    bool isFirstRecharge = true;
    bool isReward;

    CumulativeDayRechargeResp cumulativeDayRechargeResp;
    int firstUnRecharegeId;
    int firstRewardId;

    // Use this for initialization
    public void Start()
    {
        // Players with vip 0 or less trigger an ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL notification
        // when the view starts.
        if (PlayerManager.me.vip <= 0)
        {
            Facade.Instance.SendNotification("ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL");
        }
        // These two listeners are removed in OnDestroy with the same sender, name and handler, and
        // those arguments must stay identical for the removal to match.
        EventManager.instance.AddEventListener(EventManager.instance, "update_gift_list", updateData);
        EventManager.instance.AddEventListener(ManagerTemplate<FundManager>.instance, "EVENT_DAILY_CUMULATIVE_RECHARGE", updateData);
    }

    public void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "update_gift_list", updateData);
        EventManager.instance.RemoveEventListener(ManagerTemplate<FundManager>.instance, "EVENT_DAILY_CUMULATIVE_RECHARGE", updateData);
    }

    public void OnEnable()
    {
        BaseUpdateData();
    }

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(zheZhao).onClick = OnClickCloseBtn;
        Pool.GetComponent<UIEventListener>(btnReward).onClick = onClickBtnReward;
        // buttonText is fetched in Awake because OnEnable calls BaseUpdateData, which writes to
        // it, before Start runs.
        buttonText = btnReward.gameObject.GetComponentInChildren<UILabel>();
    }

    void OnClickCloseBtn(GameObject go)
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/FirstRecharge/FirstRecharge");
    }

    void onClickBtnReward(GameObject go)
    {
        //领取按钮  如果已经领取->购买界面
        if (isReward)
        {
            // When a reward can be claimed, the first-recharge gift is claimed through
            // GiftCommand, and a daily reward is claimed by the id found in
            // UpdateCumulativeRechargeInfo.
            if (isFirstRecharge)
                Facade.Instance.SendNotification(GiftCommand.NAME, 0, "GET_FIRST_RECHARGE_REQ");
            else                
                ManagerTemplate<FundManager>.instance.GetDailyCumulativeReward(firstRewardId);
        }
        else
        {
            UIManager.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel");
        }
    }

    public void updateData(object da)
    {
        BaseUpdateData();
    }

    public void BaseUpdateData()
    {
        // This flag decides which description texture is visible, whether the money label shows,
        // and which refresh path runs.
        isFirstRecharge = ManagerTemplate<GiftManager>.instance.CanShowFirstRechargeFunction();
        FirstRechargeDescTexture.gameObject.SetActive(isFirstRecharge);
        DailyRechargeDescTexture.gameObject.SetActive(!isFirstRecharge);
        txtMoney.gameObject.SetActive(!isFirstRecharge);

        if (isFirstRecharge)
            UpdateFirstRechargeInfo();
        else
            UpdateCumulativeRechargeInfo();
    }

    private void UpdateWing()
    {
    }

    /// <summary>
    /// 人物首充
    /// </summary>
    private void UpdateFirstRechargeInfo()
    {
        textImg.gameObject.SetActive(false);
        tipsObject.SetActive(false);
        GiftManager.GiftState type = ManagerTemplate<GiftManager>.instance.GetFirstRechargeGiftState();
        switch (type)
        {
            case GiftManager.GiftState.CAN_GET:
                isReward = true;
                textImg.gameObject.SetActive(false);
                buttonText.gameObject.SetActive(true);
                buttonText.text = "领取";
                break;
            case GiftManager.GiftState.CANT_GET:
                isReward = false;
                buttonText.text = string.Empty;
                textImg.gameObject.SetActive(true);
                break;
            default:
                isReward = false;
                break;
        }
        UpdateRechargeRewards();
    }

    /// <summary>
    /// 每日累计充值
    /// </summary>
    private void UpdateCumulativeRechargeInfo()
    {
        tipsObject.SetActive(true);
        cumulativeDayRechargeResp = ManagerTemplate<FundManager>.instance.CumulativeDayRecharge;
        if (cumulativeDayRechargeResp == null)
        {
            firstUnRecharegeId = 0;
            firstRewardId = 0;
            buttonText.gameObject.SetActive(true);
            buttonText.text = string.Empty;
            textImg.gameObject.SetActive(true);
        }
        else
        {
            firstUnRecharegeId = 0;
            firstRewardId = 0;

            // The scan is in array order and keeps the first id seen for each state, with id 0
            // meaning none. For example, states 2, 0, 1, 0 with ids 11, 12, 13, 14 give
            // firstUnRecharegeId 12 and firstRewardId 13.
            for (int i = 0; i < cumulativeDayRechargeResp.activity_info.Length; i++)
            {
                if (cumulativeDayRechargeResp.activity_info[i].p_state == 0)
                {
                    firstUnRecharegeId = firstUnRecharegeId == 0 ? cumulativeDayRechargeResp.activity_info[i].id : firstUnRecharegeId;
                }
                else if (cumulativeDayRechargeResp.activity_info[i].p_state == 1)
                {
                    firstRewardId = firstRewardId == 0 ? cumulativeDayRechargeResp.activity_info[i].id : firstRewardId;
                }
            }

            // A claimable entry makes the button claim. Otherwise the button sends the player to
            // recharge.
            if (firstRewardId != 0)
            {
                isReward = true;
                textImg.gameObject.SetActive(false);
                buttonText.gameObject.SetActive(true);
                buttonText.text = "领取";
            }
            else
            {
                isReward = false;
                buttonText.text = string.Empty;
                textImg.gameObject.SetActive(true);
            }
        }
        UpdateCumulativeRechargeRewards();
    }

    private void UpdateCumulativeRechargeRewards()
    {
        // A claimable reward is shown before an unpaid one. When both ids are 0, which includes
        // the case of no server response, the panel closes before cumulativeDayRechargeResp is
        // read.
        int rewardId = firstRewardId != 0 ? firstRewardId : firstUnRecharegeId;
        if (firstUnRecharegeId == 0 && firstRewardId == 0)
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/FirstRecharge/FirstRecharge");
            return;
        }
        Config.RechargeConsumeActivityRewardData rechargeConsumeActivityRewardData = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(rewardId);
        if (rechargeConsumeActivityRewardData == null)
        {
            return;
        }

        List<Config.RechargeConsumeActivityRewardGoods> goods = new List<Config.RechargeConsumeActivityRewardGoods>();
        for (int i = 0; i < rechargeConsumeActivityRewardData.rewardGoods.Count; i++)
        {
            // A career of 0 matches every player, so those goods are always included along with
            // the goods for the player's own career.
            if (rechargeConsumeActivityRewardData.rewardGoods[i].career == PlayerManager.me.career || rechargeConsumeActivityRewardData.rewardGoods[i].career == 0)
            {
                goods.AddRange(rechargeConsumeActivityRewardData.rewardGoods[i].goods);
            }
        }

        // Each currency reward is turned into a goods entry through its item id, with bind set to
        // 1, so it is shown as an ordinary item slot.
        for (int i = 0; i < rechargeConsumeActivityRewardData.rewardCurrency.Count; i++)
        {
            int gID = ManagerTemplate<ItemManager>.instance.currency2Id(rechargeConsumeActivityRewardData.rewardCurrency[i].currency);
            Config.RechargeConsumeActivityRewardGoods goodDatas = new Config.RechargeConsumeActivityRewardGoods();
            goodDatas.goodsId = gID;
            goodDatas.number = rechargeConsumeActivityRewardData.rewardCurrency[i].value;
            goodDatas.bind = 1;

            goods.Add(goodDatas);

        }

        if (rechargeConsumeActivityRewardData.conditions.Count > 0)
        {
            // Only the first condition is used. With a target of 300 and 120 already recharged,
            // the label shows 180. If 500 has been recharged, the amount is clamped to 0.
            int num = rechargeConsumeActivityRewardData.conditions[0].value - cumulativeDayRechargeResp.total_recharge;
            num = num <= 0 ? 0 : num;
            txtMoney.text = num.ToString();
        }
        else
        {
            txtMoney.text = string.Empty;
        }

        // The labels are laid out right to left from the background's x position. With bg x 200,
        // sub width 50 and money width 40, sub is placed at 170, money at 120 and pre at 80, and
        // the background width becomes 200 - (80 - 50) = 170.
        subDesTexture.transform.localPosition = new Vector3(bgTexture.transform.localPosition.x - 30, bgTexture.transform.localPosition.y, bgTexture.transform.localPosition.z);
        txtMoney.transform.localPosition = new Vector3(subDesTexture.transform.localPosition.x - subDesTexture.width, bgTexture.transform.localPosition.y, bgTexture.transform.localPosition.z);
        preDescTexture.transform.localPosition = new Vector3(txtMoney.transform.localPosition.x - txtMoney.width, bgTexture.transform.localPosition.y, bgTexture.transform.localPosition.z);
        bgTexture.width = (int)(bgTexture.transform.localPosition.x - (preDescTexture.transform.localPosition.x - subDesTexture.width));
        
        poolItmes.Init();
        var index = 0;
        // Goods whose id ItemManager reports as invalid are skipped without taking a slot.
        goods.ForEach(e =>
        {
            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(e.goodsId)) return;
            index++;
            var cp = poolItmes.Add<ClonePrefab>();
            var item = cp.GetObject<CommonItemSlot>();
            var commonItem = new CommonItem(e.goodsId, (short)e.number);
            item.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);
            item.border.gameObject.SetActive(true);
        });
        poolItmes.Reposition();
    }

    /// <summary>
    /// 更新首冲奖励
    /// </summary>
    private void UpdateRechargeRewards()
    {
        // The first-recharge goods come from the gift config, not from the recharge activity
        // config, and are filtered by the same validity check.
        Config.GiftData gift = ManagerTemplate<GiftManager>.instance.GetFirstRechargeData;
        poolItmes.Init();
        var index = 0;
        gift.goods.ForEach(e =>
        {
            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(e.gid)) return;
            index++;
            var cp = poolItmes.Add<ClonePrefab>();
            var item = cp.GetObject<CommonItemSlot>();
            var commonItem = new CommonItem(e.gid, (short)e.number);
            item.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);
            item.border.gameObject.SetActive(true);
        });
        poolItmes.Reposition();
    }
}
