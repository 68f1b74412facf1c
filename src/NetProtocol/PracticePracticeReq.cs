/*
 * Requests a practice step, which is sent with no data.
 */
namespace NetProtocol
{
    public class PracticePracticeReq
    {
    }
}
