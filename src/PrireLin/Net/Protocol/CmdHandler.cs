namespace PrireLin.Net.Protocol
{
    /// <summary>
    /// Called with the protocol code after a request is sent or a reply is handled.
    /// </summary>
    public delegate void CmdHandler(int code);
}
