/*
 * Holds an int skill_id, a byte result and a long array named equip_ids.
 */
namespace NetProtocol
{
    public class UplvSkillResp
    {
        public int skill_id;
        public byte result;
        public long[] equip_ids;
    }
}
