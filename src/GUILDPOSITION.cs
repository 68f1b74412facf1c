/// <summary>
/// Guild positions by the appointment views' names; the values are Config.GuildPosition's.
/// </summary>
public enum GUILDPOSITION
{
    LEADER = Config.GuildPosition.Leader,
    VICELEADER = Config.GuildPosition.Vice_leader,
    TEAM_LEADER = Config.GuildPosition.Group_leader
}
