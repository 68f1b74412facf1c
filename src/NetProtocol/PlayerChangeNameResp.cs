/*
 * Holds a byte result and a string name that defaults to null.
 */
namespace NetProtocol
{
    public class PlayerChangeNameResp
    {
        public byte result;
        public string name;
    }
}
