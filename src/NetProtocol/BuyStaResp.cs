/*
 * Holds a byte times value capped at 255 and two int regain values.
 */
namespace NetProtocol
{
    public class BuyStaResp
    {
        public byte times;
        public int next_regain_times;
        public int full_regain_times;
    }
}
