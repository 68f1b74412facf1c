/*
 * Holds a byte flag and a string indexString that defaults to null.
 */
namespace NetProtocol
{
    public class PlayerNewRecordReq
    {
        public byte flag;
        public string indexString;
    }
}
