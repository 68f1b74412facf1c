/*
 * Carries one short relive_type, limited to -32768 through 32767.
 */
namespace NetProtocol
{
    public class PlayerReliveReq
    {
        public short relive_type;
    }
}
