/*
 * A field-less type; an instance conveys nothing beyond its type.
 */
namespace NetProtocol
{
    public class GetPlayerEquipInsureInfoReq
    {
    }
}
