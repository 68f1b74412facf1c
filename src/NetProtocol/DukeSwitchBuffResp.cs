/*
 * Holds an int buff_id together with an int cd value, with no checks.
 */
namespace NetProtocol
{
    public class DukeSwitchBuffResp
    {
        public int buff_id;
        public int cd;
    }
}
