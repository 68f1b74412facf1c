/*
 * Pairs a byte type with a PlayerEquipInsureInfo array that is null until set.
 */
namespace NetProtocol
{
    public class GetPlayerEquipInsureInfoResp
    {
        public byte type;
        public PlayerEquipInsureInfo[] player_equip_insure_info;
    }
}
