/// <summary>Chat channels as ChatMediator and ChatView use them (2 guild, 3 team, 4 private, 6 system); 0 is the default channel ChatMediator sends to.</summary>
public enum emChannelType
{
    CHANNEL_TYPE_WORLD = 0,
    CHANNEL_TYPE_CurrentRoom = 1,
    CHANNEL_TYPE_GUILD = 2,
    CHANNEL_TYPE_MUTUAL = 3,
    CHANNEL_TYPE_PRIVATE_CHAT = 4,
    CHANNEL_TYPE_SYSTEM = 6
}
