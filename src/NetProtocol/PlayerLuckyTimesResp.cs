/*
 * Wraps a LuckyTimes array named times, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerLuckyTimesResp
    {
        public LuckyTimes[] times;
    }
}
