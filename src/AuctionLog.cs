/// <summary>
/// One entry of the player's auction log (AuctionSelfLogResp.auction_self_logs): what item,
/// how many, for how much, with whom and when; op_type 1 is a purchase (money spent).
/// </summary>
public class AuctionLog
{
    public long item_type;
    public int num;
    public long price;
    public byte op_type;
    public string player_name;
    public int op_time;
}
