/*
 * Holds shorts current, x and y, bytes times and mult, and an int tips_time.
 */
namespace NetProtocol
{
    public class FindTreasureResp
    {
        public short current;
        public short x;
        public short y;
        public byte times;
        public byte mult;
        public int tips_time;
    }
}
