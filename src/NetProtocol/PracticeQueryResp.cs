/*
 * Returns the practice query with no fields of its own.
 */
namespace NetProtocol
{
    public class PracticeQueryResp
    {
    }
}
