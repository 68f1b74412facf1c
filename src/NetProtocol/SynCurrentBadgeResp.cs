/*
 * Carries an int array named current_badge, which is null until set.
 */
namespace NetProtocol
{
    public class SynCurrentBadgeResp
    {
        public int[] current_badge;
    }
}
