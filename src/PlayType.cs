/// <summary>Function id whose opening time DailyActivityLogic.getPreTime reads for the common daily escort.</summary>
public static class PlayType
{
    public const int DAILYESCORTCOMMON = (int)OwnFunction.day_escort_common;
}
