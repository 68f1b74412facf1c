/*
 * Holds a byte result and a byte day_count, each capped at 255.
 */
namespace NetProtocol
{
    public class PlayerSignAwardResp
    {
        public byte result;
        public byte day_count;
    }
}
