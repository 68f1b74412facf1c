/*
 * Carries one byte camp, the same field as in SelectCampReq.
 */
namespace NetProtocol
{
    public class SelectCampResp
    {
        public byte camp;
    }
}
