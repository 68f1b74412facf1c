namespace NetProtocol
{
    /// <summary>
    /// A mount soul's training result: the mount, its soul and the attributes the soul gives.
    /// </summary>
    public class MountSoulPracticeResp
    {
        public int mount_id;
        public MountSoul soul;
        public PlayerChangeInt64[] attrs;
    }
}
