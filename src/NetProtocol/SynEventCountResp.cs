/*
 * Wraps an AchievementEvent array named event_count, which is null until set.
 */
namespace NetProtocol
{
    public class SynEventCountResp
    {
        public AchievementEvent[] event_count;
    }
}
