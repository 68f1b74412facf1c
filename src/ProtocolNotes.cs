/// <summary>The reward note by the name EatChickenView uses; the value is RewardNotes'.</summary>
public static class ProtocolNotes
{
    public const string REWARD_EATFOOD = RewardNotes.REWARD_EATFOOD;
}
