/*
 * Opens practice; the request has no fields to fill.
 */
namespace NetProtocol
{
    public class PracticeOpenReq
    {
    }
}
