namespace NetProtocol
{
    /// <summary>State of a team member.</summary>
    public static class MemberState
    {
        public const int Normal = 0;
    }
}
