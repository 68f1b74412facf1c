/*
 * Returns the practice outcome as an array of ProgressCri entries.
 */
namespace NetProtocol
{
    public class MountPracticeResp
    {
        public ProgressCri[] progress_cris;
    }
}
