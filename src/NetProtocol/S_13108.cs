namespace NetProtocol
{
    /// <summary>
    /// The message code 13108.
    /// </summary>
    public static class S_13108
    {
        public const int id = 13108;
    }
}
