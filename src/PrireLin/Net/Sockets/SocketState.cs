namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// State of the client socket, as carried by NetSockStateChangedEventArgs.
    /// </summary>
    public enum SocketState
    {
        Closed,
        Connecting,
        Connected,
        Closing,
    }
}
