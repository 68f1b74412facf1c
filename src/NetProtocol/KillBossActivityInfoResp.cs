/*
 * Lists kill-boss activity entries as MountActivityInfo records.
 */
namespace NetProtocol
{
    public class KillBossActivityInfoResp
    {
        public MountActivityInfo[] activity_infos;
    }
}
