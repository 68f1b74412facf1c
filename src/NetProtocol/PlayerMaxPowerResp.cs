/*
 * Holds an int power and a byte gt, with no other fields.
 */
namespace NetProtocol
{
    public class PlayerMaxPowerResp
    {
        public int power;
        public byte gt;
    }
}
