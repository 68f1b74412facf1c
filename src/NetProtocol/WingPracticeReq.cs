/*
 * Practices the wing with type and index bytes and an int item.
 */
namespace NetProtocol
{
    public class WingPracticeReq
    {
        public byte type;
        public byte index;
        public int item;
    }
}
