/*
 * Describes one Fuwen entry with an int id, a byte load and a short level.
 */
namespace NetProtocol
{
    public class FuwenInfo
    {
        public int id;
        public byte load;
        public short level;
    }
}
