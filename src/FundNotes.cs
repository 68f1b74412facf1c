/// <summary>
/// Notification strings for funds: FUND_INFO is used as a notification name, and the other four as
/// types.
/// </summary>
public class FundNotes
{
    public const string FUND_INFO = "FUND_INFO";
    public const string GET_FUND_REWARD = "GET_FUND_REARD";
    public const string BUY_FUND = "BUY_FUND";
    public const string ONE_KEY_REWARD = "ONE_KEY_REWARD";
    public const string BUY_FUND_CHILID = "BUY_FUND_CHILID";
}
