/*
 * Carries one byte type value, from 0 to 255.
 */
namespace NetProtocol
{
    public class PlayerEquipInsureReq
    {
        public byte type;
    }
}
