/*
 * Holds a byte op and a TeamActivityInfo array that is null until set.
 */
namespace NetProtocol
{
    public class TeamActivityPostResp
    {
        public byte op;
        public TeamActivityInfo[] activities;
    }
}
