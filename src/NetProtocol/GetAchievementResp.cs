/*
 * Bundles an int obtain_power with the finished, event_count and obtain_attr arrays, each null
 * until set.
 */
namespace NetProtocol
{
    public class GetAchievementResp
    {
        public int obtain_power;
        public AchievementFinished[] finished;
        public AchievementEvent[] event_count;
        public PlayerChangeInt64[] obtain_attr;
    }
}
