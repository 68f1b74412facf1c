/*
 * Takes goods off a mount, naming only the goods id.
 */
namespace NetProtocol
{
    public class MountTakeOffEquipReq
    {
        public long goods_id;
    }
}
