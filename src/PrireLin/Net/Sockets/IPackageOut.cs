namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// An outgoing packet: a 12-byte header (length, code, sequence) and a body; Pack writes the
    /// total length into the header.
    /// </summary>
    public interface IPackageOut
    {
        int code { get; }
        void Pack();
    }
}
