/*
 * Carries one byte new_mode, matching the width of PlayerChangeModeResp.new_mode.
 */
namespace NetProtocol
{
    public class PlayerChangeModeReq
    {
        public byte new_mode;
    }
}
