/*
 * Wraps a Key32Value32 array named badge_manual, which is null until set.
 */
namespace NetProtocol
{
    public class SynBadgeManualResp
    {
        public Key32Value32[] badge_manual;
    }
}
