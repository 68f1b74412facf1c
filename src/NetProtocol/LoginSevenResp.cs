/*
 * Holds a byte id and a LoginSevenType array named info, null until set.
 */
namespace NetProtocol
{
    public class LoginSevenResp
    {
        public byte id;
        public LoginSevenType[] info;
    }
}
