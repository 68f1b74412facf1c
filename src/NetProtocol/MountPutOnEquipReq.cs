/*
 * Puts goods on a mount: the goods id, mount id and cell.
 */
namespace NetProtocol
{
    public class MountPutOnEquipReq
    {
        public long goods_id;
        public long mount_id;
        public int cell;
    }
}
