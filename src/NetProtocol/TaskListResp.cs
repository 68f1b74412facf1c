namespace NetProtocol
{
    /// <summary>
    /// The task list of one type, with the daily task counts.
    /// </summary>
    public class TaskListResp
    {
        public byte type;
        public int day_count;
        public int max_count;
        public int buy_count;
        public int max_buy_count;
        public TaskInfo[] list;
    }
}
