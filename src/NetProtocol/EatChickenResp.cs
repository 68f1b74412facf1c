/*
 * Carries a single byte status, so its values span 0 to 255.
 */
namespace NetProtocol
{
    public class EatChickenResp
    {
        public byte status;
    }
}
