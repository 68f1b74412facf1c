/// <summary>
/// Names of the trade start/end events that the trade view raises on EventManager.instance; the
/// values are the GameEvent names.
/// </summary>
public static class TradeCommand
{
    public const string TRADE_START = GameEvent.TRADE_START;
    public const string TRADE_END = GameEvent.TRADE_END;
}
