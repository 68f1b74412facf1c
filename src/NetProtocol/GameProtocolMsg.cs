namespace NetProtocol
{
    /// <summary>
    /// Error code of a reply (args[0]); 0 is success.
    /// </summary>
    public static class GameProtocolMsg
    {
        public const int GAME_RESPONSE_SUCESS = 0;
    }
}
