/*
 * Holds an int id and two bytes, load and status.
 */
namespace NetProtocol
{
    public class SkillFuwenInfo
    {
        public int id;
        public byte load;
        public byte status;
    }
}
