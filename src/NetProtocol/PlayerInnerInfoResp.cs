/*
 * Holds short exchange_times and max_exchange_times, plus an int power value.
 */
namespace NetProtocol
{
    public class PlayerInnerInfoResp
    {
        public short exchange_times;
        public short max_exchange_times;
        public int power;
    }
}
