namespace NetProtocol
{
    /// <summary>State of a team member: Normal is online (TeamMemberState.Online).</summary>
    public static class MemberState
    {
        public const int Normal = 1;
    }
}
