/*
 * Carries one int time value, with no range enforced by the type.
 */
namespace NetProtocol
{
    public class PlayerChangeModeCdResp
    {
        public int time;
    }
}
