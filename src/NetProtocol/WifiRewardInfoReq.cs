/*
 * Has no fields; an instance is defined by its type.
 */
namespace NetProtocol
{
    public class WifiRewardInfoReq
    {
    }
}
