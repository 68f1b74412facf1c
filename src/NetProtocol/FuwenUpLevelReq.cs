/*
 * Carries the int id of a single Fuwen entry and nothing else.
 */
namespace NetProtocol
{
    public class FuwenUpLevelReq
    {
        public int id;
    }
}
