/*
 * Holds int buff_id and cd, the same fields as DukeSwitchBuffResp.
 */
namespace NetProtocol
{
    public class SetDukeSkillBuffResp
    {
        public int buff_id;
        public int cd;
    }
}
