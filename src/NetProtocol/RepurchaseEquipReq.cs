/*
 * Carries one int id value and no other data.
 */
namespace NetProtocol
{
    public class RepurchaseEquipReq
    {
        public int id;
    }
}
