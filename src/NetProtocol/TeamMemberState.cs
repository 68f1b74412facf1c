namespace NetProtocol
{
    /// <summary>Online state of a team member.</summary>
    public enum TeamMemberState
    {
        Online = 1
    }
}
