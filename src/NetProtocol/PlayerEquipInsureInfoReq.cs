/*
 * Has no fields, the same shape as GetPlayerEquipInsureInfoReq.
 */
namespace NetProtocol
{
    public class PlayerEquipInsureInfoReq
    {
    }
}
