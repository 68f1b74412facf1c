namespace NetProtocol
{
    /// <summary>New-activity id of the open-server investment.</summary>
    public static class ENUM_NEW_ACTIVITY
    {
        public const int ENUM_NEW_ACTIVITY_OPEN_SERVER_INVEST = 1;
    }
}
