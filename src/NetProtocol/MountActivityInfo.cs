namespace NetProtocol
{
    /// <summary>
    /// One stage of a feed-back activity (mount, wing, gem, boss).
    /// </summary>
    public class MountActivityInfo
    {
        public int id;
        public byte a_state;
        public byte p_state;
        public int progress;
    }
}
