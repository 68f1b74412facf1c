/*
 * Carries one byte camp value, from 0 to 255.
 */
namespace NetProtocol
{
    public class SelectCampReq
    {
        public byte camp;
    }
}
