/// <summary>
/// Names of the notification types that the armour mediator, command and views exchange.
/// </summary>
public class RareWearNotes
{
    public const string RARE_WEAR_CLICK_ITEM = "RARE_WEAR_CLICK_ITEM";
    public const string RARE_WEAR_INFO_REQ = "RARE_WEAR_INFO_REQ";
    public const string RARE_WEAR_PRATICE_REQ = "RARE_WEAR_PRATICE_REQ";
    public const string RARE_WEAR_SUIPI_COMP = "RARE_WEAR_SUIPI_COMP";
}
