/*
 * Holds a mount soul's level as a single int value.
 */
namespace NetProtocol
{
    public class MountSoul
    {
        public int level;
    }
}
