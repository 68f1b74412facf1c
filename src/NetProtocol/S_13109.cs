namespace NetProtocol
{
    /// <summary>
    /// The message code 13109.
    /// </summary>
    public static class S_13109
    {
        public const int id = 13109;
    }
}
