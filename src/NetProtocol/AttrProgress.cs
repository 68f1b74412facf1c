namespace NetProtocol
{
    /// <summary>
    /// Level of one trainable attribute of a mount or wing (MountGetResp.point, WingGetResp.point).
    /// </summary>
    public class AttrProgress
    {
        public byte index;
        public short lv;
    }
}
