/*
 * Shows one fund reward step as a row with a description, a claim button or claimed label, and the
 * first reward item's icon and count. setInfo stores the step and sets the button from its status
 * and way. A click sends FundCommand a notification carrying the stored step, with a type that
 * depends on way.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class FundTemplateItemView : MonoBehaviour {
    public UILabel desc;
    public UIButton btnGetReward;
    public UILabel txtHasReard;
    public UISprite iconImg;
    public UILabel rewardsNum;

    private FundTemplateReward myReward;
    private List<CommonItemSlot> itemSlots = new List<CommonItemSlot>();
    void Start () {
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = GetRewardBtn;
	}
	
    void GetRewardBtn(GameObject go)
    {
        // Before setInfo runs there is no step, so the click does nothing; MAIL_REWARD and
        // BTN_NULL steps also send nothing.
        if(myReward != null)
        {
            switch(myReward.way)
            {
                case FundTemplateReward.FundTemplateRewardWay.BTN_RECHARGE:
                    Facade.Instance.SendNotification(FundCommand.NAME, myReward, FundNotes.BUY_FUND_CHILID);
                    break;
                case FundTemplateReward.FundTemplateRewardWay.BTN_GET:
                    Facade.Instance.SendNotification(FundCommand.NAME, myReward, FundNotes.GET_FUND_REWARD);
                    break;
            }
        }
    }

    public void setInfo(FundTemplateReward reward)
    {
        myReward = reward;
        // Status 2 means claimed: the label shows and the button hides, whatever the way.
        txtHasReard.gameObject.SetActive(reward.status == 2);
        btnGetReward.gameObject.SetActive(!(reward.status == 2));
        switch(reward.way)
        {
            case FundTemplateReward.FundTemplateRewardWay.MAIL_REWARD:
                
                break;
            case FundTemplateReward.FundTemplateRewardWay.BTN_RECHARGE:
                // A recharge step stays clickable until progress reaches the goal. For example,
                // process 3 of goal 5 is enabled, and 5 of 5 is not.
                btnGetReward.isEnabled = reward.process < reward.goal;
                btnGetReward.SetButtonLabel("充值");
                break;
            case FundTemplateReward.FundTemplateRewardWay.BTN_GET:
                // Only status 1 can be claimed. Status 0 shows the claim caption disabled, and any
                // other status shows the claimed caption.
                if (reward.status == 1)
                {
                    btnGetReward.isEnabled = true;
                    btnGetReward.SetButtonLabel("领取");
                }
                else
                {
                    btnGetReward.isEnabled = false;
                    if(reward.status == 0)
                    {
                        btnGetReward.SetButtonLabel("领取");
                    }
                    else
                    {
                        btnGetReward.SetButtonLabel("已领取");
                    }
                }
                break;
        }
        if (reward.goal != 0)
        {
            desc.text = reward.desc;
        }
        else
        {
            desc.text = reward.desc;
        }
        if (reward.rewardGoodsList != null)
        {
            // Only the first goods entry is shown, so a non-null list needs at least one entry.
            Config.Goodscfg item = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(reward.rewardGoodsList[0].id);
            if (item != null)
            {
                // A career or sex of 0 matches any player. A mismatch logs an error and leaves the
                // icon and count as they were.
                if (item.career == PlayerManager.me.career || item.career == 0)
                {
                    if (item.sex == PlayerManager.me.sex || item.sex == 0)
                    {
                        iconImg.spriteName = item.icon;
                        rewardsNum.text = reward.rewardGoodsList[0].num + "";
                    }
                    else
                    {
                        JZLog.LogError("goods' career or sex is not fit, Please check data!");
                    }
                }
                else
                {
                    JZLog.LogError("goods' career or sex is not fit, Please check data!");
                }
            }
            else
            {
                JZLog.LogError(string.Format("Goods is null, Goods Id:{0}, fund id:{1}", reward.rewardGoodsList[0].id, reward.fundId));
            }
        }
    }
}
