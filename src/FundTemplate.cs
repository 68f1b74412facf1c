/*
 * Data for one fund: purchase terms, return descriptions and values, time bounds, level limit,
 * status and its list of reward steps.
 */
using System.Collections.Generic;

public class FundTemplate
{
    public int id;
    public string name;
    public int type;
    public int subType;
    public int buyType;
    public string buyDesc;
    public bool isDailyReset;
    public int buyCost;
    public string directReturnDesc;
    public string directReturnType;
    public int directReturnValue;
    public string totalReturnDesc;
    public string totalReturnType;
    public int totalReturnValue;
    public string desc;
    public int status;
    /// <summary>
    /// Entries are FundTemplateReward steps, the type that FundTemplateItemView renders.
    /// </summary>
    public List<FundTemplateReward> rewardList;
    public int lvLimit;
    public int startTime;
    public int endTime;
    public int myValue;

    public FundTemplate()
    {
    }
}
