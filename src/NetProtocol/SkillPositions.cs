/*
 * Holds two bytes, position_id and skill_position_id, each capped at 255.
 */
namespace NetProtocol
{
    public class SkillPositions
    {
        public byte position_id;
        public byte skill_position_id;
    }
}
