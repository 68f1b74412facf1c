/*
 * Holds one act's short id, two byte state fields, and int max and progress values; nothing ties
 * progress to max.
 */
namespace NetProtocol
{
    public class ActInfo
    {
        public short id;
        public byte a_state;
        public int max;
        public int progress;
        public byte p_state;
    }
}
