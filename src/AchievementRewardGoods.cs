/// <summary>
/// A goods reward of an achievement (Config.CfgAchievement.rewardGoods).
/// </summary>
[System.Serializable]
public class AchievementRewardGoods
{
    public int goodsId;
    public int number;
    public int bind;
}
