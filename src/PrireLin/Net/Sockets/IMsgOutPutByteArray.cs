namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// A writer of big-endian values that gives back the bytes it holds.
    /// </summary>
    public interface IMsgOutPutByteArray
    {
        int length { get; }
        byte[] ToByteArray();
    }
}
