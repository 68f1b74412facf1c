/*
 * Describes one skill entry: a byte pos_id, an int skill_id, a long skill_cd, a short level, byte
 * status and distince, and a FuwenInfo array.
 */
namespace NetProtocol
{
    public class SkillInfo
    {
        public byte pos_id;
        /// <summary>
        /// skill_id is an int here, while the request types that carry a skill_id use a long.
        /// </summary>
        public int skill_id;
        public long skill_cd;
        public short skill_level;
        public byte status;
        public byte distince;
        public FuwenInfo[] fuwen_info;
    }
}
