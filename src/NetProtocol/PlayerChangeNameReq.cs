/*
 * Carries a string new_name, which is null until assigned.
 */
namespace NetProtocol
{
    public class PlayerChangeNameReq
    {
        public string new_name;
    }
}
