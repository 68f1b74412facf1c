/*
 * Shows one fund whose reward rows are cloned from a hidden template item inside a scroll view,
 * and sorts the rewards so claimable ones come first. Its buy button becomes a purchase, a
 * recharge jump or a claim-all request. setType stores which fund to show, and OnEnable loads it
 * from FundManager and passes it to setInfo. setInfo fills the descriptions and time text, the
 * button label and the rows, resets the scroll and settles the button state. onBuyBtn reads hasBuy
 * and myTemplate as setInfo left them, and rows kept in itemViewList are reused by later calls.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;
using System;
using System.Text;
using System.Collections.Generic;
using PrireLin.Managers;

public class FundViewTemplate2 : UIViewBase {
    public UILabel buyDesc;
    public UILabel directReturnDesc;
    public UILabel returnDesc;
    public UISprite sprDirectReturn;
    public UISprite sprReturn;

    public UIButton buyBtn;
    public UIScrollView rewardView;
    public UIGrid grid;
    public GameObject item;
    public UILabel txtTime;
    public UILabel txtResetTime;
    public UILabel myValue;

    bool hasReward = false;
    bool hasBuy = false;
    FundTemplate myTemplate;

    void Start() {
        // The template row only serves as a source for clones and must stay hidden.
        item.SetActive(false);
        Pool.GetComponent<UIEventListener>(buyBtn).onClick = onBuyBtn;
    }

    bool isFirstEnter;
    int index;
    /// <summary>
    /// Clones made so far, in list order; the list grows as needed and never shrinks.
    /// </summary>
    List<FundTemplateItemView2> itemViewList = new List<FundTemplateItemView2>();
    string textColor = "[EEABE0]";
    string valueColor = "[5CF5EC]";

    int type = -1;
    int subType = -1;
    public void setType(int type, int subType, int index) {
        this.type = type;
        this.subType = subType;
        this.index = index;
    }

    void onBuyBtn(GameObject go) {
        // Before purchase the button buys or recharges; after purchase it sends the claim-all
        // request.
        if (!hasBuy){
            if (myTemplate.type == 0) { //成长基金购买
                Config.CfgGrowFund cfgFund = ManagerTemplate<FundManager>.instance.getCfgGrowFund(myTemplate.id);
                // Type 0 funds cannot be bought at or above lvLimit; tip 492 is shown and nothing
                // is sent.
                if (PlayerManager.me.lv >= myTemplate.lvLimit){
                    TipsManager.ShowTip(492);
                return;
            }
                switch (myTemplate.buyType) {
                    case 1: //只能充值获得
                        Facade.Instance.SendNotification(FundCommand.NAME, myTemplate, "BUY_FUND");
                        break;
                    default: //元宝购买
                        // If gold is short of cfgFund.cost, a tip is shown and the charge panel
                        // opens. Its close callback returns to the festival panel at this view's
                        // index.
                        if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney("gold") < cfgFund.cost) {
                            TipsManager.ShowTip(2321, CurrencyUtil.GetCurrencyText("gold"));
                            CloseParam closeCallback = new CloseParam();
                            closeCallback.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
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
                    // Among the timed funds, only subType 7 reacts, by opening the recharge panel;
                    // the others do nothing.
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
        if (type != -1 && subType != -1) {
            setInfo(ManagerTemplate<FundManager>.instance.getFundTemplate(type, subType));
        }
    }

    public void setInfo(FundTemplate template) {
        if (template == null || template.rewardList == null){
            return;
        }

        myTemplate = template;

        setDesc();

        if (template.status == 1) {
            hasBuy = true;
            this.buyBtn.SetButtonLabel("一键领取");
        } else {
            hasBuy = false;
            // Uses the subType from setType, not the template's own.
            if (subType == 1){
                this.buyBtn.SetButtonLabel("我要充值");
            }else{
                this.buyBtn.SetButtonLabel("我要购买");
            }
        }

        hasReward = false;

        int count = template.rewardList.Count;
        // Sorts the template's own list in place, so the caller's list order changes too. Each
        // reward's weight is count minus id, plus 95 for status 1, 1 for status 0 and -200 for any
        // other status; higher weights come first. With count 5, id 2 status 1 scores 98, id 1
        // status 0 scores 5 and id 0 status 2 scores -195. So the order is claimable, then
        // pending, then claimed, with lower ids first inside a group. The groups stay apart only
        // while ids differ by less than 94.
        template.rewardList.Sort(new System.Comparison<FundTemplateReward>(delegate(FundTemplateReward sp1, FundTemplateReward sp2){
            int id1 = count - sp1.id;
            int id2 = count - sp2.id;

            int status1;
            int status2;

            switch (sp1.status) {
                case 0: // 不能领取
                    status1 = 1;
                    break;
                case 1: // 能领取
                    status1 = 95;
                    break;
                default: // 已领取
                    status1 = -200;
                    break;
            }

            switch (sp2.status) {
                case 0:
                    status2 = 1;
                    break;
                case 1:
                    status2 = 95;
                    break;
                default:
                    status2 = -200;
                    break;
            }

            int v1 = status1 + id1;
            int v2 = status2 + id2;
            if (v1 > v2) {
                return -1;
            }
            if (v1 < v2) {
                return 1;
            }
            return 0;
        }));

        for (int i = 0; i < count; i++) {
            // A null entry ends setInfo at once. The rows after it, the hiding of leftovers, the
            // scroll reset and the button state below are then not updated.
            if (null == template.rewardList[i]) {
                return;
            }
            if (hasBuy && !hasReward) { //当前有奖励可领取
                // Checked only after purchase; becomes true once any reward has status 1.
                hasReward = (hasReward ? hasReward: template.rewardList[i].status == 1);
            }

            FundTemplateItemView2 temp = null;
            GameObject go = null;

            // Each new clone goes 150 units below the template per index, so row 3 sits at y-450.
            // A clone takes the template's parent and scale, while reused rows keep their
            // position.
            if (i >= itemViewList.Count) {
                Vector3 target = item.transform.localPosition;
                target.y = target.y - (i * 150);

                go = (GameObject)GameObject.Instantiate(item);
                temp = go.GetComponent<FundTemplateItemView2>();

                go.transform.parent = item.transform.parent;
                go.transform.localScale = item.transform.localScale;
                go.transform.localPosition = target;
                itemViewList.Add(temp);
            }else{
                go = itemViewList[i].gameObject;
                temp = itemViewList[i];
            }

            go.SetActive(true);
            temp.setInfo(template.rewardList[i]);
        }

        // Hides rows left over from an earlier, longer reward list.
        for (int i = count; i < itemViewList.Count; i++) {
            itemViewList[i].gameObject.SetActive(false);
        }

        // Scrolls back to the start because the rows have changed.
        rewardView.ResetPosition();

        myValue.gameObject.SetActive(false);

        // These checks run last and override the button. Type 1 subtype 8 hides it, and subtype 7
        // makes it an enabled recharge button with the accumulated value shown. Otherwise it is
        // enabled before purchase, and after purchase only when a reward is claimable.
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
        }else if (!hasBuy){
            this.buyBtn.isEnabled = true;
        }else{
            this.buyBtn.isEnabled = hasReward;
        }
    }

    void setDesc(){
        // Each label's text is set before the positioning below reads its width. directReturnDesc
        // goes right after buyDesc, and each sprite right after its label, all on the same y and
        // z.
        this.buyDesc.text = myTemplate.buyDesc;
        this.directReturnDesc.text = myTemplate.directReturnDesc;
        this.returnDesc.text = myTemplate.totalReturnDesc;

        //设置显示位置
        this.directReturnDesc.transform.localPosition = new Vector3(this.buyDesc.transform.localPosition.x + this.buyDesc.width, this.buyDesc.transform.localPosition.y, this.buyDesc.transform.localPosition.z);
        this.sprDirectReturn.spriteName = myTemplate.directReturnType;
        this.sprReturn.spriteName = myTemplate.totalReturnType;

        //设置显示位置
        this.sprDirectReturn.transform.localPosition = new Vector3(this.directReturnDesc.transform.localPosition.x + this.directReturnDesc.width, this.directReturnDesc.transform.localPosition.y, this.directReturnDesc.transform.localPosition.z);
        this.sprReturn.transform.localPosition = new Vector3(this.returnDesc.transform.localPosition.x + this.returnDesc.width, this.returnDesc.transform.localPosition.y, this.returnDesc.transform.localPosition.z);

        // The reset text is shown only for funds that reset daily.
        txtResetTime.gameObject.SetActive(myTemplate.isDailyReset);
        // The time range appears only when both ends are nonzero. Each end is cast to long before
        // scaling by 1000, so the product cannot overflow int.
        if (myTemplate.startTime != 0 && myTemplate.endTime != 0) {
            txtTime.gameObject.SetActive(true);
            txtTime.text = "活动时间：" + TimeManager.GetDate((long)myTemplate.startTime * 1000, true) + " - " + TimeManager.GetDate((long)myTemplate.endTime * 1000, true);
        }else{
            txtTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Wraps text in textColor and swaps each "#" for value in valueColor, returning to textColor
    /// after it; null text gives an empty string.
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
