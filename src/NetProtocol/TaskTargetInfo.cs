namespace NetProtocol
{
    /// <summary>
    /// One target of a task in progress: what to reach (type, id) and how far along (srcnum of destnum).
    /// </summary>
    public class TaskTargetInfo
    {
        public byte type;
        public int id;
        public int srcnum;
        public int destnum;
    }
}
