/*
 * Shows one fund on a panel with a fixed, scene-assigned list of reward rows. Its single buy
 * button becomes a purchase, a recharge jump or a claim-all request. setType records which fund
 * this view shows, and OnEnable then loads that fund from FundManager and hands it to setInfo.
 * setInfo sets the descriptions, the bought state, the rows and the button. onBuyBtn branches on
 * the hasBuy and myTemplate values that setInfo left behind, so it relies on setInfo having run
 * once with a non-null template.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;
using System;
using System.Text;
using System.Collections.Generic;
using PrireLin.Managers;

public class FundViewTemplate : UIViewBase {
    public UILabel buyDesc;
    public UILabel limitDesc;
    public UILabel directReturnDesc;
    public UILabel returnDesc;
    public UISprite sprDirectReturn;
    public UISprite sprReturn;
    public UIButton buyBtn;
    public UILabel txtHasBuy;
    public UILabel txtTime;
    public UILabel txtResetTime;
    public UILabel myValue;

    /// <summary>
    /// True only when the fund is bought and at least one shown reward has status 1; it gates the
    /// claim-all button.
    /// </summary>
    bool hasReward = false;
    bool hasBuy = false;
    FundTemplate myTemplate;

    public List<FundTemplateItemView> itemViewList;

    bool isFirstEnter;
    /// <summary>
    /// Passed as text in the close callback so the reopened panel can come back to this entry.
    /// </summary>
    int index;
    /// <summary>
    /// NGUI colour tags used by setDescColor; "[-]" closes the most recent colour.
    /// </summary>
    string textColor = "[EEABE0]";
    string valueColor = "[5CF5EC]";

    int type = -1;
    int subType = -1;
    /// <summary>
    /// Because of the -1 defaults, OnEnable loads nothing until this has been called.
    /// </summary>
    public void setType(int type, int subType, int index) {
        this.type = type;
        this.subType = subType;
        this.index = index;
    }

    void Start() {
        Pool.GetComponent<UIEventListener>(buyBtn).onClick = onBuyBtn;
    }

    void onBuyBtn(GameObject go) {
        // Once the fund is bought, the same button sends the claim-all request instead of buying.
        if (!hasBuy){
            if (myTemplate.type == 0) { //成长基金购买
                Config.CfgGrowFund cfgFund = ManagerTemplate<FundManager>.instance.getCfgGrowFund(myTemplate.id);
                // Type 0 funds cannot be bought at or above lvLimit. With lvLimit 50, a level 50
                // player gets tip 492 and nothing is sent.
                if (PlayerManager.me.lv >= myTemplate.lvLimit){
                    TipsManager.ShowTip(492);
                    return;
                }
                switch (myTemplate.buyType) {
                    case 1: //只能充值获得
                        Facade.Instance.SendNotification(FundCommand.NAME, myTemplate, "BUY_FUND");
                        break;
                    default: //元宝购买
                        // Gold purchase: if gold is short of cfgFund.cost, a tip is shown and the
                        // charge panel opens with a close callback. The callback names the daily
                        // activity panel and carries this view's index.
                        if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney("gold") < cfgFund.cost) {
                            TipsManager.ShowTip(2321, CurrencyUtil.GetCurrencyText("gold"));
                            CloseParam closeCallback = new CloseParam();
                            closeCallback.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
                            closeCallback.funEx = index.ToString();
                            JumpChargePanel.Show(closeCallback);
                        }else{
                            Facade.Instance.SendNotification(FundCommand.NAME, myTemplate, "BUY_FUND");
                        }
                        break;
                }
            }else { //限时基金
                //进入充值界面
                switch (myTemplate.subType) {
                    // Among the timed funds, only subType 7 opens the recharge panel; other
                    // subtypes do nothing here.
                    case 7:
                        CloseParam closeCallback = new CloseParam();
                        closeCallback.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
                        closeCallback.funEx = index.ToString();
                        //关闭充值界面回调该类
                        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel",
                                                                        true,
                                                                        string.Empty,
                                                                        0,
                                                                        closeCallback);

                        break;

                    default:
                        break;
                }
            }
        }else{
            Facade.Instance.SendNotification(FundCommand.NAME, myTemplate, "ONE_KEY_REWARD"); //一键领取
        }
    }

    void OnEnable() {
        // Both values must be set. The latest template is loaded each time the view is shown, so
        // the rows reflect changes made while it was hidden.
        if (type != -1 && subType != -1) {
            setInfo(ManagerTemplate<FundManager>.instance.getFundTemplate(type, subType));
        }
    }

    public void setInfo(FundTemplate template) {
        // A null template or reward list leaves the view and myTemplate unchanged.
        if (template == null || template.rewardList == null){
            return;
        }

        myTemplate = template;

        setDesc();

        if (template.status == 1) {
            // hasBuy follows the status of the template passed to each call.
            hasBuy = true;
            buyBtn.gameObject.SetActive(false);
            txtHasBuy.gameObject.SetActive(true);
        } else {
            hasBuy = false;
            buyBtn.gameObject.SetActive(true);
            txtHasBuy.gameObject.SetActive(false);
            // Uses the subType given to setType, not the template's own subType.
            if (subType == 1){
                buyBtn.SetButtonLabel("我要充值");
            }else{
                buyBtn.SetButtonLabel("我要购买");
            }
        }

        hasReward = false;
        int templateCount = template.rewardList.Count;
        int showIndex = 0;
        // Walks rows up to the shorter of the reward list and the view list. A null reward or a
        // null row is skipped, and that row keeps its previous active state.
        for (; showIndex < templateCount && showIndex < itemViewList.Count; showIndex++) {
            if (null == template.rewardList[showIndex]) {
                continue;
            }
            if (null == itemViewList[showIndex]) {
                continue;
            }
            if (hasBuy && !hasReward) { //当前有奖励可领取
                // Not computed before purchase, so hasReward stays false in that case.
                hasReward = (hasReward ? hasReward: template.rewardList[showIndex].status == 1);
            }

            FundTemplateItemView temp = itemViewList[showIndex];
            temp.gameObject.SetActive(true);
            temp.setInfo(template.rewardList[showIndex]);
        }

        // Hides the rows beyond the rewards shown; null rows are left alone.
        for (; showIndex < itemViewList.Count; showIndex++) {
            if (null != itemViewList[showIndex]) {
                itemViewList[showIndex].gameObject.SetActive(false);
            }
        }

        myValue.gameObject.SetActive(false);

        // These checks run last and override the button state set above. Type 1 subtype 8 hides
        // the button, and subtype 7 shows a recharge button with the accumulated value. Otherwise
        // the button is enabled before purchase, and after purchase only when something can be
        // claimed.
        if (template.type == 1 && template.subType == 8)//家族聚义（水月洞天本期投入）
        { 
            buyBtn.gameObject.SetActive(false);
        }
        else if (template.type == 1 && template.subType == 7){
            myValue.text = "累计充值：" + template.myValue;
            myValue.gameObject.SetActive(true);
            this.buyBtn.SetButtonLabel("充 值");
            this.buyBtn.gameObject.SetActive(true);
            this.buyBtn.isEnabled = true;
            txtHasBuy.gameObject.SetActive(false);
        }else if (!hasBuy){
            this.buyBtn.isEnabled = true;
        }else{
            this.buyBtn.isEnabled = hasReward;
        }
    }

    void setDesc(){
        this.buyDesc.text = myTemplate.buyDesc;
        this.limitDesc.text = "Lv" + myTemplate.lvLimit + "以上不可购买";
    }

    /// <summary>
    /// Wraps text in textColor and replaces each "#" with value in valueColor, then switches back
    /// to textColor. Text "Get #" with value "100" gives "[EEABE0]Get
    /// [-][5CF5EC]100[-][EEABE0][-]". Null text gives an empty string.
    /// </summary>
    string setDescColor(string text, string value) {
        if (text != null) {
            StringBuilder sb = new StringBuilder("[-]");
            sb.Append(valueColor);
            sb.Append(value);
            sb.Append("[-]").Append(textColor);
            return textColor + text.Replace("#", sb.ToString()) + "[-]";
        }else{
            return string.Empty;
        }
    }
}
