/*
 * Like GetAchievementResp, but it holds one AchievementFinished rather than an array.
 */
namespace NetProtocol
{
    public class SynFinishedResp
    {
        public int obtain_power;
        public AchievementFinished finished;
        public PlayerChangeInt64[] obtain_attr;
    }
}
