/// <summary>
/// Grow-fund kinds: how a fund is bought (CfgGrowFund.buyType) and what its rewards count.
/// </summary>
public static class FundProtocol
{
    public enum BuyType
    {
        DAILY = 1,
        PERMANENT = 2,
    }

    public enum CurrencyType
    {
        Level = 1,
        Power = 2,
    }
}
