/*
 * Answers a practice step with a body that has no fields.
 */
namespace NetProtocol
{
    public class PracticePracticeResp
    {
    }
}
