/*
 * Sends task talk progress: talk id, index and a type byte.
 */
namespace NetProtocol
{
    public class TaskTalkReq
    {
        public int id;
        public int index;
        public byte type;
    }
}
