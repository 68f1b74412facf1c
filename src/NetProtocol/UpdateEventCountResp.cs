/*
 * Wraps a Key8Value64 array named key_value, which is null until set.
 */
namespace NetProtocol
{
    public class UpdateEventCountResp
    {
        public Key8Value64[] key_value;
    }
}
