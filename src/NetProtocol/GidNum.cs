/*
 * Pairs a long gid with an int num and holds no other data.
 */
namespace NetProtocol
{
    public class GidNum
    {
        public long gid;
        public int num;
    }
}
