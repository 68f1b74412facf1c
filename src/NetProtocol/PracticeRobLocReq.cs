/*
 * Carries one int id value, like PracticeFightLocReq.
 */
namespace NetProtocol
{
    public class PracticeRobLocReq
    {
        public int id;
    }
}
