/*
 * Carries one string cdk, which defaults to null until assigned.
 */
namespace NetProtocol
{
    public class PlayerCdkeyReq
    {
        public string cdk;
    }
}
