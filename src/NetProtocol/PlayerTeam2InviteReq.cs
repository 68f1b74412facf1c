/*
 * Holds two strings, words1 and words2, each null until set.
 */
namespace NetProtocol
{
    public class PlayerTeam2InviteReq
    {
        public string words1;
        public string words2;
    }
}
