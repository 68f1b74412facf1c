/*
 * Carries one int cur_meridians value and nothing else.
 */
namespace NetProtocol
{
    public class PlayerUpMeridiansResp
    {
        public int cur_meridians;
    }
}
