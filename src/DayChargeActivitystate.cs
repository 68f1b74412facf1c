/// <summary>Activity state of a daily-charge row (a_state); states 2 and 3 are the two rewards, as the activity panels count them (ActUpdateComPanel).</summary>
public enum DayChargeActivitystate
{
    FirstReward = 2,
    SecondReward = 3
}
