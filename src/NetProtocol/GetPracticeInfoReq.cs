/*
 * Carries one short para value; the type places no checks on its range.
 */
namespace NetProtocol
{
    public class GetPracticeInfoReq
    {
        public short para;
    }
}
