/*
 * Carries one byte day_count, so it ranges from 0 to 255.
 */
namespace NetProtocol
{
    public class PlayerSignAwardReq
    {
        public byte day_count;
    }
}
