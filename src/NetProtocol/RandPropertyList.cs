namespace NetProtocol
{
    /// <summary>
    /// One random property of an item; is_best picks its colour.
    /// </summary>
    public class RandPropertyList
    {
        public byte type;
        public byte key;
        public long value;
        public byte is_best;
    }
}
