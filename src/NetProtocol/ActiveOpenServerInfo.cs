/*
 * Groups an int type, begin and end times, rank figures for "me" and for the top entry, a byte
 * status, two names and two RewardDataStatus arrays.
 */
namespace NetProtocol
{
    public class ActiveOpenServerInfo
    {
        public int type;
        public int begin_time;
        public int end_time;
        public int rank_me;
        public int rank_data;
        public int max_rank;
        public int max_rank_data;
        public int active_type;
        /// <summary>
        /// Status is a byte, so its values span 0 to 255.
        /// </summary>
        public byte status;
        public string name;
        public string max_rank_name;
        public RewardDataStatus[] rewards;
        public RewardDataStatus[] active_reward;
    }
}
