/*
 * Lists mount activity entries as an array of MountActivityInfo records.
 */
namespace NetProtocol
{
    public class MountActivityInfoResp
    {
        public MountActivityInfo[] activity_infos;
    }
}
