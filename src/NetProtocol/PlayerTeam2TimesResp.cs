/*
 * Wraps a Team2DungeonTimes array named times, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerTeam2TimesResp
    {
        public Team2DungeonTimes[] times;
    }
}
