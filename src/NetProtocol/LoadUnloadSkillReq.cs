/*
 * Holds four bytes: type, skill_pos_type, src_pos and dest_pos, each capped at 255.
 */
namespace NetProtocol
{
    public class LoadUnloadSkillReq
    {
        public byte type;
        public byte skill_pos_type;
        public byte src_pos;
        public byte dest_pos;
    }
}
