/// <summary>Events by the names WingManager uses; the values are GameEvent's and WingNotes'.</summary>
public static class EventNames
{
    public const string BACKPACK_UPDATE = GameEvent.BACKPACK_UPDATE;
    public const string UPDATE_PLAYER_INFO = GameEvent.UPDATE_PLAYER_INFO;
    public const string WING_DATA_UPDATE = WingNotes.WING_DATA_UPDATE;
}
