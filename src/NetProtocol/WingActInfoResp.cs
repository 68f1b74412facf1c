/*
 * Gives a wing activity id together with its MountActivityInfo entries.
 */
namespace NetProtocol
{
    public class WingActInfoResp
    {
        public int act_id;
        public MountActivityInfo[] activity_infos;
    }
}
