/// <summary>Game events by the names some managers use; the values are GameEvent's.</summary>
public static class EventConst
{
    public const string CREAT_ROLE_SUC = GameEvent.CREAT_ROLE_SUC;
    public const string GET_HERO_INFO = GameEvent.GET_HERO_INFO;
    public const string ON_PLAYER_ACTIVATED_CARD_COMBINE = GameEvent.ON_PLAYER_ACTIVATED_CARD_COMBINE;
    public const string ON_PLAYER_RAIED_CARD = GameEvent.ON_PLAYER_RAIED_CARD;
}
