/*
 * Practices the mount, sending a type byte and a long item.
 */
namespace NetProtocol
{
    public class MountPracticeReq
    {
        public byte type;
        public long item;
    }
}
