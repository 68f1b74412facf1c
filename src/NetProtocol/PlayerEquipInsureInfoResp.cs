/*
 * Wraps a PlayerEquipInsureInfo array, without the byte type that GetPlayerEquipInsureInfoResp
 * adds.
 */
namespace NetProtocol
{
    public class PlayerEquipInsureInfoResp
    {
        public PlayerEquipInsureInfo[] player_equip_insure_info;
    }
}
