/*
 * Carries one short lv value, limited to -32768 through 32767.
 */
namespace NetProtocol
{
    public class PkHonorKillResp
    {
        public short lv;
    }
}
