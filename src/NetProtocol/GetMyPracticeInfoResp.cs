/*
 * Gathers int values for id, cd, time, last_time, exp_time and exp, three byte counters capped at
 * 255, and item and log arrays that are null until set.
 */
namespace NetProtocol
{
    public class GetMyPracticeInfoResp
    {
        public int id;
        public int cd;
        public byte times;
        public int time;
        public int last_time;
        public int exp_time;
        public int exp;
        public byte rob_times;
        public byte vip_times;
        public TypeNumIsBind[] item;
        public DungeonPracticeLog[] log;
    }
}
