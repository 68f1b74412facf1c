/*
 * Declares no members, so all instances are interchangeable in content.
 */
namespace NetProtocol
{
    public class GetPlayerRepurchaseEquipInfoReq
    {
    }
}
