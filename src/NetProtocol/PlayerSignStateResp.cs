/*
 * Holds two byte arrays, signed_days and token_award, each null until set.
 */
namespace NetProtocol
{
    public class PlayerSignStateResp
    {
        public byte[] signed_days;
        public byte[] token_award;
    }
}
