namespace NetProtocol
{
    /// <summary>
    /// Level of one trainable attribute of a wing (WingGetResp.point).
    /// </summary>
    public class AttrProgress
    {
        public byte index;
        public short lv;
    }
}
