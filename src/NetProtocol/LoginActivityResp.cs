/*
 * Holds a byte day, an int end_time and a LoginActivityList array that is null until set.
 */
namespace NetProtocol
{
    public class LoginActivityResp
    {
        public byte day;
        public int end_time;
        public LoginActivityList[] activity_data;
    }
}
