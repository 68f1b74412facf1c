namespace PrireLin.Interfaces
{
    /// <summary>
    /// Takes requests while the socket is not connected.
    /// </summary>
    public interface IOfflineSender
    {
        bool IsConnecting();
        void Send(int code, object data);
    }
}
