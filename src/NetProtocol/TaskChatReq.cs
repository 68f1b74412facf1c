/*
 * Sends a task chat for the entry with the given id.
 */
namespace NetProtocol
{
    public class TaskChatReq
    {
        public long id;
    }
}
