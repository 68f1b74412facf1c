/*
 * Holds a byte state, from 0 to 255, and an int time value.
 */
namespace NetProtocol
{
    public class GoldenMineStateResp
    {
        public byte state;
        public int time;
    }
}
