/*
 * Carries a short times value, limited to the range -32768 to 32767.
 */
namespace NetProtocol
{
    public class CardFreeHornTimesResp
    {
        public short times;
    }
}
