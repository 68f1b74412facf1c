/*
 * Has the same id, no and image_type fields as PlayerImageQueryReq, plus an outlook array.
 */
namespace NetProtocol
{
    public class PlayerImageQueryResp
    {
        public long id;
        public int no;
        public byte[] image_type;
        public OutlookPopertyList[] outlook;
    }
}
