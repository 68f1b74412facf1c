/// <summary>The check-player note by the name BillboardPanel uses; the value is CheckPlayerNotes'.</summary>
public static class PlayerNotes
{
    public const string CHECKPLAYER_REQ_TARGET_DATA = CheckPlayerNotes.CHECKPLAYER_REQ_TARGET_DATA;
}
