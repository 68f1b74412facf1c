/// <summary>
/// A currency reward of an achievement (Config.CfgAchievement.rewardCurrency).
/// </summary>
[System.Serializable]
public class AchievementRewardCurrency
{
    public string currency;
    public int value;
}
