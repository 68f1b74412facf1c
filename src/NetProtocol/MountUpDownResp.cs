namespace NetProtocol
{
    /// <summary>
    /// Reports the mount up/down outcome as oper_type and status bytes.
    /// </summary>
    public class MountUpDownResp
    {
        public byte oper_type;
        public byte status;
    }
}
