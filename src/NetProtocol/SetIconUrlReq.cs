/*
 * Carries one string icon_url, which defaults to null.
 */
namespace NetProtocol
{
    public class SetIconUrlReq
    {
        public string icon_url;
    }
}
