/*
 * Holds a byte result and a PlayerModes array that is null until set.
 */
namespace NetProtocol
{
    public class PlayerModeListResp
    {
        public byte result;
        public PlayerModes[] modes;
    }
}
