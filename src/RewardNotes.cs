/// <summary>
/// Notification type strings that RewardCommand switches on to choose which reward request
/// RewardProxy sends.
/// </summary>
public class RewardNotes
{
    public const string REWARD_QIANDAO = "REWARD_QIANDAO";
    public const string REWARD_VITALITY = "REWARD_VITALITY";
    public const string REWARD_BUQIAN = "REWARD_BUQIAN";
    public const string REWARD_LINJIANG = "REWARD_LINJIANG";
    public const string REWARD_CDK = "REWARD_CDK";
    public const string REWARD_EATFOOD = "REWARD_EATFOOD";
}
