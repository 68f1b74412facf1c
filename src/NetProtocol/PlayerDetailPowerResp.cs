/*
 * Wraps one PowerDetail reference named power_detail, null until set.
 */
namespace NetProtocol
{
    public class PlayerDetailPowerResp
    {
        public PowerDetail power_detail;
    }
}
