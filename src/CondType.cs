/// <summary>Function id that personal dungeons check before their conditions.</summary>
public static class CondType
{
    public const int R9_player_level = 9;
}
