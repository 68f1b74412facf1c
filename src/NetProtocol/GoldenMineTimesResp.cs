/*
 * Holds short times and max_times; the type does not keep times at or below max_times.
 */
namespace NetProtocol
{
    public class GoldenMineTimesResp
    {
        public short times;
        public short max_times;
    }
}
