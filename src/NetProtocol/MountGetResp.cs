/*
 * Holds the mount's config id, star, progress, power, oper_type and status bytes, current fashion,
 * owned fashions and points.
 */
namespace NetProtocol
{
    /// <summary>
    /// The player's mount.
    /// </summary>
    public class MountGetResp
    {
        public int cfg_id;
        public byte star;
        public int cur_progress;
        public long power;
        public byte oper_type;
        public byte status;
        public int fashion;
        public MountFashion[] fashions;
        public int point;
    }
}
