/*
 * Practices a mount's soul, sending mount id, item and type.
 */
namespace NetProtocol
{
    public class MountSoulPracticeReq
    {
        public long mount_id;
        public long item;
        public byte type;
    }
}
