/*
 * Holds a short para, of the same type as GetPracticeInfoReq.para, plus a PracticePlayer array.
 */
namespace NetProtocol
{
    public class GetPracticeInfoResp
    {
        public short para;
        public PracticePlayer[] players;
    }
}
