/*
 * Carries an int array of ids, so one instance can name several entries.
 */
namespace NetProtocol
{
    public class LoginActivityRewardReq
    {
        public int[] id;
    }
}
