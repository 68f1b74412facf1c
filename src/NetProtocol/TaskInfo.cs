namespace NetProtocol
{
    /// <summary>
    /// A task the player holds.
    /// </summary>
    public class TaskInfo
    {
        public long id;
        public int tid;
        public byte type;
        public byte status;
        public TaskTargetInfo[] target;
    }
}
