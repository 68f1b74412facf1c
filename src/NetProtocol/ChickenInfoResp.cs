/*
 * Holds a long timestamp beside an int open_time; the two fields differ in width.
 */
namespace NetProtocol
{
    public class ChickenInfoResp
    {
        public long timestamp;
        public int open_time;
    }
}
