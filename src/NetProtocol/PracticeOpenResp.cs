/*
 * Answers the practice open request and carries no fields.
 */
namespace NetProtocol
{
    public class PracticeOpenResp
    {
    }
}
