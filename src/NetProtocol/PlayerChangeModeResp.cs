/*
 * Holds a byte result and a byte new_mode, each capped at 255.
 */
namespace NetProtocol
{
    public class PlayerChangeModeResp
    {
        public byte result;
        public byte new_mode;
    }
}
