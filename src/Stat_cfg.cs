/// <summary>Notification type of the dungeon transfer request; the value is DungeonsNotes'.</summary>
public static class Stat_cfg
{
    public const string DUNGEONS_TRANS = DungeonsNotes.DUNGEONS_TRANS;
}
