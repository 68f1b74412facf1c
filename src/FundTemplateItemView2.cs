/*
 * Fills one reward row of a fund panel from a FundTemplateReward and turns its button click into a
 * fund command notification. setInfo must run before a click does anything, because GetRewardBtn
 * reads the reward that setInfo stores. setInfo sets the claimed mark, the button's visibility,
 * state and label, the purchase counter and the goods icons. Item slots are created on demand and
 * kept in itemSlots, so a later setInfo for another reward reuses them and hides the extras.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using System;
using PrireLin.Managers;
using Config;

public class FundTemplateItemView2 : MonoBehaviour
{
    public UILabel desc;
    public GameObject rewardGoods;
    public UIButton btnGetReward;
    public UISprite imgHasReward;
    public UILabel txtTimes;

    /// <summary>
    /// Reward last passed to setInfo; null until then, so clicks do nothing before the first
    /// setInfo.
    /// </summary>
    FundTemplateReward myReward;
    /// <summary>
    /// Slots built so far, in display order. The list only grows; slots past the current reward's
    /// goods count are hidden, not destroyed.
    /// </summary>
    List<CommonItemSlot> itemSlots = new List<CommonItemSlot>();

	void Start () {
	
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = GetRewardBtn;
	}

    void GetRewardBtn(GameObject go) {
        if (myReward != null){
            // Only the recharge and claim ways send a notification; BTN_NULL and any other way
            // have no effect.
            switch (myReward.way){
                case FundTemplateReward.FundTemplateRewardWay.BTN_RECHARGE:
                Facade.Instance.SendNotification(FundCommand.NAME, myReward, "BUY_FUND_CHILID"); //购买
                break;
                case FundTemplateReward.FundTemplateRewardWay.BTN_GET:
                Facade.Instance.SendNotification(FundCommand.NAME, myReward, "GET_FUND_REARD"); //领取
                break;
            }
        }
    }

    public void setInfo(FundTemplateReward reward) {
        myReward = reward;

        // Status 2 is the claimed state, where the mark replaces the button. The branches below
        // can still hide the button for BTN_NULL.
        this.imgHasReward.gameObject.SetActive(reward.status == 2);  //已领取
        this.btnGetReward.gameObject.SetActive(reward.status != 2);  //未领取

        if (reward.way == FundTemplateReward.FundTemplateRewardWay.BTN_NULL){ //不需要按钮
            this.btnGetReward.gameObject.SetActive(false);
            if (reward.status == 2){
                this.imgHasReward.gameObject.SetActive(true); //已领取
            }
        }else if (reward.way == FundTemplateReward.FundTemplateRewardWay.BTN_RECHARGE){ //需要购买
            // The recharge button stays usable until process reaches goal: process 2 of goal 3 is
            // enabled, 3 of 3 is disabled.
            this.btnGetReward.isEnabled = (reward.process < reward.goal);
            btnGetReward.SetButtonLabel("充值");
        }else{ //领取
            if (reward.status == 1){ //可领取
                this.btnGetReward.isEnabled = true;
                btnGetReward.SetButtonLabel("领取");
            }else{ //已领取(不可再领取)
                // Reached for status 0 and any status other than 1 or 2. Both disable the button,
                // and only status 0 keeps the claim label.
                this.btnGetReward.isEnabled = false;
                btnGetReward.SetButtonLabel((reward.status == 0)?("领取"):("已领取"));
            }
        }

        if (reward.timesLimit){
            // Shows purchases made against the limit, e.g. process 1 and goal 3 give "1/3".
            this.txtTimes.text = "购买次数：" + reward.process + "/" + reward.goal;
            this.txtTimes.gameObject.SetActive(true);
        }else{
            this.txtTimes.gameObject.SetActive(false);
        }

        if (reward.goal != 0){
            this.desc.text = reward.desc;
        }else{
            this.desc.text = reward.desc;
        }

        // With a null goods list, the slots keep whatever the previous reward left in them.
        if (reward.rewardGoodsList != null){
            int itemrewardNum = 0;
            for (int i = 0; i < reward.rewardGoodsList.Count; i++) {
                Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(reward.rewardGoodsList[i].id);
                if (cfg != null) {
                    // A career or sex of 0 in the goods config matches every player. Other
                    // non-matching goods are skipped without taking a slot, so the shown slots
                    // stay contiguous.
                    if (cfg.career == PlayerManager.me.career || cfg.career == 0) {
                        if (cfg.sex == PlayerManager.me.sex || cfg.sex == 0) {
                            CommonItemSlot itemslot = null;
                            // A new slot is placed 120 units right of the template per index. If
                            // the first goods is filtered out, the second and third land at x+0
                            // and x+120.
                            if (itemSlots.Count <= itemrewardNum) {
                                Vector3 tgetpos = rewardGoods.transform.localPosition;
                                tgetpos.x = tgetpos.x + itemrewardNum * 120;

                                itemslot = ManagerTemplate<UIManager>.instance.createItemSlot(rewardGoods, UIManager.ObjectType.OT_ITEM);
                                itemslot.gameObject.transform.localPosition = tgetpos;
                                itemslot.gameObject.transform.parent = this.transform;
                                itemslot.gameObject.transform.localScale = rewardGoods.transform.localScale;
                                itemSlots.Add(itemslot);

                            } else {
                                itemslot = itemSlots[itemrewardNum];
                            }
                            // A reused slot keeps the position it got when it was created; only
                            // its content changes. A bind value of 1 is passed as true.
                            itemSlots[itemrewardNum].UpdateSlotWithNum(reward.rewardGoodsList[i].id, Vector3.zero, reward.rewardGoodsList[i].num, itemSlots[itemrewardNum].txtItemName, true, -1, (reward.rewardGoodsList[i].bind == 1 ? true : false));
                            itemSlots[itemrewardNum].border.gameObject.SetActive(true);
                            itemSlots[itemrewardNum].gameObject.SetActive(true);
                            itemrewardNum++;
                        }
                    }
                }
            }
            // Hides slots left over from an earlier reward that had more matching goods.
            for (int j = itemrewardNum; j < itemSlots.Count; j++) {
                itemSlots[j].gameObject.SetActive(false);
            }
        }
    }
}
