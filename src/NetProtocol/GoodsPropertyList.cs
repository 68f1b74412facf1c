namespace NetProtocol
{
    /// <summary>
    /// One property of an item: key is a PlayerProperty.IntPropertyUpdateType value.
    /// </summary>
    public class GoodsPropertyList
    {
        public byte key;
        public long value;
    }
}
