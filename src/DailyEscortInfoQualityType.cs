/// <summary>
/// The funType RefreshDailyEscortPanel opens with: 2 says the information escort's cargo is not
/// of the best quality (RefreshDailyEscortPanel._FunPanel).
/// </summary>
public enum DailyEscortInfoQualityType
{
    Wrong = 2
}
