namespace NetProtocol
{
    /// <summary>Position of a team member.</summary>
    public static class TeamPosition
    {
        public const int Leader = 1;
    }
}
