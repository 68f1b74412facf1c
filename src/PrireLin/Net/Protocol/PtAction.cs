namespace PrireLin.Net.Protocol
{
    /// <summary>
    /// A typed protocol listener: the result code and the response object of the message, as a
    /// command hands them to its listeners (args[0], args[1]).
    /// </summary>
    public delegate void PtAction<T>(int errCode, T resp);
}
