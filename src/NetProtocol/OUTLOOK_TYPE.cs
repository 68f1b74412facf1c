namespace NetProtocol
{
    /// <summary>Outlook slots of a player (PlayerVO.OutLookDict keys).</summary>
    public enum OUTLOOK_TYPE
    {
        BADGE = 7
    }
}
