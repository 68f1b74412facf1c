/*
 * Describes one special boss activity: ids, status and is_die bytes, and start, end and next-start
 * times.
 */
namespace NetProtocol
{
    public class KillSpecialBossActivityInfoResp
    {
        public int id;
        public byte status;
        public byte is_die;
        public int boss_id;
        public int start_time;
        public int end_time;
        public int next_start_time;
    }
}
