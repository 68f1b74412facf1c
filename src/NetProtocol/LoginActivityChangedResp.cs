/*
 * Wraps a LoginActivityList array, like LoginActivityResp but without its day and end_time.
 */
namespace NetProtocol
{
    public class LoginActivityChangedResp
    {
        public LoginActivityList[] activity_data;
    }
}
