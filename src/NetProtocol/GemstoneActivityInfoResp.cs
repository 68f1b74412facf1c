/*
 * Lists gemstone activity entries, using the MountActivityInfo record type.
 */
namespace NetProtocol
{
    public class GemstoneActivityInfoResp
    {
        public MountActivityInfo[] activity_infos;
    }
}
