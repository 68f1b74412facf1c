/*
 * Requests the daily task one-key action, carrying a single type byte.
 */
namespace NetProtocol
{
    public class DailyTaskOneKeyReq
    {
        public byte type;
    }
}
