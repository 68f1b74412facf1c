/// <summary>
/// Data holder for one reward condition of a fund step, with four integer fields.
/// </summary>
public class FundRewardCondition
{
    public int type;
    public int id;
    public int value;
    public int currencyValue;
}
