/*
 * One step of a fund's rewards: progress toward a goal, claim status, how it is claimed, and the
 * goods and conditions attached.
 */
using System.Collections.Generic;

public class FundTemplateReward
{
    public int fundId;
    public int fundType;
    public int fundSubType;
    public int id;
    //描述
    public string desc;
    //0.未达成 1.达成未领取 2.已领取
    public int status;
    public FundTemplateRewardWay way;
    //当前进度
    public int process;
    //目标进度
    public int goal;
    public bool timesLimit;
    public List<FundTemplateRewardGoods> rewardGoodsList;
    public List<FundRewardCondition> rewardConditionList;

    /// <summary>
    /// The claim route that FundTemplateItemView switches on.
    /// </summary>
    public enum FundTemplateRewardWay
    {
        MAIL_REWARD,
        BTN_GET,
        BTN_RECHARGE,
        BTN_NULL
    }
}
