/// <summary>Chat channels, the same numbers as SendChatMSG.ChatType (1 world, 2 guild, 3 team, 4 private, 5 scene, 6 system).</summary>
public enum emChannelType
{
    CHANNEL_TYPE_WORLD = (int)SendChatMSG.ChatType.World,
    CHANNEL_TYPE_CurrentRoom = (int)SendChatMSG.ChatType.Scene,
    CHANNEL_TYPE_GUILD = (int)SendChatMSG.ChatType.Guild,
    CHANNEL_TYPE_MUTUAL = (int)SendChatMSG.ChatType.Team,
    CHANNEL_TYPE_PRIVATE_CHAT = (int)SendChatMSG.ChatType.Private,
    CHANNEL_TYPE_SYSTEM = (int)SendChatMSG.ChatType.System
}
