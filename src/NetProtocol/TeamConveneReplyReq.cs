/*
 * Carries one byte reply value, from 0 to 255.
 */
namespace NetProtocol
{
    public class TeamConveneReplyReq
    {
        public byte reply;
    }
}
