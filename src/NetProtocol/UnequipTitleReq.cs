/*
 * Carries one byte type value, from 0 to 255.
 */
namespace NetProtocol
{
    public class UnequipTitleReq
    {
        public byte type;
    }
}
