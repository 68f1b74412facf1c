/*
 * Wraps a PlayerNewRecord array named list, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerNewRecordDataResp
    {
        public PlayerNewRecord[] list;
    }
}
