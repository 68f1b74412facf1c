/*
 * Holds a long id, an int no and a byte array named image_type.
 */
namespace NetProtocol
{
    public class PlayerImageQueryReq
    {
        public long id;
        public int no;
        public byte[] image_type;
    }
}
