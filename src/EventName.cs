/// <summary>Events by the names the team views use; the values are GameEvent's and PartyNotes'.</summary>
public static class EventName
{
    public const string PARTY_MEMBER_HP_UDPATE = PartyNotes.PARTY_MEMBER_HP_UDPATE;
    public const string SCENE_ENTERED = GameEvent.SCENE_ENTERED;
    public const string TEAM_DUNGEONS_DAMAGE_UPDATE = GameEvent.TEAM_DUNGEONS_DAMAGE_UPDATE;
}
