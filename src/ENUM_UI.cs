/// <summary>Open-source code passed with panels opened from an NPC.</summary>
public static class ENUM_UI
{
    public const int ENUM_UI_NPC = 1;
}
