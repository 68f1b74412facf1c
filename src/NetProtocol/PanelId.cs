namespace NetProtocol
{
    /// <summary>
    /// One function panel: status 1 open, 2 shown; notice 255 means none.
    /// </summary>
    public class PanelId
    {
        public byte id;
        public byte status;
        public byte notice;
        public byte effect;
    }
}
