/// <summary>
/// Numeric kinds for grow-up gift activities.
/// </summary>
class ActivityGrowUpGiftType
{
    public const int UP_LEVEL = 1; //升级
    public const int ALL_STAR = 2;//英雄全星级提升
}
