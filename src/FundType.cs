/// <summary>
/// Fund type codes; ONCE_FUND and WILL_FUND alias PERMANENT and TEMPORY.
/// </summary>
public class FundType
{
    public const int PERMANENT = 0;
    public const int TEMPORY = 1;
    public const int ONCE_FUND = PERMANENT;
    public const int WILL_FUND = TEMPORY;
}
