/// <summary>
/// Notification keys for the exchange request and for the response that triggers a view refresh.
/// </summary>
public class ExchangeActNotes {
    public const string EXCHANGE_GET_REWARD = "EXCHANGE_GET_REWARD";
    public const string EXCHANGE_GET_REWARD_RESP = "EXCHANGE_GET_REWARD_RESP";
}
