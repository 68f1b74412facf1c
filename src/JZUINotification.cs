/// <summary>Loading-screen notes (the names are the values, as the literal sends elsewhere show).</summary>
public static class JZUINotification
{
    public const string LOADING_END_LOAD = "LOADING_END_LOAD";
    public const string LOADING_START_LOAD = "LOADING_START_LOAD";
    public const string LOADING_UPDATE_LOAD_STATIC = "LOADING_UPDATE_LOAD_STATIC";
    public const string SHOW_PLAYER_ANIMATION_TIPS = "SHOW_PLAYER_ANIMATION_TIPS";
}
