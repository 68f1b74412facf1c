/*
 * Wraps one PlayerRepurchaseEquipInfo array, which defaults to null.
 */
namespace NetProtocol
{
    public class GetPlayerRepurchaseEquipInfoResp
    {
        public PlayerRepurchaseEquipInfo[] player_repurchase_equip_info;
    }
}
